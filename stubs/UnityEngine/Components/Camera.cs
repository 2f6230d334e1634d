// Stand-in for Unity's Camera: an orthographic camera looking along +Z, its rotation ignored (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera, on an active object, tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.s_Objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Screen pixels per world unit: the screen height shows twice orthographicSize.</summary>
        private float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        /// <summary>The camera's position is at the screen centre; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float k = PixelsPerUnit;
            return new Vector3(offset.x * k + Screen.width / 2f, offset.y * k + Screen.height / 2f, offset.z);
        }

        /// <summary>A ray from the camera's plane through the screen point, along +Z.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 origin = transform.position;
            float k = PixelsPerUnit;
            origin.x += (pos.x - Screen.width / 2f) / k;
            origin.y += (pos.y - Screen.height / 2f) / k;
            return new Ray(origin, Vector3.forward);
        }
    }
}
