/*
 * Tracks a level's elapsed play time and turns it into a star rating and a MissionScore. Reset
 * derives three time thresholds from an estimate based on board size and clearance-power stock.
 * Each UpdateTime call then adds time, plus a penalty on moves, and lowers collectedStars as the
 * thresholds pass. The pause, resume and bonus methods adjust how time accumulates. CalculateScore
 * converts the final stars and the collected candy and badges into stats.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.BackEnd;

namespace IxroMex.Config {
	[CreateAssetMenuAttribute(fileName = "LevelCompletion.asset", menuName = "Level Completion Configuration")]
	public class LevelCompletion : ScriptableObject {
		[System.Serializable]
		public sealed class StarTimingScheme {
			public float estimateTimePerItem = 3; // seconds / item
			public float estimateMultiplier = 0.8f;
			public float moveTimePenalty = 1; // seconds
			/// <summary>
			/// These are multipliers of estimatedPlayTime: staying within 0.5 of it keeps three
			/// stars, within 0.8 keeps two, and within the full estimate keeps one.
			/// </summary>
			public float twoStarsAchivementRatio = 0.8f;
			public float threeStarsAchivementRatio = 0.5f;
		}

		public float playTime {
			get;
			private set;
		}
		public int collectedStars {
			get;
			private set;
		}

		public MissionScore.ScoreScheme[] starsAchivementScore = new MissionScore.ScoreScheme[3];

		public StarTimingScheme starTiming;

		public float estimatedPlayTime { get; private set;}
		public float minPlayTimeForThreeStars { get; private set;}
		public float minPlayTimeForTwoStars { get; private set;}

		public string badgeCollectibleName;
		public MissionScore.ScoreScheme badgeScoring;

		public string candyCollectibleName;
		public MissionScore.ScoreScheme candyScoring;

		/// <summary>
		/// Time.time at the last update or resume; UpdateTime adds only the interval since then.
		/// </summary>
		private float lastTime;
		private bool timePause;
		private bool penaltyOnMove;

		public bool IsPause
		{
			get {
				return timePause;
			}
		}

		public void Reset(LevelConfig levelConfig) {
			playTime = 0;
			lastTime = Time.time;
			timePause = false;
			penaltyOnMove = true;
			estimatedPlayTime = EstimatePlayTime (levelConfig);
			minPlayTimeForThreeStars = estimatedPlayTime * starTiming.threeStarsAchivementRatio;
			minPlayTimeForTwoStars = estimatedPlayTime * starTiming.twoStarsAchivementRatio;
			// Starts at three; UpdateTime sets lower counts as playTime passes each threshold.
			collectedStars = 3;
			Debug.Log (string.Format("LevelCompletion Reset: 3* {0} - 2* {1} - 1* {2}", minPlayTimeForThreeStars, minPlayTimeForTwoStars, estimatedPlayTime));
		}

		public void UpdateTime(bool moved) {
			if (timePause) {
				return;
			}
			// Adds the real time since lastTime, plus moveTimePenalty when a move happened and no
			// bonus is active; 2 s elapsed with a move adds 3 s at a penalty of 1.
			playTime += Time.time - lastTime + (moved && penaltyOnMove? starTiming.moveTimePenalty : 0);
			lastTime = Time.time;
			// The checks run in order, so the last threshold passed decides: with an estimate of
			// 30 s (thresholds 15 and 24), a playTime of 25 ends at one star.
			if (playTime > minPlayTimeForThreeStars) {
				collectedStars = 2;
			}
			if (playTime > minPlayTimeForTwoStars) {
				collectedStars = 1;
			}
			if (playTime > estimatedPlayTime) {
				collectedStars = 0;
			}
		}

		public void PauseTime()
		{
			timePause = true;
		}

		public void ResumeTime()
		{
			// Restarting lastTime here keeps the paused interval out of the next UpdateTime.
			lastTime = Time.time;
			timePause = false;
		}

		/// <summary>
		/// Subtracts the seconds from playTime and suspends the move penalty until
		/// ContinuePlayTime; stars are recomputed only on the next UpdateTime.
		/// </summary>
		public void BonusPlayTime(float seconds) {
			playTime -= seconds;
			penaltyOnMove = false;
		}

		public void ContinuePlayTime() {
			penaltyOnMove = true;
		}

		public MissionScore CalculateScore(LevelConfig levelConfig) {
			MissionScore score = new MissionScore ();
			// Zero stars, or any count outside 1..3, returns a score that only marks the mission
			// incomplete.
			switch (collectedStars) {
			case 1:
				score.stats.oneStarMissions = 1;
				score.stats.completeMissions = 1;
				break;
			case 2:
				score.stats.twoStarsMissions = 1;
				score.stats.completeMissions = 1;
				break;
			case 3:
				score.stats.threeStarsMissions = 1;
				score.stats.completeMissions = 1;
				break;
			default:
				score.stats.completeMissions = 0;
				return score;
			}
			score.stats.playedTime = playTime / 60f;
			score.stats.stars = collectedStars;

			score.starsScore = starsAchivementScore [collectedStars - 1];

			// A mission matching both names counts only as candy, and later matches overwrite
			// earlier ones instead of adding to them.
			foreach (CollectiblesMission mission in levelConfig.missions) {
				if (mission.collectibles.collectiblesNames.Match (candyCollectibleName)) {
					score.stats.collectedCandy = mission.currentQuantity;
				} else if (mission.collectibles.collectiblesNames.Match (badgeCollectibleName)) {
					score.stats.collectedBadges = mission.currentQuantity;
				}
			}
			score.collectiblesScore = candyScoring * score.stats.collectedCandy + badgeScoring * score.stats.collectedBadges;
			score.stats.experiencePoints = score.TotalScore.expPoints;
			return score;
		}

		/// <summary>
		/// The item count is the tile count plus quantity × tiles × average clearance for each
		/// clearance stock; a 6×6 board with clearance 0.2–0.6 and quantity 2 adds round(28.8) =
		/// 29, giving (36 + 29) × 3 × 0.8 = 156 s.
		/// </summary>
		private float EstimatePlayTime(LevelConfig levelConfig) {
			int numTiles = levelConfig.boardConfig.Columns * levelConfig.boardConfig.Rows;
			int maximumNumberItems =  numTiles;
			if (levelConfig.powerGeneratorConfig) {
				foreach (PowerGeneratingConfig.ItemStock powerItemStock in levelConfig.powerGeneratorConfig.itemStock) {
					// Exact type equality, so subclasses of ClearancePowerCollection do not count.
					if (powerItemStock.itemCollection.GetType () == typeof(ClearancePowerCollection)) {
						float avgClearance = (powerItemStock.minBoardClearance + powerItemStock.maxBoardClearance) / 2;
						maximumNumberItems += Mathf.RoundToInt (powerItemStock.quantity * numTiles * avgClearance);
					}
				}
			}
			float estimatedPlayTime = starTiming.estimateTimePerItem * maximumNumberItems * starTiming.estimateMultiplier;
			Debug.Log ("CalculateScore: maximumNumberItems = " + maximumNumberItems);
			Debug.Log ("CalculateScore: estimatedPlayTime = " + estimatedPlayTime);
			return estimatedPlayTime;
		}

	}
}
