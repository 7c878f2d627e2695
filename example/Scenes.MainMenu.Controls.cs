using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        const int ControlsLayer = 9;

        /// <summary>
        /// The menu controls that a scene holds, away from the other parts (x 100 and on, layer 9): the volume wheel seen
        /// by the "GUICamera" camera, the backgrounds by screen ratio, the help window and the truck carousel's items.
        /// </summary>
        static partial void AddMainMenuControls()
        {
            Camera cam = GuiCamera("ControlsCam", 100f, 3f, ControlsLayer);
            cam.gameObject.tag = "GUICamera";

            // The wheel finds its children by path in Awake, so they come before the script.
            GameObject wheel = ControlsObject("MusicWheel", null, new Vector3(101f, 3f, 0f));
            GameObject ring = ControlsObject("SliderRing", wheel, Vector3.zero);
            ring.transform.localScale = new Vector3(2f, 2f, 1f);
            ring.AddComponent<MeshRenderer>();
            TextZero spin = ring.AddComponent<TextZero>();
            spin.RotationSpeed = 10;
            spin.IsRotateContinue = true;
            ControlsObject("RingOffset", wheel, Vector3.zero).AddComponent<MeshRenderer>();
            ControlsObject("Text", wheel, new Vector3(0f, -1.5f, 0f)).AddComponent<TextMesh>();
            MusicWheelRotation volume = wheel.AddComponent<MusicWheelRotation>();
            volume.DisplayText = "MUSIC";
            volume.IsDisplayValue = true;
            volume.Value = 30f;

            GameObject backs = ControlsObject("Backgrounds", null, new Vector3(100f, 0f, 5f));
            BackImageRatio ratio = backs.AddComponent<BackImageRatio>();
            ratio.Background = new[]
            {
                new ScreeRatioSetting { DisplayObject = ControlsObject("BG_16x9", backs, Vector3.zero), ScreenRatio = new Vector2(16f, 9f) },
                new ScreeRatioSetting { DisplayObject = ControlsObject("BG_4x3", backs, Vector3.zero), ScreenRatio = new Vector2(4f, 3f) }
            };
            ratio.DefaultBG = ControlsObject("BG_Default", backs, Vector3.zero);

            // The help window is drawn by the GUI; its camera shows nothing.
            GameObject help = new GameObject("HelpCam");
            Camera helpCam = help.AddComponent<Camera>();
            helpCam.cullingMask = 0;
            helpCam.depth = 4f;
            HelpScrolling scroll = help.AddComponent<HelpScrolling>();
            scroll.marginSpringiness = 20f;
            scroll.touchSpeed = -1f;
            scroll.coastSpeed = 1f;
            scroll.scrollMargin = 100f;
            scroll.windowPad = 10f;
            scroll.imageTextureBg = new Texture2D(600, 900);
            scroll.imageTexture0 = new Texture2D(512, 512);
            scroll.imageTexture1 = new Texture2D(512, 512);
            scroll.imageTexture2 = new Texture2D(512, 512);
            scroll.imageTexture3 = new Texture2D(512, 512);
            scroll.imageTexture4 = new Texture2D(512, 512);

            // The carousel's items; the menu code builds the SelectionGroup over them.
            GameObject trucks = ControlsObject("TruckGroup", null, new Vector3(110f, 0f, 0f));
            for (int i = 1; i <= 3; i++)
            {
                GameObject truck = ControlsObject("Truck" + i, trucks, Vector3.zero);
                truck.transform.localScale = new Vector3(4.7f, 3f, 1f);
                truck.AddComponent<SelZoom>().intGroup = 0;
            }
        }

        static GameObject ControlsObject(string name, GameObject parent, Vector3 position)
        {
            GameObject go = parent == null ? new GameObject(name) : SceneChild(name, parent, position);
            go.layer = ControlsLayer;
            if (parent == null)
            {
                go.transform.position = position;
            }
            return go;
        }
    }
}
