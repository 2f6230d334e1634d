/*
 * Runs one round of play on top of the persistent GameManager. Start reads the playing level and
 * its stage and difficulty from the progress manager, subscribes to game events, and raises
 * game-ready once pending rewards have been shown, or else after one second. Game-ready opens an
 * intro dialog or an inventory popup before StartNewGame builds the Game and its board.
 * ChangeState is handed to the Game through `this` as IGameStateChange, and the handler registered
 * for each state either moves play along (matching, board renewal) or opens the end-of-game
 * popups. Matched paths are queued in OnPairMatched and dequeued one per matching-finish event.
 */
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Utils;
using Gamelogic.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Gamelogic.Extensions.Algorithms;
using Object = UnityEngine.Object;

namespace IxroMex.Graphics {
 public class GamePlayManager : Singleton<GamePlayManager>, IGameStateChange
 {
  public PopupOpener gameReviveOpener;
  public PopupOpener gameOverOpener;
  public PopupOpener gameCompleteOpener;
  public PopupOpener challengeCompleteOpener;
  public PopupOpener inventoryOpener;
  public DogDialog classicLimitIntro;
  public ClassicGameSwapper classicGameSwapper;
  /// <summary>
  /// Optional: every use is null-checked, so an unset trigger turns off the random tile attention
  /// effect.
  /// </summary>
  public RandomTrigger attentionTrigger;

  public TimeSetting timeSetting;
  public PlaySetting playSetting;

  [HideInInspector] public LevelConfig levelConfig;
  [HideInInspector] public Game game;
  [HideInInspector] public BoardBehaviour boardBehaviour;

  /// <summary>
  /// FIFO queue of matched paths waiting for their animation to finish. Each matching-finish event
  /// dequeues the oldest, so paths are applied in the order they were matched.
  /// </summary>
  private Queue<MatchingPath> matchingPaths = new Queue<MatchingPath>();

  private StateMachine<GameState> stateManager;

  /// <summary>
  /// Seconds to wait before renewing the board. It is set only when a queued path applied a
  /// clearance, and it is consumed by a single board renewal.
  /// </summary>
  private float delayRenewBoard;

  // end game event
  private bool gameOver;
  /// <summary>
  /// Counts pair-matched states, not paths. OnNoMoves compares it against initMovesForFreeShuffles
  /// to decide whether to revive for free.
  /// </summary>
  private int matchedCount;

  private void Awake()
  {
   boardBehaviour = GetComponentInChildren<BoardBehaviour>();
   // This is built in Awake so the state machine exists before Start, and before any later
   // StartNewGame sets a state.
   SetupStateManager();
  }

  private void Start()
  {
   GameProgressManager pgm = GameManager.instance.progressManager;
   // Reading PlayingLevel first also makes the progress manager fall back to the last mission when
   // no mission was chosen. The stage and difficulty read next come from that same mission.
   levelConfig = pgm.PlayingLevel;
   levelConfig.Initialize(pgm.PlayingStage, pgm.PlayingDifficulty);
   GameManager.instance.eventManager.onGameReady.AddListener(OnGameReady);
   GameManager.instance.eventManager.onGamePause.AddListener(OnGamePause);
   GameManager.instance.eventManager.onGameResume.AddListener(OnGameResume);
   GameManager.instance.eventManager.onGameOver.AddListener(OnGameOver);
   GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);

   // If a reward popup is on screen, the game waits until pending rewards have been shown.
   // Otherwise it waits a fixed one-second delay.
   if (GameManager.instance.rewardManager.RewardShowing)
    GameManager.instance.rewardManager.onPendingRewardsShown.AddListener(GameReady);
   else
    Invoke(GameReady, 1f);
  }

  private void OnDisable()
  {
   // The event manager lives on the GameManager, which persists across scenes, so these listeners
   // must be removed here. Otherwise its events would call into this disabled manager.
   GameManager.instance.eventManager.onGameReady.RemoveListener(OnGameReady);
   GameManager.instance.eventManager.onGamePause.RemoveListener(OnGamePause);
   GameManager.instance.eventManager.onGameResume.RemoveListener(OnGameResume);
   GameManager.instance.eventManager.onGameOver.RemoveListener(OnGameOver);
   GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
   GameManager.instance.rewardManager.onPendingRewardsShown.RemoveListener(GameReady);

   // switch main inventory to player's
   GameManager.instance.playerManager.playerData.SwitchMainInventory();
   GameManager.instance.playerManager.playerData.Save();
  }

