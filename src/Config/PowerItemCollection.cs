/*
 * Adds the shared applyGroup matching rule to tile collections.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Core;

namespace IxroMex.Config
{
	public class PowerItemCollection : TileItemCollection
	{
		public MatchingSetting applyGroup;
	}
}
