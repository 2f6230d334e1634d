/*
 * Animates a dog sprite through a state machine of nine poses and moves it along three waypoint
 * movers: an intro path, a wandering path and a path to the vantage point. Each public pose method
 * changes state through SwitchState, which also reapplies the facing by mirroring the object's x
 * scale. State entry handlers pick the Spriter animation clip, and the moving states adjust
 * playback speed each update. Nothing runs until Update finds the Spriter animator on a child;
 * after that the dog runs the intro path, and finishing it raises the game-ready event.
 */
using UnityEngine;
using Gamelogic.Extensions;
using SWS;
using IxroMex.Config;
using IxroMex.BackEnd;
using SpriterDotNetUnity;
using System;

namespace IxroMex.Graphics
{
  public class DogNPCBehaviour_Odd : MonoBehaviour
  {
    public navMove introMove;

    public navMove randomMove;

    public navMove vantageSummonMove;

    public MinMaxFloat walkSpeed = new MinMaxFloat(2, 3);

    public MinMaxFloat runSpeed = new MinMaxFloat(4, 5);

    public float summonSpeed = 20.0f;

    public RandomTrigger trigger = new RandomTrigger(5, 60);

    [System.Serializable]
    public enum DogState
    {
      Idle,
      Stand,
      Walk,
      Run,
      RunCollect,
      Sit,
      Scratch,
      Sleep,
      Sniff
    }

    [System.Serializable]
    public enum HeadDirection
    {
      Left,
      Right,
      Straight
    }

    private StateMachine<DogState> dogStateManager;

    private HeadDirection headDirection;

    private SpriterDotNetUnity.UnityAnimator animator;

    private UnityEngine.AI.NavMeshAgent nAgent;

    private Vector3 initialScale;

    private void Awake()
    {
      dogStateManager = new StateMachine<DogState>();
      dogStateManager.AddState(DogState.Idle,       OnIdle);
      dogStateManager.AddState(DogState.Stand,      OnStand);
      // Moving states also register OnMoving as their per-update handler and OnStopMoving for when
      // the state is left, so playback speed and facing track the agent only while moving.
      dogStateManager.AddState(DogState.Walk,       OnWalk,       OnMoving, OnStopMoving);
      dogStateManager.AddState(DogState.Run,        OnRun,        OnMoving, OnStopMoving);
      dogStateManager.AddState(DogState.RunCollect, OnRunCollect, OnMoving, OnStopMoving);
      dogStateManager.AddState(DogState.Sit,        OnSit);
      dogStateManager.AddState(DogState.Scratch,    OnScratch);
      dogStateManager.AddState(DogState.Sleep,      OnSleep);
      dogStateManager.AddState(DogState.Sniff,      OnSniff);

      nAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();

      // Kept so that mirroring multiplies the original scale instead of the current, possibly
      // already flipped, one.
      initialScale = transform.localScale;
    }

    private void Update()
    {
      // Until the Spriter animator is found on a child, each frame retries the lookup. Once it is
      // found, the finished-animation handler is attached a single time and the intro starts; from
      // then on the state machine is updated each frame.
      if (animator == null)
      {
        animator = GetComponentInChildren<SpriterDotNetBehaviour>().Animator;
        animator.AnimationFinished += OnAnimationFinished;

        StartAnimation();
      }
      else
      {
        dogStateManager.Update();

        if (trigger.TriggerTest())
        {
        }
      }
    }

    private void StartAnimation()
    {
      // Setting Idle first makes the following Run a real change, so it sets a run speed and
      // resumes the wandering mover; the intro mover runs at summonSpeed.
      dogStateManager.CurrentState = DogState.Idle;
      headDirection = HeadDirection.Left;

      trigger.Start();

      Run();

      introMove.ChangeSpeed(summonSpeed);
    }

    public void GoToVantagePoint(bool teleport)
    {
      randomMove.Stop();

      // The teleport flag is stored inverted in moveToPath before the summon mover starts.
      if (teleport)
      {
        vantageSummonMove.moveToPath = false;
      }
      else
      {
        vantageSummonMove.moveToPath = true;
      }

      vantageSummonMove.ChangeSpeed(summonSpeed);
      vantageSummonMove.StartMove();

      SwitchState(DogState.Run);
    }

    public void Idle()
    {
      // SwitchState returns true only on an actual change, so repeating a pose neither pauses
      // again nor rolls a new speed.
      if (SwitchState(DogState.Idle))
      {
        randomMove.Pause();
      }
    }

    public void Stand()
    {
      if (SwitchState(DogState.Stand))
      {
        randomMove.Pause();
      }
    }

    public void Walk()
    {
      if (SwitchState(DogState.Walk))
      {
        randomMove.ChangeSpeed(GLRandom.Range(walkSpeed));
        randomMove.Resume();
      }
    }

    public void Run()
    {
      if (SwitchState(DogState.Run))
      {
        randomMove.ChangeSpeed(GLRandom.Range(runSpeed));
        randomMove.Resume();
      }
    }