  private void GameReady()
  {
   GameManager.instance.eventManager.OnGameReady(this, new GameReadyEvent());
  }

  private void OnGameReady(object sender, EventArgs eventArgs)
  {
   // A ClassicLimit round swaps the classic game setup and always goes through the inventory
   // popup, whose play callback starts the game. The intro dialog is shown before it only while
   // OneTimeBool returns false for this key.
   if (GameManager.instance.progressManager.PlayingDifficulty == MissionDifficulty.ClassicLimit)
   {
    Debug.Log("GamePlayManager - Playing challenge: " + GameManager.instance.progressManager.PlayingCardId);
    classicGameSwapper.Swap();

    if (!ExPlayerPrefs.OneTimeBool("ItemIntro_ClassicLimit"))
    {
     GameManager.instance.companionsManager.OpenDialog(classicLimitIntro, OpenInventory);
    }
    else
    {
     OpenInventory();
    }
   }
   else
   {
    // Other difficulties start at once, or after the level's intro dialog when the level enables
    // one.
    if (levelConfig.introSetting.enabled)
     GameManager.instance.companionsManager.OpenDialog(levelConfig.introSetting.dialog, StartNewGame);
    else
     StartNewGame();
   }
  }

  private void OpenInventory()
  {
   var popup = inventoryOpener.OpenPopup<PlayingInventoryPopup>();
   popup.onPlay = StartNewGame;
  }

  private void OnGamePause(object sender, EventArgs eventArgs)
  {
   levelConfig.levelCompletion.PauseTime();
  }

  private void OnGameResume(object sender, EventArgs eventArgs)
  {
   levelConfig.levelCompletion.ResumeTime();
  }

  private void OnGameOver(object sender, EventArgs eventArgs)
  {
   levelConfig.levelCompletion.PauseTime();
  }

  private void Update()
  {
   if (attentionTrigger != null && attentionTrigger.TriggerTest())
   {
    var tile = Instance.boardBehaviour.tileBehaviours.Values.RandomItem();
    tile.OnTileAttention();
   }
   // The board and clock advance only while a game exists, has not ended, and the level clock is
   // not paused. After the game is over, gameOver latches true and stops this block.
   if (game != null && gameOver == false && !levelConfig.levelCompletion.IsPause)
   {
    game.board.Update(game, GameUpdate.ElapsedTime);

    levelConfig.levelCompletion.UpdateTime(false);

    gameOver = game.CheckGameOver();
   }
  }

  public void StartNewGame()
  {
   // Builds a fresh Game for the configured level. The side bar is hidden when the level has no
   // missions, e.g. a missions array of length 0 gives noSideBar = true.
   game = new Game(levelConfig, levelConfig, levelConfig.GetItemGenerators(), this, boardBehaviour);
   boardBehaviour.noSideBar = levelConfig.missions.Length == 0;
   boardBehaviour.SetupBoard(game.board);
   levelConfig.Reset(game);

   // Setting NewGame runs OnNewGame, which deals the board and raises the game-start event.
   stateManager.CurrentState = GameState.NewGame;
   if (attentionTrigger != null)
    attentionTrigger.Start();
  }

  public void SelectTile(Tile tile)
  {
   game.SelectTile(tile.position);
  }

  private void SetupStateManager()
  {
   stateManager = new StateMachine<GameState>();

   stateManager.AddState(GameState.NewGame, OnNewGame);
   stateManager.AddState(GameState.MatchingApplied, OnMatchingApplied);
   stateManager.AddState(GameState.BoardUpdated, OnBoardUpdated);
   stateManager.AddState(GameState.NoSelection, OnNoSelection);
   stateManager.AddState(GameState.TileSelected, OnTileSelected);
   stateManager.AddState(GameState.PairSelected, OnPairSelection);
   stateManager.AddState(GameState.PairUnmatchable, OnPairUnmatchable);
   stateManager.AddState(GameState.PairMismatched, OnPairMismatched);
   stateManager.AddState(GameState.PairMatched, OnPairMatched);
   stateManager.AddState(GameState.GameWin, OnGameWin);
   stateManager.AddState(GameState.GameLose, OnGameLose);
   stateManager.AddState(GameState.NoMoves, OnNoMoves);
   stateManager.AddState(GameState.Revived, OnRevived);
  }

