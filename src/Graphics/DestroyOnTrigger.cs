/*
 * Destroys any object that enters this 2D trigger if its layer is in destroyMask, after
 * destroyDelay seconds, and optionally plays a sound.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{    
    public class DestroyOnTrigger : MonoBehaviour
    {
        public LayerMask destroyMask;
        public AudioSource collideSound;
        private int colliderMask;
        public float destroyDelay = 0.1f;

        void Awake()
        {
            colliderMask = destroyMask.value;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // The test holds when the other object's layer bit is already in the mask: for
            // example, layer 8 needs bit 256 set.
            if (colliderMask == (colliderMask | (1 << other.gameObject.layer)))
            {
                if (collideSound)
                {
                    collideSound.Play();
                }
                Destroy(other.gameObject, destroyDelay);
            }
        }
    }
}
