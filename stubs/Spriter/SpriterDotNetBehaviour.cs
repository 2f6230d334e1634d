// Stand-in for SpriterDotNetUnity's SpriterDotNetBehaviour: makes its Animator from the animations it holds when it wakes.
using SpriterDotNet;
using UnityEngine;

namespace SpriterDotNetUnity
{
    public class SpriterDotNetBehaviour : MonoBehaviour
    {
        /// <summary>Stand-in field: the animations of this rig (what the Spriter file would hold).</summary>
        public SpriterAnimation[] animations = new SpriterAnimation[0];

        public string SortingLayer;
        public int SortingOrder;

        public UnityAnimator Animator;

        void Awake()
        {
            Animator = new UnityAnimator(animations);
        }
    }
}
