// Stand-in for Unity's engine (UnityEngine.Time): plain; EngineHost.Frame advances it.
namespace UnityEngine
{
    public static class Time
    {
        // Scaled and unscaled time in double, so waits that add up frame times end on the expected frame.
        internal static double now;
        internal static double unscaledNow;
        private static float delta;
        private static float scale = 1f;
        private static int frames;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime
        {
            get { return delta; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledNow; }
        }

        public static int frameCount
        {
            get { return frames; }
        }

        internal static void Advance(float unscaledDelta)
        {
            delta = unscaledDelta * scale;
            now += delta;
            unscaledNow += unscaledDelta;
            frames++;
        }

        internal static void ResetAll()
        {
            now = 0;
            unscaledNow = 0;
            delta = 0f;
            scale = 1f;
            frames = 0;
        }
    }
}
