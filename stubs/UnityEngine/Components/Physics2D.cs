// Stand-in for Unity's 2D physics components: Rigidbody2D, Collider2D, CircleCollider2D, PointEffector2D (nothing is simulated).
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool simulated = true;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
        public float forceVariation;
    }
}