    public void RunCollect()
    {
      if (SwitchState(DogState.RunCollect))
      {
        randomMove.ChangeSpeed(GLRandom.Range(runSpeed));
        randomMove.Resume();
      }
    }

    public void Sit()
    {
      if (SwitchState(DogState.Sit))
      {
        randomMove.Pause();
      }
    }

    public void Scratch()
    {
      if (SwitchState(DogState.Scratch))
      {
        randomMove.Pause();
      }
    }

    public void Sleep()
    {
      if (SwitchState(DogState.Sleep))
      {
        randomMove.Pause();
      }
    }

    public void Sniff()
    {
      if (SwitchState(DogState.Sniff))
      {
        randomMove.Pause();
      }
    }

    public void HeadLeft()
    {
      headDirection = HeadDirection.Left;
      // Forcing the same state re-runs its entry handler, so poses that depend on facing, such as
      // standing or sitting, switch to the matching clip.
      SwitchState(dogStateManager.CurrentState, true);
    }

    public void HeadRight()
    {
      headDirection = HeadDirection.Right;
      SwitchState(dogStateManager.CurrentState, true);
    }

    public void HeadStraight()
    {
      headDirection = HeadDirection.Straight;
      SwitchState(dogStateManager.CurrentState, true);
    }

    virtual public void OnFinishIntroPath()
    {
      introMove.Stop();

      // resume random move
      randomMove.StartMove();
      randomMove.Pause();

      // change dog state
      Sit();
      HeadLeft();

      // dispatch game ready event
      GameManager.instance.eventManager.OnGameReady(this, new GameReadyEvent());
    }

    virtual public void OnVantagePoint()
    {
      vantageSummonMove.Stop();

      // resume random move
      randomMove.StartMove();
      randomMove.Pause();     

      // change dog state
      Sit();
      HeadLeft();
    }

    virtual protected void OnIdle()
    {
      animator.Play("Idle");
    }

    virtual protected void OnStand()
    {
      if (headDirection == HeadDirection.Straight)
      {
        animator.Play("Stand_Front");
      }
      else
      {
        animator.Play("Stand_HeadRight");
      }
    }

    virtual protected void OnWalk()
    {
      animator.Play("Walk");
    }

    virtual protected void OnRun()
    {
      animator.Play("Run");
    }

    virtual protected void OnRunCollect()
    {
      animator.Play("Run2");
    }

    virtual protected void OnMoving()
    {
      // Playback speed equals the agent's speed, and the sign of its horizontal velocity sets the
      // facing; zero leaves the facing unchanged.
      animator.Speed = nAgent.velocity.magnitude;
      
      // update direction
      if (nAgent.velocity.x < 0f)
      {
        UpdateDirection(HeadDirection.Left);
      }
      else if (nAgent.velocity.x > 0f)
      {
        UpdateDirection(HeadDirection.Right);
      }
    }

    virtual protected void OnStopMoving()
    {
      // Restores normal playback once a moving state is left.
      animator.Speed = 1.0f;
    }

    virtual protected void OnSit()
    {
      if (headDirection == HeadDirection.Straight)
      {
        animator.Play("Sit_Front");
      }
      else
      {
        animator.Play("SitDown");
      }
    }

    virtual protected void OnScratch()
    {
      if (headDirection != HeadDirection.Straight)
      {
        animator.Play("SitDown");
      }
    }

    virtual protected void OnAnimationFinished(string animationName)
    {
      // SitDown is a transition clip. When it ends, a dog still sitting moves on to the front or
      // side sitting loop and a scratching dog to the relaxed clip; in other states nothing
      // follows.
      if (animationName == "SitDown")
      {
        if (dogStateManager.CurrentState == DogState.Sit)
        {
          if (headDirection == HeadDirection.Straight)
          {
            animator.Play("Sit_Front");
          }
          else
          {
            animator.Play("Sit_Idle");
          }
        }
        else if (dogStateManager.CurrentState == DogState.Scratch)
        {
          animator.Play("Sit_Relax");
        }
      }
    }

    virtual protected void OnSniff()
    {
      animator.Play("Sniff");
    }

    virtual protected void OnSleep()
    {
      animator.Play("Sleep");
    }

    private bool SwitchState(DogState newState, bool forcedUpdate = false)
    {
      bool stateChanged = false;

      if (forcedUpdate || newState != dogStateManager.CurrentState)
      {
        dogStateManager.CurrentState = newState;
        stateChanged = true;

        // Facing is reapplied on every state change so the scale stays in step with headDirection.
        UpdateDirection(headDirection);
      }

      return stateChanged;
    }

    private void UpdateDirection(HeadDirection direction)
    {
      headDirection = direction;

      // Only Right mirrors: an initial scale of (2, 2, 1) becomes (-2, 2, 1), while Left and
      // Straight restore (2, 2, 1).
      Vector3 scale = new Vector3(headDirection == HeadDirection.Right ? -1 : 1, 1, 1);
      scale.Scale(initialScale);

      transform.localScale = scale;
    }
  }
}
