/*
 * Drives a non-player dog through four behaviour stages on top of the animation base class: none,
 * neutral wandering, resting at a vantage spot, and being summoned. It steers the dog along one of
 * two waypoint paths held by MovePath. Game events from the shared event manager switch stages,
 * hide or show the spawned breed model, and make the dog react to matches and board contents.
 * BehaviourUpdate runs the current stage's step only after the current action's duration has
 * elapsed, and each assignment to CurrentActionDuration restarts that timer. Movement callbacks
 * from the base class pause, resume or re-speed the active path.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;

namespace IxroMex.Graphics
{
  public class DogNPCBehaviour : DogNPCAnimation
  {
    /// <summary>
    /// Maps the active dog's breed to its prefab, offset, scale, bark clip and walk and run speed
    /// ratios; looked up once in Start.
    /// </summary>
    public DogBreedSetting dogBreedSetting;

    public NeutralAction neutralAction;

    public VantageAction vantageAction;

    public SummonAction summonAction;

    /// <summary>
    /// Holds the wandering path and the vantage path; only one of them is active at a time.
    /// </summary>
    public MovePath movement;

    public MinMaxFloat walkSpeed = new MinMaxFloat(2, 3);

    public MinMaxFloat runSpeed = new MinMaxFloat(4, 5);

    /// <summary>
    /// Speed passed to Run and RunEagerly when the dog reacts to a power match or is summoned.
    /// </summary>
    public float superSonic = 20f;

    public AudioSource barkSound;

    private NavMeshAgent nAgent;

    private BehaviourStage behaviourStage;

    private float lastActionTime;

    private float _currentActionDuration;

    private GameObject dogInstance;

    /// <summary>
    /// Setting for the active breed, kept after Start for the walk and run speed ratios used in
    /// OnMoving.
    /// </summary>
    private DogBreedSetting.DogBreedPrefab dogSetting;

    /// <summary>
    /// Setting this starts a new timed action, because lastActionTime is stamped with the current
    /// time and BehaviourUpdate then waits the full new duration. For example, assigning 3 at time
    /// 10 holds off the next decision until time 13, whatever time was left on the previous action.
    /// </summary>
    private float CurrentActionDuration
    {
      set
      {
        _currentActionDuration = value;
        lastActionTime = Time.time;
      }

      get
      {
        return _currentActionDuration;
      }
    }


#region Behaviour & MonoBehavior

    private void Start()
    {
      GameEventManager eventManager = GameManager.instance.eventManager;
      eventManager.onGameReady.AddListener(OnGameReady);
      eventManager.onGameOver.AddListener(OnGameOver);
      eventManager.onGamePause.AddListener(OnGamePause);
      eventManager.onGameResume.AddListener(OnGameResume);
      eventManager.onMatchingStart.AddListener(OnMatchingStart);
      eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
      eventManager.onGameBoardUpdate.AddListener(OnGameBoardUpdate);

      nAgent = GetComponent<NavMeshAgent>();

      DogData dog = GameManager.instance.ActiveDog;
      dogSetting = dogBreedSetting.GetPrefabSetting(dog.breed);

      // The breed model is spawned as a child, so hiding it on pause leaves this object, its agent
      // and its timers running.
      dogInstance = Instantiate(dogSetting.prefab, transform);
      dogInstance.transform.localPosition = dogSetting.offset;
      dogInstance.transform.localScale = dogSetting.scale;

      // The breed's bark clip replaces the source's clip only when both exist; otherwise the clip
      // already on the source is kept.
      if (barkSound && dogSetting.barkSoundClip)
      {
        barkSound.clip = dogSetting.barkSoundClip;
      }

      // In stage None, BehaviourUpdate matches no case and Summon is ignored, until the game-ready
      // event moves the dog to Neutral.
      behaviourStage = BehaviourStage.None;
    }

    private void OnDisable()
    {
      GameEventManager eventManager = GameManager.instance.eventManager;
      eventManager.onGameReady.RemoveListener(OnGameReady);
      eventManager.onGameOver.RemoveListener(OnGameOver);
      eventManager.onGamePause.RemoveListener(OnGamePause);
      eventManager.onGameResume.RemoveListener(OnGameResume);
      eventManager.onMatchingStart.RemoveListener(OnMatchingStart);
      eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
      eventManager.onGameBoardUpdate.RemoveListener(OnGameBoardUpdate);
    }

    private void OnGameReady(object sender, System.EventArgs args)
    {
      SwitchBehaviour(BehaviourStage.Neutral);
    }

    private void OnGamePause(object sender, System.EventArgs args)
    {
      // Cancels a Show still pending from an earlier resume, so the dog does not reappear while
      // paused.
      CancelInvoke("Show");
      Hide();
    }

    private void OnGameResume(object sender, System.EventArgs args)
    {
      // Reappears one second after resume rather than at once; a pause or game over within that
      // second cancels the pending Show.
      Invoke("Show", 1f);
    }

    private void OnGameOver(object sender, System.EventArgs args)
    {
      // As with pause, a delayed Show from a resume is cancelled so the dog stays hidden after
      // game over.
      CancelInvoke("Show");
      Hide();
    }

    private void OnMatchingStart(object sender, System.EventArgs args)
    {
      MatchingAnimationEvent eventArgs = (MatchingAnimationEvent)args;

      // Matches only get a reaction while the dog is resting at the vantage point.
      if (behaviourStage != BehaviourStage.Vantage)
      {
        return;
      }

      switch (eventArgs.powerType)
      {
        case IxroMex.Core.ItemType.PlayTime:
          CurrentActionDuration = vantageAction.playTimeDuration;
          // leaveTime is pushed back by the same amount as the reaction, so the reaction does not
          // eat into the stay: with leaveTime at 20 and a 3-second play time it becomes 23.
          vantageAction.leaveTime += vantageAction.playTimeDuration;
          Run(superSonic);
          break;

        case IxroMex.Core.ItemType.SnackTime:
          CurrentActionDuration = vantageAction.snackTimeDuration;
          vantageAction.leaveTime += vantageAction.snackTimeDuration;
          RunEagerly(superSonic);
          break;

        case IxroMex.Core.ItemType.BonusItem:
          CurrentActionDuration = vantageAction.bonusTimeDuration;
          vantageAction.leaveTime += vantageAction.bonusTimeDuration;
          Sit();
          break;

      }
    }

    private void OnMatchingFinish(object sender, System.EventArgs args)
    {
      // Unlike matching start, this reacts in every stage; bonus types not listed leave the dog as
      // it is.
      MatchingAnimationEvent.FinishEvent eventArgs = (MatchingAnimationEvent.FinishEvent)args;

      Debug.Log("Dog got bonus " + eventArgs.bonusType);

      switch (eventArgs.bonusType)
      {
        case IxroMex.Core.ItemType.None:
          HeadStraight();
          Stand();
          break;

        case IxroMex.Core.ItemType.NoFace:
          HeadTowardGameBoard();
          Stand();
          break;

        case IxroMex.Core.ItemType.Coin:
          HeadTowardGameBoard();
          Bark();
          break;

        case IxroMex.Core.ItemType.TenSeconds:
        case IxroMex.Core.ItemType.Hint:
        case IxroMex.Core.ItemType.Shuffle:
          HeadTowardGameBoard();
          Wait();
          break;

      }
    }

    private void OnGameBoardUpdate(object sender, System.EventArgs args)
    {
      GameBoardUpdateEvent eventArgs = (GameBoardUpdateEvent)args;

      // While resting, a board holding a bonus or clearance item may keep the dog there. On a
      // successful roll leaveTime is replaced, not extended, with now plus a random stay, so it
      // can also come earlier: at time 10 with leaveTime 25 and a roll of 6, the dog now leaves at
      // 16.
      if (behaviourStage == BehaviourStage.Vantage
       && (eventArgs.board.ContainItem<IxroMex.Core.BonusMatchingItem>() ||
           eventArgs.board.ContainItem<IxroMex.Core.ClearanceMatchingItem>()))
      {
        bool stay = GLRandom.Bool(vantageAction.stayProbability);
        if (stay)
        {
          vantageAction.leaveTime = Time.time + GLRandom.Range(vantageAction.stayDuration);
        }
      }
    }

    public void Summon()
    {
      // Ignored before the game is ready; a dog already summoned is not restarted, because
      // SwitchBehaviour skips an unchanged stage.
      if (behaviourStage != BehaviourStage.None)
      {
        SwitchBehaviour(BehaviourStage.Summon);
      }
    }

    protected override void BehaviourUpdate()
    {
      // Waits on the timer set through CurrentActionDuration before the stage takes its next step.
      if (Time.time - lastActionTime < CurrentActionDuration)
      {
        return;
      }

      switch (behaviourStage)
      {
        case BehaviourStage.Neutral:
          OnNeutrualAction();
          break;

        case BehaviourStage.Vantage:
          OnVantageAction();
          break;

        case BehaviourStage.Summon:
          OnSummonAction();
          break;
      }
    }

    public void OnVantagePoint()
    {
      // From Neutral, reaching the point starts a vantage stay only on a successful
      // stayProbability roll; otherwise the dog keeps wandering.
      if (behaviourStage == BehaviourStage.Neutral
       && GLRandom.Bool(vantageAction.stayProbability))
      {
        SwitchBehaviour(BehaviourStage.Vantage);
      }
      else if (behaviourStage == BehaviourStage.Summon
            && !summonAction.actionStarted)
      {
        // A summoned dog arriving for the first time faces straight, sits or stands at even odds
        // and waits a random standDuration. Setting actionStarted lets OnSummonAction roll once
        // that wait ends, and keeps later arrivals from repeating this.
        HeadStraight();

        if (GLRandom.Bool(0.5f))
        {
          Sit();
        }
        else
        {
          Stand();
        }
        
        CurrentActionDuration = GLRandom.Range(summonAction.standDuration);
        summonAction.actionStarted = true;
      }
    }

    private enum BehaviourStage
    {
      None,
      Neutral,
      Vantage,
      Summon
    }

    private void SwitchBehaviour(BehaviourStage stage)
    {
      // Re-entering the current stage does nothing, so stage setup runs only on an actual change.
      if (stage != behaviourStage)
      {
        behaviourStage = stage;
        Debug.Log("SwitchBehaviour -> " + behaviourStage);

        switch (behaviourStage)
        {
          case BehaviourStage.Neutral:
            movement.SwitchRandomPath();
            Stand();
            Walk(GLRandom.Range(walkSpeed));
            CurrentActionDuration = GLRandom.Range(neutralAction.walkDuration);
            break;

          case BehaviourStage.Vantage:
            movement.SwitchVantagePath(transform.position);
            // The vantage path is started and then paused at once so the dog sits where it is; the
            // first vantage action follows after one second.
            movement.Pause();
            HeadTowardGameBoard();
            Sit();
            vantageAction.leaveTime = Time.time + GLRandom.Range(vantageAction.stayDuration);
            CurrentActionDuration = 1f;
            break;

          case BehaviourStage.Summon:
            // No duration is set here, so the timer left from the previous stage still delays
            // OnSummonAction. actionStarted is cleared so the next OnVantagePoint call handles the
            // arrival.
            movement.SwitchVantagePath(transform.position);
            Stand();
            Run(superSonic);
            summonAction.actionStarted = false;
            break;
        }
      }
    }

    private void OnNeutrualAction()
    {
      // The chosen name is matched case-insensitively; any name other than idle, smell or sleep,
      // including walk, starts a walk at a random speed.
      string action = GLRandom.Choose(neutralAction.actions);
      switch (action.ToLower())
      {
        case "idle":
          CurrentActionDuration = GLRandom.Range(neutralAction.idleDuration);
          Idle();
          break;

        case "smell":
          CurrentActionDuration = GLRandom.Range(neutralAction.smellDuration);
          Smell();
          break;

        case "sleep":
          CurrentActionDuration = GLRandom.Range(neutralAction.sleepDuration);
          Sleep();
          break;

        default:
          CurrentActionDuration = GLRandom.Range(neutralAction.walkDuration);
          Walk(GLRandom.Range(walkSpeed));
          break;
      }
    }

    private void OnVantageAction()
    {
      // Past leaveTime the stay ends and the dog goes back to wandering. Otherwise it stays paused
      // facing the board and picks one of three resting animations for a random actionDuration.
      if (Time.time > vantageAction.leaveTime)
      {
        SwitchBehaviour(BehaviourStage.Neutral);
        return;
      }

      movement.Pause();
      CurrentActionDuration = GLRandom.Range(vantageAction.actionDuration);
      HeadTowardGameBoard();

      var action = GLRandom.Range(3);
      switch (action)
      {
        case 0: Wait(); break;
        case 1: Relax(); break;
        case 2: RelaxMore(); break;
      }
    }

    private void OnSummonAction()
    {
      // Rolls only once the dog has arrived and settled. A failed roll retries at the next check
      // with the duration unchanged, since it is not reset here.
      if (summonAction.actionStarted && GLRandom.Bool(vantageAction.stayProbability))
      {
        SwitchBehaviour(BehaviourStage.Vantage);
      }
    }

    protected override void OnMoving()
    {
      // Animation speed follows the agent's actual speed scaled by the breed's walk or run ratio,
      // so 2 units per second with a ratio of 0.5 gives speed 1; any moving state other than Walk
      // uses the run ratio. A zero horizontal velocity leaves the facing unchanged.
      animator.Speed = nAgent.velocity.magnitude * (CurrentState == DogState.Walk ? dogSetting.walkSpeedRatio : dogSetting.runSpeedRatio);
      
      // update direction
      if (nAgent.velocity.x < 0f)
      {
        HeadLeft();
      }
      else if (nAgent.velocity.x > 0f)
      {
        HeadRight();
      }
    }

    protected override void OnSit()
    {
      // Sitting halts the active path, whichever stage asked for it.
      movement.Pause();
    }

    protected override void OnStopMoving()
    {
      base.OnStopMoving();
      movement.Pause();
    }

    protected override void OnRun()
    {
      base.OnRun();
      // The base handler runs first; the active path then takes the base class's movingSpeed and
      // resumes.
      movement.ChangeSpeed(movingSpeed);
      movement.Resume();
    }

    protected override void OnRunEager()
    {
      base.OnRunEager();
      movement.ChangeSpeed(movingSpeed);
      movement.Resume();
    }

    protected override void OnWalk()
    {
      base.OnWalk();
      movement.ChangeSpeed(movingSpeed);
      movement.Resume();
    }

    protected override void OnBark()
    {
      base.OnBark();

      if (barkSound)
      {
        barkSound.Play();
      }
    }

    private void Hide()
    {
      dogInstance.SetActive(false);
    }

    private void Show()
    {
      dogInstance.SetActive(true);
    }

    private void HeadTowardGameBoard()
    {
      // Faces toward world x = 0: a dog at or to the right of it heads left, and one to the left
      // of it heads right.
      if (transform.position.x >= 0f)
      {
        HeadLeft();
      }
      else
      {
        HeadRight();
      }
    }

#endregion

#region Helper

    [System.Serializable]
    public sealed class NeutralAction
    {
      /// <summary>
      /// Names picked at random at each neutral step.
      /// </summary>
      public string[] actions;

      public MinMaxFloat idleDuration = new MinMaxFloat(5, 10);
      
      public MinMaxFloat walkDuration = new MinMaxFloat(5, 10);

      public MinMaxFloat smellDuration = new MinMaxFloat(1, 2);

      public MinMaxFloat sleepDuration = new MinMaxFloat(2, 4);
    }

    [System.Serializable]
    public sealed class VantageAction
    {
      [HideInInspector]
      public bool actionStarted = false;

      /// <summary>
      /// Chance used for three rolls: starting a stay at the vantage point, extending a stay on a
      /// board update, and a summoned dog settling into a stay.
      /// </summary>
      public float stayProbability = 0.7f;

      [HideInInspector]
      public float leaveTime;

      public MinMaxFloat stayDuration = new MinMaxFloat(5,10);

      public MinMaxFloat actionDuration = new MinMaxFloat(2,4);

      public float snackTimeDuration = 3f;

      public float playTimeDuration = 3f;

      public float bonusTimeDuration = 3f;
    }

    [System.Serializable]
    public sealed class SummonAction
    {
      [HideInInspector]
      public bool actionStarted = false;

      public MinMaxFloat standDuration = new MinMaxFloat(5,10);
    }

    /// <summary>
    /// Wraps the two waypoint movers and forwards pause, resume, speed and waypoint calls to
    /// whichever one is active; before any path is switched on, those calls do nothing.
    /// </summary>
    [System.Serializable]
    public sealed class MovePath
    {
      public navMove randomPath;

      public navMove vantagePath;

      private navMove activeMove;

      public void ChangeSpeed(float speed)
      {
        if (activeMove != null)
        {
          activeMove.ChangeSpeed(speed);
        }
      }

      public void Pause()
      {
        if (activeMove != null)
        {
          activeMove.Stop();
        }
      }

      public void Resume()
      {
        if (activeMove != null)
        {
          activeMove.StartMove();
        }
      }

      public void GoToWaypoint(int index)
      {
        if (activeMove != null)
        {
          activeMove.GoToWaypoint(index);
        }
      }

      public void SwitchRandomPath()
      {
        // The previously active mover is stopped first so it does not keep driving the dog after
        // the switch.
        if (activeMove != null)
        {
          activeMove.Stop();
        }

        activeMove = randomPath;

        activeMove.StartMove();
      }

      public void SwitchVantagePath(Vector3 currentPosition)
      {
        if (activeMove != null)
        {
          activeMove.Stop();
        }

        activeMove = vantagePath;

        Debug.Log("SwitchVantagePath: " + vantagePath.waypoints.Length);

        // With two or more waypoints the path starts from whichever of the first two is farther
        // from the dog, with ties going to index 1. Being 5 units from waypoint 0 and 2 from
        // waypoint 1 gives start 0. The start point is set before StartMove so the move uses it.
        if (vantagePath.waypoints.Length >= 2)
        {
          float dist1 = Vector3.Distance(currentPosition, vantagePath.waypoints[0].position);
          float dist2 = Vector3.Distance(currentPosition, vantagePath.waypoints[1].position);
          vantagePath.startPoint = dist1 > dist2 ? 0 : 1;
        }
        else
        {
          vantagePath.startPoint = 0;
        }

        activeMove.StartMove();
      }
    }

#endregion
  }
}
