/*
 * Places a Spriter animation object under this one and plays named animations on it. Start either
 * clones spriterHolder as a child or repositions the given object. Update keeps looking for the
 * SpriterDotNetBehaviour in children until its animator is found, then applies sorting and hooks
 * the finished event to the virtual OnAnimationFinished. Until that animator exists, the play
 * methods only log.
 */
using UnityEngine;
using System.Collections.Generic;
using SpriterDotNetUnity;
using Spine.Unity;

namespace IxroMex.UI
{
    public class SpriterAnimationHolder : MonoBehaviour
    {
        public GameObject spriterHolder;
        public bool createOnStart;
        public Vector3 offset;
        public Vector3 scale = Vector3.one;

        public string sortingLayer;
        public int sortingOrder;

        protected UnityAnimator animator;

        void Start ()
        {
            GameObject instance = createOnStart ? Instantiate(spriterHolder, transform) : spriterHolder;
            instance.transform.localPosition = offset;
            instance.transform.localScale = scale;
        }

        void Update ()
        {
            // Setup retries each frame, so it works even when the Spriter component appears after
            // Start.
            if (animator == null)
            {
                SetupAnimation();
            }

            CustomUpdate();
        }

        virtual protected void CustomUpdate ()
        {
        }
        
        virtual protected void OnAnimationFinished (string name)
        {
        }

        private void SetupAnimation ()
        {
            SpriterDotNetBehaviour spriterAnimator = GetComponentInChildren<SpriterDotNetBehaviour>();
            if (spriterAnimator == null)
            {
                return;
            }

            if (sortingLayer != null && sortingLayer.Length > 0)
            {
                spriterAnimator.SortingLayer = sortingLayer;
            }

            // An empty sortingLayer, or a sortingOrder of 0 or less, leaves the Spriter
            // component's own value.
            if (sortingOrder > 0)
            {
                spriterAnimator.SortingOrder = sortingOrder;
            }

            animator = spriterAnimator.Animator;
            if (animator != null)
            {
                animator.AnimationFinished += OnAnimationFinished;
            }
        }

        public void PlayDefautlAnimation(bool reversed = false)
        {
            if (animator == null)
            {
                Debug.Log("No animator for " + this);
                return;
            }

            // The first animation the animator lists counts as the default.
            List<string> animationNames = new List<string>(animator.GetAnimations());
            PlayAnimation(animationNames[0], reversed);
        }

        public void PlayAnimation(string name)
        {
            // A one-argument call resolves to this overload, which plays forward.
            PlayAnimation(name, false);
        }

        public void PlayAnimation(string name, bool reversed = false)
        {
            if (animator == null)
            {
                Debug.Log("No animator for " + this);
                return ;
            }

            // Replaying the current animation forward is skipped, while a reversed request always
            // restarts it; names the animator lacks are ignored.
            if (animator.HasAnimation(name) && ((name != animator.CurrentAnimation.Name) || reversed))
            {
                animator.Speed = reversed ? -1 : 1;
                animator.Play(name);
                // Time is set after Play so it applies to the new animation: reversed playback
                // runs at speed -1 from the end, forward playback from 0.
                animator.Time = reversed ? animator.Length : 0;
            }
        }

        public void ReverseCurrentAnimation ()
        {
            if (animator == null)
            {
                Debug.Log("No animator for " + this);
                return ;
            }

            if (animator.CurrentAnimation != null)
            {
                // Replays the current animation backwards from its last frame.
                animator.Speed = -1;
                animator.Play(animator.CurrentAnimation);
                animator.Time = animator.CurrentAnimation.Length;
            }
        }
    }
}
