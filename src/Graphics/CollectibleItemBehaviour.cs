/*
 * Collectible item spawned by the collecting effects. It moves to the effector's z depth and
 * destroys itself after autoDestroyTimeout. Its Rigidbody2D simulation is switched on only after
 * effectStartDelay.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{
    public class CollectibleItemBehaviour : MonoBehaviour
    {
        public float effectorZOrder;
        public float effectStartDelay = 0.5f;
        public float autoDestroyTimeout = 4f;

        void Start()
        {
            transform.SetZ(effectorZOrder);
            Destroy(gameObject, autoDestroyTimeout);
            this.Invoke(() =>
                {
                    GetComponent<Rigidbody2D>().simulated = true;
                }, 
                effectStartDelay);
        }
    }
}
