/*
 * Plays an optional point effector and an optional particle system. Unless fixedPosition is set,
 * Collect first moves both of them to the given position.
 */
using UnityEngine;
using Gamelogic.Extensions;
using IxroMex.Core;

namespace IxroMex.Graphics
{    
    public class CollectingEffectBehaviour : MonoBehaviour
    {
        public PointEffectorBase effector;
        public ParticleSystem particles;
        public bool fixedPosition;

        public void Collect(Vector3 position)
        {
            if (effector != null)
            {
                if (!fixedPosition) 
                {
                    effector.SetEffectorSource(position);
                }
                effector.Play();
            }
            if (particles != null)
            {
                if (!fixedPosition)
                {
                    // Only x and y are taken from the position, so the particles keep their own z
                    // depth.
                    particles.transform.SetXY(position);
                }
                particles.Play();
            }
        }
    }
}
