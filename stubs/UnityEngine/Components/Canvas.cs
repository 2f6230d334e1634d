// Stand-in for Unity's Canvas, RenderMode and CanvasRenderer (nothing is drawn).
using System;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
    }

    public class CanvasRenderer : Component
    {
        [NonSerialized] private float m_Alpha = 1f;

        public void SetAlpha(float alpha) { m_Alpha = alpha; }
        public float GetAlpha() { return m_Alpha; }
    }
}
