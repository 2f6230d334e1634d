/*
 * Base class for effector components. Every operation is a virtual no-op, so subclasses override
 * only what they support.
 */
using UnityEngine;

namespace IxroMex.Graphics 
{
    public abstract class PointEffectorBase : MonoBehaviour
    {
        public virtual void Play() {}
        public virtual void Stop() {}
        
        public virtual void SetEffectorSource(Vector2 center, float radius = 0) {} 
        public virtual void SetEffectorForce(float magnitude, float variation = 0) {} 
    }
}
