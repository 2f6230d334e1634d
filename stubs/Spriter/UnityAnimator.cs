// Stand-in for SpriterDotNetUnity's UnityAnimator: nothing is animated; it holds its animations and what is set, and reports it back.
using System;
using System.Collections.Generic;
using SpriterDotNet;

namespace SpriterDotNetUnity
{
    public class UnityAnimator
    {
        private readonly List<SpriterAnimation> animations;

        /// <summary>The first animation is the current one at start.</summary>
        public UnityAnimator(IEnumerable<SpriterAnimation> animations)
        {
            this.animations = new List<SpriterAnimation>(animations);
            if (this.animations.Count > 0)
            {
                CurrentAnimation = this.animations[0];
            }
            Speed = 1;
        }

        public Action<string> AnimationFinished = delegate { };

        public SpriterAnimation CurrentAnimation { get; private set; }

        public float Speed { get; set; }

        public float Time { get; set; }

        public float Length
        {
            get { return CurrentAnimation != null ? CurrentAnimation.Length : 0; }
        }

        public IEnumerable<string> GetAnimations()
        {
            List<string> names = new List<string>();
            foreach (SpriterAnimation animation in animations)
            {
                names.Add(animation.Name);
            }
            return names;
        }

        public bool HasAnimation(string name)
        {
            return animations.Exists(a => a.Name == name);
        }

        /// <summary>A name the animator does not hold still becomes the current animation, with length 0.</summary>
        public void Play(string name)
        {
            SpriterAnimation animation = animations.Find(a => a.Name == name);
            Play(animation != null ? animation : new SpriterAnimation { Name = name });
        }

        public void Play(SpriterAnimation animation)
        {
            CurrentAnimation = animation;
            Time = 0;
        }
    }
}
