using UnityEngine;
using UnityEngine.Events;
using Gamelogic.Extensions;
using SpriterDotNetUnity;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Plays a dog's body states, expressions and facing on the Spriter rig among its children. The
    /// rig may be created after this object, so it is looked up every frame until found; calls made
    /// before that keep their state, which is played once the rig is ready. Only Awake and Update are
    /// used, so subclasses may declare the other messages.
    /// </summary>
    public class DogNPCAnimation : MonoBehaviour
    {
        protected enum DogState
        {
            Idle,
            Stand,
            Sit,
            Walk,
            Run,
            RunEager,
            Smell,
            Sleep,
            Bark,
            Wait,
            Relax,
            RelaxMore,
            Smile,
            Sad,
            Talk
        }

        private enum HeadDirection
        {
            Left,
            Right,
            Straight
        }

        /// <summary>
        /// Invoked once, when the rig is found and its animation can play.
        /// </summary>
        public UnityAction onAnimationReady;

        protected UnityAnimator animator;

        /// <summary>
        /// The speed given to the last Walk, Run or RunEagerly, set before their hooks run.
        /// </summary>
        protected float movingSpeed;

        private StateMachine<DogState> stateMachine;
        private HeadDirection headDirection = HeadDirection.Left;
        private Vector3 initialScale;

        protected DogState CurrentState
        {
            get { return stateMachine.CurrentState; }
        }

        private void Awake()
        {
            stateMachine = new StateMachine<DogState>();
            stateMachine.AddState(DogState.Idle, PlayState);
            stateMachine.AddState(DogState.Stand, PlayState);
            stateMachine.AddState(DogState.Sit, () => { PlayState(); OnSit(); });
            // Moving states also get the per-frame and exit hooks.
            stateMachine.AddState(DogState.Walk, () => { PlayState(); OnWalk(); }, OnMoving, OnStopMoving);
            stateMachine.AddState(DogState.Run, () => { PlayState(); OnRun(); }, OnMoving, OnStopMoving);
            stateMachine.AddState(DogState.RunEager, () => { PlayState(); OnRunEager(); }, OnMoving, OnStopMoving);
            stateMachine.AddState(DogState.Smell, PlayState);
            stateMachine.AddState(DogState.Sleep, PlayState);
            stateMachine.AddState(DogState.Bark, () => { PlayState(); OnBark(); });
            stateMachine.AddState(DogState.Wait, PlayState);
            stateMachine.AddState(DogState.Relax, PlayState);
            stateMachine.AddState(DogState.RelaxMore, PlayState);
            stateMachine.AddState(DogState.Smile, PlayState);
            stateMachine.AddState(DogState.Sad, PlayState);
            stateMachine.AddState(DogState.Talk, PlayState);
            stateMachine.CurrentState = DogState.Idle;

            initialScale = transform.localScale;
        }

        private void Update()
        {
            if (animator == null)
            {
                SpriterDotNetBehaviour rig = GetComponentInChildren<SpriterDotNetBehaviour>();
                if (rig == null || rig.Animator == null)
                {
                    return;
                }
                animator = rig.Animator;
                animator.AnimationFinished += OnAnimationFinished;
                PlayState();
                if (onAnimationReady != null)
                {
                    onAnimationReady();
                }
            }

            stateMachine.Update();
            BehaviourUpdate();
        }

        #region Actions

        public void Idle() { SwitchState(DogState.Idle); }
        public void Stand() { SwitchState(DogState.Stand); }
        public void Sit() { SwitchState(DogState.Sit); }
        public void Smell() { SwitchState(DogState.Smell); }
        public void Sleep() { SwitchState(DogState.Sleep); }
        public void Bark() { SwitchState(DogState.Bark); }
        public void Wait() { SwitchState(DogState.Wait); }
        public void Relax() { SwitchState(DogState.Relax); }
        public void RelaxMore() { SwitchState(DogState.RelaxMore); }
        public void Smile() { SwitchState(DogState.Smile); }
        public void Sad() { SwitchState(DogState.Sad); }
        public void Talk() { SwitchState(DogState.Talk); }

        public void Walk(float speed)
        {
            movingSpeed = speed;
            SwitchState(DogState.Walk);
        }

        public void Run(float speed)
        {
            movingSpeed = speed;
            SwitchState(DogState.Run);
        }

        public void RunEagerly(float speed)
        {
            movingSpeed = speed;
            SwitchState(DogState.RunEager);
        }

        public void HeadLeft() { SetHead(HeadDirection.Left); }
        public void HeadRight() { SetHead(HeadDirection.Right); }
        public void HeadStraight() { SetHead(HeadDirection.Straight); }

        #endregion

        #region Hooks

        /// <summary>
        /// Runs every frame once the rig is ready, after the state's own update.
        /// </summary>
        protected virtual void BehaviourUpdate()
        {
        }

        /// <summary>
        /// Runs every frame in a moving state: the playback follows the moving speed.
        /// </summary>
        protected virtual void OnMoving()
        {
            animator.Speed = movingSpeed;
        }

        /// <summary>
        /// Runs when a moving state ends: the playback is back to normal speed.
        /// </summary>
        protected virtual void OnStopMoving()
        {
            if (animator != null)
            {
                animator.Speed = 1f;
            }
        }

        protected virtual void OnSit()
        {
        }

        protected virtual void OnWalk()
        {
        }

        protected virtual void OnRun()
        {
        }

        protected virtual void OnRunEager()
        {
        }

        protected virtual void OnBark()
        {
        }

        #endregion

        /// <summary>
        /// Asking for the current state again changes nothing, so its animation is not restarted.
        /// </summary>
        private void SwitchState(DogState state)
        {
            if (state != stateMachine.CurrentState)
            {
                stateMachine.CurrentState = state;
            }
        }

        /// <summary>
        /// Right mirrors the initial scale on x; Left and Straight keep it. A change to or from Straight
        /// replays the state, whose clip depends on it.
        /// </summary>
        private void SetHead(HeadDirection direction)
        {
            if (direction == headDirection)
            {
                return;
            }
            headDirection = direction;
            Vector3 scale = new Vector3(direction == HeadDirection.Right ? -1 : 1, 1, 1);
            scale.Scale(initialScale);
            transform.localScale = scale;
            PlayState();
        }

        /// <summary>
        /// Plays the clip of the current state and facing, once the rig is ready.
        /// </summary>
        private void PlayState()
        {
            if (animator == null)
            {
                return;
            }
            bool straight = headDirection == HeadDirection.Straight;
            switch (stateMachine.CurrentState)
            {
                case DogState.Stand:
                    animator.Play(straight ? "Stand_Front" : "Stand_HeadRight");
                    break;

                case DogState.Sit:
                    animator.Play(straight ? "Sit_Front" : "SitDown");
                    break;

                // Relaxing starts by sitting down; OnAnimationFinished then plays the pose.
                case DogState.Relax:
                    animator.Play("SitDown");
                    break;

                case DogState.RunEager:
                    animator.Play("Run2");
                    break;

                case DogState.Smell:
                    animator.Play("Sniff");
                    break;

                // The other clips are named like their states.
                default:
                    animator.Play(stateMachine.CurrentState.ToString());
                    break;
            }
        }

        /// <summary>
        /// Once the dog has sat down, the sitting or relaxing pose follows.
        /// </summary>
        private void OnAnimationFinished(string animationName)
        {
            if (animationName != "SitDown")
            {
                return;
            }
            if (stateMachine.CurrentState == DogState.Sit)
            {
                animator.Play(headDirection == HeadDirection.Straight ? "Sit_Front" : "Sit_Idle");
            }
            else if (stateMachine.CurrentState == DogState.Relax)
            {
                animator.Play("Sit_Relax");
            }
        }
    }
}
