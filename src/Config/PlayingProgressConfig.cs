/*
 * Holds the milestone sequence and the pools of level configs used for missions beyond it.
 * GenerateMission picks a stage that no recent mission used. It derives the difficulty from the
 * highest recent mission id. GetLevelConfig later maps a mission back to its config: by milestone
 * index for early ids, and by the stored config name for the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using Gamelogic.Extensions.Algorithms;
using IxroMex.BackEnd;

namespace IxroMex.Config {
	[CreateAssetMenuAttribute(fileName = "PlayingProgressConfig.asset", menuName = "Playing Progress Configuration")]
	public class PlayingProgressConfig : ScriptableObject {
		[System.Serializable]
		public sealed class DifficultyLevelConfig {
			public MissionDifficulty difficulty;
			public LevelConfig[] levelConfigs;
		}

		public Milestone[] milestones;
		public DifficultyLevelConfig[] difficultyLevelConfigs;
		public LevelConfig[] crazyLevelConfigs;
		public Stage[] stages;
		public int numTutorials = 6;
		public int maxAnonymousMilestones = 10;
		public int maxPlayingMissions = 3;
		public int numMissionsPerCrazyGame = 5;

		public MissionData GenerateMission(List<MissionScore> recentMissions) {
			MissionData result = new MissionData();
			List<Stage> stageList = new List<Stage>(stages);
			int maxMissionId = 0;
			foreach(MissionScore score in recentMissions) {
				// List.Remove drops one occurrence per recent mission, so a stage listed twice in
				// stages stays available once more.
				stageList.Remove (score.mission.stage);
				if (maxMissionId < score.mission.id) {
					maxMissionId = score.mission.id;
				}
			}
			if (stageList.Count == 0) {
				Debug.LogWarning ("All stages have been used in the recent list");
				result.stage = stages.RandomItem ();
			} else {				
				result.stage = stageList.RandomItem ();
			}
			// Every (1 + numMissionsPerCrazyGame)th id is crazy: with 6 tutorials and 5 missions
			// per crazy game, a max id of 1 gives (1 + 5) % 6 = 0, so crazy, and a max id of 2
			// gives 1.
			int difficulty = (maxMissionId + numTutorials - 1) % (1 + numMissionsPerCrazyGame);
			if (difficulty == 0) {
				result.difficulty = MissionDifficulty.Crazy;
				result.levelConfig = crazyLevelConfigs.RandomItem ();
			} else {
				DifficultyLevelConfig difficultyLevelConfig = difficultyLevelConfigs.RandomItem ();
				LevelConfig levelConfig = difficultyLevelConfig.levelConfigs.RandomItem ();
				result.difficulty = difficultyLevelConfig.difficulty;
				result.levelConfig = levelConfig;
				result.levelConfigName = levelConfig.name;
			}
			return result;
		}

		public int GetMilestoneIndex(Milestone current) {
			for (int i = 0; i < milestones.Length; i++) {
				Milestone m = milestones [i];
				if (current.Equals (m)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Ids are 1-based. Ids up to milestones.Length use that milestone's level config. Later
		/// ids search the pool for their difficulty by levelConfigName, logging an error and
		/// returning null when nothing matches.
		/// </summary>
		public LevelConfig GetLevelConfig(MissionData mission) {
			int levelConfigIndex = mission.id - 1;
			if (levelConfigIndex < milestones.Length) {
				return milestones [levelConfigIndex].mission.levelConfig;
			} else if (mission.difficulty == MissionDifficulty.Crazy) {
				foreach (LevelConfig config in crazyLevelConfigs) {
					if (config.name == mission.levelConfigName) {
						return config;
					}
				}
			} else {
				foreach (DifficultyLevelConfig difficultyConfig in difficultyLevelConfigs) {
					if (difficultyConfig.difficulty == mission.difficulty) {
						foreach (LevelConfig config in difficultyConfig.levelConfigs) {
							if (config.name == mission.levelConfigName) {
								return config;
							}
						}
					}
				}
			}
			Debug.LogError ("Invalid mission data - Level config not found: " + mission.levelConfigName);
			return null;
		}

		/// <summary>
		/// Editor context-menu action that numbers milestones 1, 2, 3 in array order, matching the
		/// id - 1 indexing in GetLevelConfig.
		/// </summary>
		[ContextMenu("SetMissionIds")]
		public void SetMissionIds() {
			int id = 1;
			foreach (Milestone m in milestones) {
				m.mission.id = id++;
			}
		}
	}
}
