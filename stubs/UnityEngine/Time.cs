// Stand-in for UnityEngine.Time: a fixed 1/60 s frame; scaled and unscaled clocks.
namespace UnityEngine
{
    public static class Time
    {
        const double Frame = 1.0 / 60.0;
        static double scaled, unscaled;

        public static float deltaTime { get; private set; } = (float)Frame;
        public static float unscaledDeltaTime { get; private set; } = (float)Frame;
        public static float time { get { return (float)scaled; } }
        public static float unscaledTime { get { return (float)unscaled; } }
        /// <summary>
        /// Unity reads a real clock for this value. Here it gives the same summed 1/60 s steps as
        /// unscaledTime, however much time really passed.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static double timeD { get { return scaled; } }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = (float)Frame;
            deltaTime = (float)(Frame * timeScale);
            scaled += Frame * timeScale;
            unscaled += Frame;
        }

        internal static void Reset()
        {
            scaled = unscaled = 0.0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = (float)Frame;
        }
    }
}
