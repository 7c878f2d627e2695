// Stand-in for the game engine's API (UnityEngine), headless: the game clock, advanced by the host's frames.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            deltaTime = smoothDeltaTime = time = realtimeSinceStartup = fixedTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            // Sums host frame steps, not a real clock as in Unity; deltaTime below also lacks
            // Unity's maximumDeltaTime cap.
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }
    }
}
