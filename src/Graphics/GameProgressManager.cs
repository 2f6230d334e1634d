/*
 * Tracks the player's mission progress and which mission is being played. Load creates a new
 * PlayerProgress, seeds it with the current milestone's mission, then loads saved progress and
 * tops up missions. The Playing* getters fall back to the last mission when none has been chosen.
 * Milestone advances queue their rewards, which are granted on the next scene load.
 * GenerateNewMissions fills up to maxPlayingMissions and gives nothing while a Crazy mission is
 * held.
 */
using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace IxroMex.Graphics {
 public class GameProgressManager : MonoBehaviour
 {
  public PlayingProgressConfig progressConfig;
  public LevelConfig testLevel;

  public PlayerProgress playerProgress;

  private MissionScore playingScore;

  private List<Reward> pendingRewards = new List<Reward>();

  /// <summary>
  /// The milestone id counts tutorials first. With numTutorials = 3, ids 0 to 2 are tutorials, id 3
  /// is JustFinishedTutorials, and ids of 3 or more count as finished.
  /// </summary>
  public bool FinishedTutorials => playerProgress.CurrentMilestoneId >= progressConfig.numTutorials;
  public bool JustFinishedTutorials => playerProgress.CurrentMilestoneId == progressConfig.numTutorials;
  public bool FinishedMilestones => playerProgress.CurrentMilestoneId >= progressConfig.milestones.Length;
  /// <summary>
  /// Indexes the milestone array directly, so it is only valid while FinishedMilestones is false.
  /// UpdateMilestone checks that first.
  /// </summary>
  public Milestone CurrentMilestone => progressConfig.milestones[playerProgress.CurrentMilestoneId];

  public MissionScoreEvent onMissionRemoved = new MissionScoreEvent();
  public MissionScoreEvent onMissionReady = new MissionScoreEvent();

  public MissionScore PlayingMission
  {
   get { return playingScore; }
   set
   {
    playingScore = value;
    // A regular mission clears the challenge card id, because GamePlayManager treats a non-null
    // card id as a challenge round.
    PlayingCardId = null;
   }
  }

  public string PlayingCardId { get; set; }

  public Stage PlayingStage
  {
   get
   {
    // Lazily falls back to the last mission when nothing was chosen. PlayingDifficulty and
    // PlayingLevel do the same.
    if (playingScore == null)
    {
     playingScore = playerProgress.LastMission;
    }
    return playingScore.mission.stage;
   }
  }

  public MissionDifficulty PlayingDifficulty
  {
   get
   {
    if (playingScore == null)
    {
     playingScore = playerProgress.LastMission;
    }
    return playingScore.mission.difficulty;
   }
  }

  public LevelConfig PlayingLevel
  {
   get
   {
    if (playingScore == null)
    {
     playingScore = playerProgress.LastMission;
    }
    // Resolves the level config on first use and caches it on the mission itself.
    if (playingScore.mission.levelConfig == null)
    {
     playingScore.mission.levelConfig = progressConfig.GetLevelConfig(playingScore.mission);
    }
    return playingScore.mission.levelConfig;
   }
  }

  public List<MissionScore> NewMissions
  {
   get
   {
    // Free slots are the maximum minus the history count. For example, a maximum of 5 with 3 in
    // history asks for at most 2 ready missions.
    var maxNewMissions = progressConfig.maxPlayingMissions - playerProgress.MissionHistory.Count;
    return playerProgress.GetReadyMissions(maxNewMissions);
   }
  }

  public List<MissionScore> RecentMissions => playerProgress.MissionHistory;

  public void Load()
  {
   playerProgress = new PlayerProgress();
   InitializeProgress();

   playerProgress.Load();
   playerProgress.UpdateMissionsLevelConfig(progressConfig);
   GenerateNewMissions();
  }

  public void Reset()
  {
   // Only the saved copy is deleted. The in-memory progress stays as it is.
   SaveLoad.EncDelete("PlayerProgress");
  }

  public void UpdatePlayerData(LitJson.JsonData data)
  {
   int lastMissionId = data["statistics"]["completeMissions"].ValueAsInt(0);
   if (lastMissionId > playerProgress.LastMissionId)
   {
    // The milestone is capped at the milestone count. With 10 milestones, a lastMissionId of 8
    // gives milestone 8, while 11 gives 10, which counts as all milestones finished.
    int milestoneId = lastMissionId - 1 < progressConfig.milestones.Length ? lastMissionId : progressConfig.milestones.Length;
    playerProgress.SetProgress(milestoneId, lastMissionId);
    GenerateNewMissions();
    playerProgress.Save();

    Debug.LogWarning(string.Format("Catched up playing progress from BrainCloud: mission #{0}, milestone #{1}",
     playerProgress.LastMissionId, playerProgress.CurrentMilestoneId));

    PopupManager.MessagePoup("Updated Playing Progress", "Your playing progress is up to date with your Cloud data.", "Restart", () =>
    {
     GameManager.instance.sceneTransition.PerformTransition("HomeScene");
    });
   }
  }

  private void InitializeProgress()
  {
   MissionScore mission = new MissionScore(CurrentMilestone.mission);
   playerProgress.AddMission(mission);
   playerProgress.ActivateMission(mission);
  }

  public bool UpdateScore(MissionScore missionScore)
  {
   bool highscore = playingScore.UpdateRecord(missionScore);
   // The record is kept on the playing score. The submitted score is pointed at the same mission
   // so the popup shows the right mission.
   missionScore.mission = playingScore.mission;

   playerProgress.Save();

   return highscore;
  }

  private void UpdateMilestone()
  {
   if (FinishedMilestones)
   {
    return;
   }

   // Rewards are queued rather than granted here. OnSceneLoaded hands them to the RewardManager.
   pendingRewards.AddRange(CurrentMilestone.rewards);
   playerProgress.NextMilestone();
  }

  public bool UpdateTutorialProgress()
  {
   UpdateMilestone();

   if (!FinishedTutorials)
   {
    Debug.Log("GameProgressManager: Next tutorial");
    var mission = new MissionScore(CurrentMilestone.mission);

    playerProgress.AddMission(mission);
    playerProgress.ActivateMission(mission);
    playingScore = mission;
   }

   playerProgress.Save();
   // Returns true when another tutorial mission has been added, activated and made the playing
   // mission.
   return !FinishedTutorials;
  }

  public void SubmitMission(MissionScore missionScore)
  {
   // Missions with zero stars are refused and left in progress.
   if (missionScore.AchievedStars == 0)
   {
    Debug.LogError("Submit non-complete mission");
    return;
   }

   playerProgress.RemoveMission(missionScore);
   onMissionRemoved.Invoke(missionScore);

   GameManager.instance.playerManager.UpdateScore(missionScore);

   GenerateNewMissions();

   if (GameManager.instance.clockManager.playerOverheated)
   {
    PopupManager.MessagePoup("Playing Overheat", "You are playing for a long time. Please take some rest to cool down.", "Dismiss", null);
   }

   playerProgress.Save();
  }

  public void GenerateNewMissions()
  {
   if (!FinishedTutorials)
   {
    return;
   }

   if (playerProgress.TotalMissions >= progressConfig.maxPlayingMissions)
   {
    return;
   }

   var pcm = GameManager.instance.clockManager;
   int maxNewMission = progressConfig.maxPlayingMissions - playerProgress.TotalMissions;
   Debug.Log("GenerateNewMissions: " + maxNewMission);
   // Each mission that is added uses one slot. When AddMission rejects a mission and milestones
   // remain, the milestone advances so the next pick comes from the next milestone.
   while (maxNewMission > 0)
   {
    MissionScore mission = GetNextMission();
    if (mission == null)
    {
     break;
    }

    var timeLeft = pcm.GetNextMissionDelay();
    mission.SetReadyDelay(timeLeft);
    Debug.Log("Next mission is ready after " + timeLeft);

    if (playerProgress.AddMission(mission))
    {
     maxNewMission--;
     onMissionReady.Invoke(mission);
    }
    else if (!FinishedMilestones)
    {
     UpdateMilestone();
    }
   }
  }

  private MissionScore GetNextMission()
  {
   // While a Crazy mission is held, no new missions are produced. The reminder popup shows only in
   // CentralScene.
   if (playerProgress.HasCrazyMission)
   {
    if (SceneManager.GetActiveScene().name == "CentralScene")
    {
     PopupManager.MessagePoup("Bubble Troubles", "Please submit Crazy mission to get more missions", "Dismiss", null);
    }
    return null;
   }

   // After the last milestone, missions are generated from the recent ones. Before that, the
   // current milestone's mission is used.
   var data = FinishedMilestones ? progressConfig.GenerateMission(playerProgress.GetRecentMissions()) : CurrentMilestone.mission;
   return new MissionScore(data);
  }

  public LevelConfig GetLevelConfig(MissionData mission)
  {
   return mission.levelConfig != null ? mission.levelConfig : progressConfig.GetLevelConfig(mission);
  }

  private void Start()
  {
   SceneManager.sceneLoaded += OnSceneLoaded;
  }

  private void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
  {
   if (pendingRewards.Count > 0)
   {
    Debug.Log("GameProgressManager: Pending rewards " + pendingRewards.Count);
    // Rewards are granted once and then cleared, so a later scene load does not grant them again.
    RewardManager.AddRewards(pendingRewards, true, 0, false);
    pendingRewards.Clear();
   }
  }

  #region Nested type: MissionScoreEvent

  public class MissionScoreEvent : UnityEvent<MissionScore> { }

  #endregion
 }
}
