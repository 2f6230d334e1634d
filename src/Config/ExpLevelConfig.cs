using UnityEngine;
using System;
using Gamelogic.Extensions;
using IxroMex.BackEnd;

namespace IxroMex.Config
{
	[CreateAssetMenuAttribute(fileName = "ExpLevelConfig.asset", menuName = "Experience Level Configuration")]
	public class ExpLevelConfig : ScriptableObject {
		[Serializable]
		public struct Level
		{
			public int minExpPoints;
			public Reward[] rewards;
		}

		public Level[] levels;
		public int capLevelExpPoints;
		public Reward[] capLevelRewards;

		/// <summary>
		/// Level numbers start at 1; the last level's range, and each one above it, is
		/// capLevelExpPoints wide, and max is one below the next level's minimum.
		/// </summary>
		public MinMaxInt GetLevelExpRange(int levelNumber) {
			MinMaxInt range = new MinMaxInt ();
			range.min = levels [Mathf.Min (levelNumber, levels.Length) - 1].minExpPoints + Mathf.Max (0, levelNumber - levels.Length) * capLevelExpPoints;
			range.max = levelNumber < levels.Length ? levels [levelNumber].minExpPoints - 1 : range.min + capLevelExpPoints - 1;
			return range;
		}

		public Reward[] LevelUpRewards(int levelNumber) {
			// The last configured level and any above it get the cap rewards instead of their own.
			if (levelNumber < levels.Length) {
				return levels [levelNumber - 1].rewards;
			}
			return capLevelRewards;
		}
	}
}
