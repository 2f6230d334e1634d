// Stand-in for Unity's Canvas, RenderMode and CanvasRenderer (nothing is drawn).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
    }

    public class CanvasRenderer : Component
    {
        public void SetAlpha(float alpha) { }
    }
}
