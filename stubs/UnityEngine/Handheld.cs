// Stand-in for the game engine's API (UnityEngine), headless: movies are not shown, only recorded.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Full,
        Minimal,
        CancelOnInput,
        Hidden
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Handheld
    {
        // Host-facing: the path of the last movie asked for (null if none).
        public static string LastMovie;

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            LastMovie = path;
            return true;
        }
    }
}