  private void OnNewGame()
  {
   Debug.Log("OnNewGame");

   game.NewBoard();

   GameManager.instance.eventManager.OnGameStart(this, new GameStartEvent());
  }

  private void OnMatchingApplied()
  {
   Debug.Log("OnMatchingApplied - Clearance Ratio: " + game.board.GetClearanceRatio());

   // When a clearance effect is playing, board renewal waits for its duration. The delay is then
   // reset to zero, so only this renewal is postponed.
   if (delayRenewBoard > 0)
   {
    Invoke(() => game.RenewBoard(), delayRenewBoard);
    delayRenewBoard = 0f;
   }
   else
   {
    game.RenewBoard();
   }
  }

  private void OnBoardUpdated()
  {
   Debug.Log("OnBoardUpdated");
   GameManager.instance.eventManager.OnGameBoardUpdate(this, new GameBoardUpdateEvent(game.board));

   game.ClearSelections();
  }

  private void OnNoSelection()
  {
   Debug.Log("OnNoSelection");
  }

  private void OnTileSelected()
  {
   Debug.Log("OnTileSelected");
  }

  private void OnPairSelection()
  {
   Debug.Log("OnPairSelection");

   // Waits matchingDelay seconds so the selected pair stays visible before the Game tries to match
   // it.
   Invoke(() => game.MatchTiles(), timeSetting.matchingDelay);
  }

  private void OnPairUnmatchable()
  {
   Debug.Log("OnPairUnmatchable");

   // The selected tiles are read before the selection is cleared, so their behaviours can still
   // play the unmatchable feedback.
   Tile[] selectedTiles = game.SelectedTiles;
   game.ClearSelections();

   foreach (Tile tile in selectedTiles)
   {
    boardBehaviour.tileBehaviours[tile].OnTileUnmatchable();
   }

   levelConfig.levelCompletion.UpdateTime(true);
  }

  private void OnPairMismatched()
  {
   Debug.Log("OnPairMismatched");

   Tile[] selectedTiles = game.SelectedTiles;
   game.ClearSelections();

   foreach (Tile tile in selectedTiles)
   {
    boardBehaviour.tileBehaviours[tile].OnTileMismatched();
   }

   levelConfig.levelCompletion.UpdateTime(true);
  }

  private void OnPairMatched()
  {
   Debug.Log("OnPairMatched");
   matchedCount++;

   // For each matched path, the path is normalized and queued, and both tiles' behaviours get
   // their animation event: index 0 goes to tile1 and index 1 to tile2. The matching-start event
   // carries the first one. Matching is applied only after every path has been announced.
   foreach (MatchingPath path in game.MatchingPaths)
   {
    path.Normalize();
    matchingPaths.Enqueue(path);

    levelConfig.levelCompletion.UpdateTime(true);

    var animEvents = MatchingAnimationEvent.CreateEvents(boardBehaviour.transform, path);
    boardBehaviour.tileBehaviours[path.tile1].OnTileMatching.Invoke(this, animEvents[0]);
    boardBehaviour.tileBehaviours[path.tile2].OnTileMatching.Invoke(this, animEvents[1]);

    GameManager.instance.eventManager.OnMatchingStart(this, animEvents[0]);
   }

   game.ApplyMatching();

   // This scans every path still in the queue, including earlier ones whose animation has not
   // finished. The first one with a clearance sets the renewal delay, and the scan stops there.
   foreach (MatchingPath path in matchingPaths)
   {
    if (path.ClearanceApplied)
    {
     Debug.Log("ClearanceApplied");
     delayRenewBoard = timeSetting.clearanceEffectDuration;
     break;
    }
   }
  }

  #region End Game States

