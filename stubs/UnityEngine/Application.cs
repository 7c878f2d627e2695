// Stand-in for the game engine's API (UnityEngine), headless: scene loading through the host's builders, paths, links, screenshots.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public sealed class Application
    {
        static bool loading;

        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; } = -1;

        public static string persistentDataPath
        {
            get { return Host.DataPath; }
        }

        public static NetworkReachability internetReachability
        {
            // Never reports ReachableViaCarrierDataNetwork, which Unity returns on mobile data.
            get { return Host.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Host.SceneNames.Count)
            {
                Console.WriteLine("Level index " + index + " couldn't be loaded because it is not in the build settings.");
                return;
            }
            LoadLevel(Host.SceneNames[index]);
        }

        // Inside a frame the load happens at the frame's end, as the engine does.
        public static void LoadLevel(string name)
        {
            if (!Host.SceneNames.Contains(name))
            {
                Console.WriteLine("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (World.InFrame || loading)
                World.PendingLevel = name;
            else
                LoadNow(name);
        }

        internal static void LoadNow(string name)
        {
            foreach (GameObject go in World.Objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    World.DestroyNow(go);
            World.PendingDestroy.RemoveAll(o => o.destroyed);
            loadedLevelName = name;
            loadedLevel = Host.SceneNames.IndexOf(name);
            int first = World.Objects.Count;
            loading = true;
            World.BeginDefer();
            try
            {
                Host.BuildScene(name);
            }
            finally
            {
                World.EndDefer(first);
                loading = false;
            }
        }

        internal static void Reset()
        {
            loading = false;
            loadedLevelName = "";
            loadedLevel = -1;
        }

        public static void OpenURL(string url)
        {
            // Only records the URL; Unity opens it in the browser or handler.
            Host.OpenedURLs.Add(url);
        }

        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // Writes the same fixed bytes every time, not a capture of the rendered screen as in
            // Unity.
            File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            Host.Screenshots.Add(path);
        }

        public static void Quit()
        {
            // Only raises a flag for the host; Unity closes the player.
            Host.QuitRequested = true;
        }
    }
}
