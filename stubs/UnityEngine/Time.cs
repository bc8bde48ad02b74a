// Stand-in for Unity's UnityEngine.Time and Input (engine): simulated clocks and the host's input state.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double realNow;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float time
        {
            get { return (float)now; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)realNow; }
        }
    }

    public static class Input
    {
        public static bool GetMouseButton(int button)
        {
            // Only button 0 can read true here; Unity reports the other buttons too.
            return button == 0 && EngineHost.mouseButton0;
        }

        public static bool GetKeyDown(string name)
        {
            return EngineHost.keysDown.Contains(name);
        }
    }
}
