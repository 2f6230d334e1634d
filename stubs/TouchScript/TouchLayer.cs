// Stand-in for TouchScript's TouchLayer: a layer that tells what lies under a screen position.
using TouchScript.Hit;
using UnityEngine;

namespace TouchScript.Layers
{
    public abstract class TouchLayer : MonoBehaviour
    {
        public enum LayerHitResult
        {
            Hit,
        }

        public abstract LayerHitResult Hit(Vector2 position, out TouchHit hit);
    }
}
