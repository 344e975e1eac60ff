// Stands in for UnityEngine.Time: simulated time that advances by the host's fixed frame delta.
namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static float maximumDeltaTime => 1f / 3f;

        internal static void Advance()
        {
            unscaledDeltaTime = EngineHost.FrameDelta;
            realtimeSinceStartup += unscaledDeltaTime;
            // Unlike Unity, deltaTime is not capped at maximumDeltaTime.
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1f;
        }
    }
}
