/*
 * Holds only an array of Achievement entries.
 */
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Core;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "Achievments.asset", menuName = "Achievements Setting")]
	public class LocalAchievementsSetting: ScriptableObject
	{
		public Achievement[] achievements;
	}
}
