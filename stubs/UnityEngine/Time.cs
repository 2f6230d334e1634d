// Stand-in for Unity's Time: values follow the frame loop of Host.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        /// <summary>Scaled time at the start of this frame.</summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }
    }
}
