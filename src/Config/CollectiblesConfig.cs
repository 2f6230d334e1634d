/*
 * Asset pairing a name-matching rule for collectibles with an icon sprite.
 */
using UnityEngine;
using IxroMex.Config;
using IxroMex.Core;
using Gamelogic.Extensions.Algorithms;


namespace IxroMex.Config
{
	[CreateAssetMenu(fileName = "Collectibles.asset", menuName = "Collectibles Configuration")]
	public class CollectiblesConfig : ScriptableObject
	{
		public MatchingSetting collectiblesNames;
		public Sprite iconSprite;
	}
}
