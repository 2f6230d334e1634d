using UnityEngine;

namespace IxroMex.UI
{
    public class ScreenCanvas : MonoBehaviour
    {
        void Awake()
        {
            var c = GetComponent<Canvas>();
            // Renders through the main camera, so a camera tagged MainCamera must exist at Awake.
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = Camera.main;
        }
    }
}
