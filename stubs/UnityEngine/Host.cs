// Stand-in for the game engine's API (UnityEngine), headless: the host's driving surface (not part of the engine's API).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        internal static readonly List<string> SceneNames = new List<string>();

        public static int ScreenWidth = 1280;
        public static int ScreenHeight = 720;
        public static bool InternetReachable = true;
        public static readonly List<string> OpenedURLs = new List<string>();
        public static readonly List<string> Screenshots = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        public static string DataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void Reset()
        {
            World.Clear();
            Resources.Reset();
            Physics.Reset();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.HostReload();
            OpenedURLs.Clear();
            Screenshots.Clear();
            Errors.Clear();
            QuitRequested = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!SceneNames.Contains(name))
                SceneNames.Add(name);
            scenes[name] = build;
        }

        public static void RegisterPrefab(string resourcePath, Action<GameObject> build)
        {
            prefabs[resourcePath] = build;
        }

        internal static void BuildScene(string name)
        {
            scenes[name]();
        }

        internal static GameObject BuildPrefab(string path)
        {
            if (!prefabs.TryGetValue(path, out Action<GameObject> build))
                return null;
            bool building = World.BuildingAsset;
            World.BuildingAsset = true;
            try
            {
                GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(prefab);
                return prefab;
            }
            finally
            {
                World.BuildingAsset = building;
            }
        }

        public static void Step(int frames = 1, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames; i++)
                World.Frame(deltaTime);
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            Step((int)Math.Ceiling(seconds / deltaTime - 1e-4), deltaTime);
        }

        // The screen point of the target's centre, seen by the frontmost enabled camera that shows it.
        public static Vector2 ScreenPointOf(GameObject target)
        {
            Collider collider = target.GetComponent<Collider>();
            Renderer renderer = target.GetComponent<Renderer>();
            Vector3 centre = collider != null ? collider.bounds.center : renderer != null ? renderer.bounds.center : target.transform.position;
            Camera best = null;
            foreach (GameObject go in World.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled && (cam.cullingMask & (1 << target.layer)) != 0 && (best == null || cam.depth > best.depth))
                        {
                            Vector3 p = cam.WorldToScreenPoint(centre);
                            if (p.z > 0f && cam.pixelRect.Contains(new Vector2(p.x, p.y)))
                                best = cam;
                        }
            Vector3 s = (best ?? Camera.main).WorldToScreenPoint(centre);
            return new Vector2(s.x, s.y);
        }

        public static void Tap(GameObject target)
        {
            TouchAt(ScreenPointOf(target));
        }

        public static void TouchAt(Vector2 screenPoint)
        {
            Input.QueuePointer(screenPoint, TouchPhase.Began);
            Input.QueuePointer(screenPoint, TouchPhase.Ended);
        }

        public static void Swipe(Vector2 from, Vector2 to)
        {
            Input.QueuePointer(from, TouchPhase.Began);
            for (int i = 1; i <= 4; i++)
                Input.QueuePointer(Vector2.Lerp(from, to, i / 4f), TouchPhase.Moved);
            Input.QueuePointer(to, TouchPhase.Ended);
        }

        public static void SetAcceleration(Vector3 acceleration)
        {
            Input.acceleration = acceleration;
        }

        public static void SetAxis(string name, float value)
        {
            Input.SetAxis(name, value);
        }

        public static void TypeText(string text)
        {
            TouchScreenKeyboard.HostType(text);
        }

        public static void FinishKeyboard()
        {
            TouchScreenKeyboard.HostDone();
        }
    }
}
