// Stand-in for TouchScript's TouchHit: what a touch layer hit.
using UnityEngine;

namespace TouchScript.Hit
{
    public struct TouchHit
    {
        public Transform Transform { get; private set; }
    }
}
