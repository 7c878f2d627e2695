// Stand-in for the game engine's API (UnityEngine), headless: a fixed desktop device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Headless Host"; }
        }
    }
}
