using UnityEngine;

namespace Example
{
    /// <summary>The scene builders: placeholder objects with the names, tags, colliders, scripts and inspector values the scripts look up; no art.</summary>
    public static partial class Scenes
    {
        public const string First = "0_scene";

        public static void RegisterAll()
        {
            Host.RegisterScene(First, BuildFirstScene);
            Host.RegisterScene("VideoPlay", BuildVideoPlay);
            foreach (string name in new[] { "ProfileUI", "ProfileUILandscape" }) Host.RegisterScene(name, BuildProfile);
            Host.RegisterScene("mainmenu", BuildMainMenu);
            RegisterLevels();
            Host.RegisterScene("DummyScene", BuildDummyScene);
        }

        /// <summary>The main menu is not in the project: its placeholder holds only what the jobs need, each part in its own file.</summary>
        static void BuildMainMenu()
        {
            AddMainMenuProfilePanel();
            AddMainMenuStore();
            AddMainMenuControls();
        }

        /// <summary>An orthographic camera at x, 10 in front of its objects, that draws only the given layer.</summary>
        static Camera GuiCamera(string name, float x, float depth, int layer)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, 0f, -10f);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.depth = depth;
            cam.cullingMask = 1 << layer;
            return cam;
        }

        static partial void AddMainMenuProfilePanel();
        static partial void AddMainMenuStore();
        static partial void AddMainMenuControls();
    }
}
