// Stand-in for the game engine's API (UnityEngine), headless: the device screen, sized by the host.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width
        {
            get { return Host.ScreenWidth; }
        }

        public static int height
        {
            get { return Host.ScreenHeight; }
        }

        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }
}
