// Stand-in for Unity's UnityEngine.AI navigation components (nothing is navigated).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 velocity;
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
