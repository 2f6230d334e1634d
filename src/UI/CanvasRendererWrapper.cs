/*
 * Sizes and places this UI element from a given canvas size and fades every CanvasRenderer beneath
 * it together. The renderer list is gathered in Start, or by SetAlpha itself if that is called
 * first.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class CanvasRendererWrapper : MonoBehaviour
    {
        CanvasRenderer[] canvasRenderers;
        public Vector2 centerOffset;
        public Vector2 sizeScale;

        void Start()
        {
            canvasRenderers = GetComponentsInChildren<CanvasRenderer>();
        }

        public void SetSizeDelta(Vector2 canvasSize)
        {
            transform.localScale = Vector3.one;
            // Centres the element on the canvas, shifted by centerOffset; e.g. canvas (800,600)
            // with offset (0,50) gives position (400,350).
            transform.position = (Vector3)(canvasSize/2 + centerOffset);
            (transform as RectTransform).sizeDelta = new Vector2(canvasSize.x * sizeScale.x,
                canvasSize.y * sizeScale.y);
        }

        public void SetAlpha(float alpha)
        {
            if (canvasRenderers == null)
            {
                canvasRenderers = GetComponentsInChildren<CanvasRenderer>();
            }
            foreach (CanvasRenderer cr in canvasRenderers)
            {
                cr.SetAlpha(alpha);
            }
        }
    }
}
