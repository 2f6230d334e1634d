/*
 * In Awake, switches the Canvas on this object to screen-space-camera mode, rendered by the main
 * camera.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class ScreenCanvas : MonoBehaviour
    {
        void Awake()
        {
            var canvas = GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
        }
    }
}