  private void OnGameWin()
  {
   Debug.Log("OnGameWin");

   GameProgressManager pgm = GameManager.instance.progressManager;
   MissionScore score = levelConfig.levelCompletion.CalculateScore(levelConfig);

   // A round counts as a challenge when a card id is set. Choosing a regular mission through
   // PlayingMission clears it.
   bool challenge = pgm.PlayingCardId != null;

   if (challenge)
   {
    ChallengeCompletePopup popup = challengeCompleteOpener.OpenPopup<ChallengeCompletePopup>();
    popup.ShowScore(score);
    popup.onNext = () =>
    {
     string cardId = pgm.PlayingCardId;
     // The card unlocks only at three stars. Either way, Next goes to ClubScene with an init
     // action such as "PlayingCard|" followed by the card id.
     if (score.AchievedStars == 3)
     {
      Debug.Log("GamePlayManager - Challenge completed: " + cardId);
      GameManager.instance.playerManager.playerCollectibles.UnlockDogCard(cardId);
      PlayerPrefs.SetInt("RatingReminder", 1);
     }
     popup.nextSceneTransition.scene = "ClubScene";
     popup.nextSceneTransition.initAction = "PlayingCard|" + cardId;
    };
   }
   else
   {
    bool highscore = pgm.UpdateScore(score);

    MissionCompletePopup popup = gameCompleteOpener.OpenPopup<MissionCompletePopup>();
    popup.ShowScore(score, highscore);

    // During tutorials, Next advances the tutorial. PlayScene is reloaded only when another
    // tutorial mission was made the playing one.
    if (!pgm.FinishedTutorials)
    {
     popup.onNext = () =>
     {
      if (pgm.UpdateTutorialProgress())
      {
       popup.nextSceneTransition.scene = "PlayScene";
      }
     };
    }

    if (score.mission.difficulty == MissionDifficulty.Crazy)
    {
     PlayerPrefs.SetInt("RatingReminder", 1);
    }
   }

   GameManager.instance.companionsManager.SummonDog(
    dog =>
    {
     dog.Smile();
    }
   );

   // Raising game-over also pauses the level clock through this manager's own OnGameOver listener.
   GameManager.instance.eventManager.OnGameOver(this, new GameOverEvent(true));
  }

  private void OnGameLose()
  {
   Debug.Log("OnGameLose");

   gameOverOpener.OpenPopup();

   GameManager.instance.companionsManager.SummonDog(
    dog =>
    {
     dog.Sad();
    }
   );

   GameManager.instance.eventManager.OnGameOver(this, new GameOverEvent(false));
  }

  private void OnNoMoves()
  {
   Debug.Log("OnNoMoves");

   // The check is inclusive. With initMovesForFreeShuffles = 3, running out of moves after 0 to 3
   // matches revives for free, and from the fourth match on the game pauses and offers the revive
   // popup.
   if (matchedCount <= playSetting.initMovesForFreeShuffles)
   {
    game.Revive();
   }
   else
   {
    GameManager.instance.eventManager.OnGamePause(this, new GamePauseEvent("NoMoves"));
    gameReviveOpener.OpenPopup();

    GameManager.instance.companionsManager.SummonDog(null);
   }
  }

  private void OnRevived()
  {
   Debug.Log("OnRevived");
   // The dog summoned by OnNoMoves is dismissed, and play resumes through the resume event, which
   // restarts the level clock.
   GameManager.instance.companionsManager.DismissDog();
   GameManager.instance.eventManager.OnGameResume(this, new GameResumeEvent(true));
  }

  #endregion

  public void ChangeState(GameState newState)
  {
   stateManager.CurrentState = newState;
  }

  private void OnMatchingFinish(object sender, EventArgs eventArgs)
  {
   // The guard skips finish events that arrive when no path is queued. Otherwise the oldest path
   // is dequeued and its matched items are applied to the game.
   if (matchingPaths.Count > 0)
   {
    MatchingPath matchingPath = matchingPaths.Dequeue();
    game.ApplyMatchedItems(matchingPath);
   }
  }

  [Serializable]
  public sealed class TimeSetting
  {
   /// <summary>
   /// Both values are in seconds: matchingDelay goes directly to Invoke, and
   /// clearanceEffectDuration reaches Invoke through delayRenewBoard.
   /// </summary>
   public float matchingDelay;
   public float clearanceEffectDuration;
  }

  [Serializable]
  public sealed class PlaySetting
  {
   /// <summary>
   /// The highest matchedCount that still earns a free revive when no moves remain.
   /// </summary>
   public int initMovesForFreeShuffles;
  }
 }
}
