using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        // "0_scene": the first scene (the name _BGSoundController gives it). PGS starts the game; it, the share window
        // and the managers are kept across scenes (PGS answers the review alert in a level, the others serve every scene).
        static void BuildFirstScene()
        {
            // A perspective camera 10 units back from the origin, facing along +z toward it.
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            Camera cam = camera.AddComponent<Camera>();

            GameObject game = Kept("PGS");
            PGS pgs = game.AddComponent<PGS>();
            pgs.Cam = cam;
            pgs.NextScene = "mainmenu";
            pgs.IsShowPromo = true;
            pgs.VideoName = "Promo.mp4";
            pgs.CursorChar = "_";
            // These index SFXSounds, set at the end of this method: 0 is Click and 1 is Touch.
            // Reordering that array changes which sound each plays.
            pgs.ClickSoundClipNo = 0;
            pgs.TouchSoundClipNo = 1;
            // One array goes to all three slots, so changing an icon in it changes it for every
            // mission.
            pgs.Mission1Icons = pgs.Mission2Icons = pgs.Mission3Icons = MissionIcons();

            // The share window waits below the share camera's view (SocialShare moves it to y 0 and back to -150).
            GameObject share = Kept("IxlaVelShare");
            // At x 1000 the share rig is far outside what the main camera at the origin sees.
            // ShareCam, its child at local z -10, looks at it.
            share.transform.position = new Vector3(1000f, 0f, 0f);
            GameObject shareCam = SceneChild("ShareCam", share, new Vector3(0f, 0f, -10f));
            shareCam.tag = "Sharecam";
            Camera guiCam = shareCam.AddComponent<Camera>();
            guiCam.orthographic = true;
            // Depth 1 draws this camera after the main one, which keeps the default depth, so the
            // window shows on top.
            guiCam.depth = 1f;
            GameObject window = SceneChild("ShareWindow", share, new Vector3(0f, -150f, 0f));
            SocialShare social = share.AddComponent<SocialShare>();
            social.ShareWindow = window;
            // The buttons are 2 apart, at x -3, -1, 1 and 3. With boxes 1.8 wide, that leaves 0.2
            // between neighbours.
            social.FBBut = ShareButton("FBBut", "facebook", window, -3f);
            social.TweetBut = ShareButton("TweetBut", "twitter", window, -1f);
            ShareButton("MailBut", "mail", window, 1f);
            ShareButton("BackBut", "back", window, 3f);
            // The tints are children placed at each button's centre, so they move with it.
            social.FBTint = SceneChild("FBTint", social.FBBut.gameObject, Vector3.zero);
            social.TweetTint = SceneChild("TweetTint", social.TweetBut.gameObject, Vector3.zero);

            Kept("AdsManager").AddComponent<AdsManager>();
            Kept("FuseBoxAnalytics").AddComponent<FuseBoxAnalytics>();
            Kept("GoogleInApps").AddComponent<GoogleInApps>();
            GameObject music = Kept("BGSoundController");
            music.AddComponent<AudioSource>();
            BGSoundController bg = music.AddComponent<BGSoundController>();
            bg.BGDefault = new AudioClip { name = "MenuMusic" };
            bg.BGMusics = new[] { new AudioClip { name = "LevelMusic1" }, new AudioClip { name = "LevelMusic2" } };
            GameObject sfx = Kept("SFXController");
            sfx.AddComponent<AudioSource>();
            sfx.AddComponent<SFXController>().SFXSounds = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Touch" } };
        }

        // The scene that plays the promo video, then goes on to the profile scene.
        static void BuildVideoPlay()
        {
            new GameObject("VideoPlay").AddComponent<VideoPlay>();
        }

        static GameObject Kept(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<DontDestroyOnLoad>();
            return go;
        }

        /// <summary>
        /// The position is set after parenting, so it is relative to the parent: ShareWindow at
        /// local (0, -150, 0) ends up at (1000, -150, 0) in the world.
        /// </summary>
        static GameObject SceneChild(string name, GameObject parent, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = localPosition;
            return go;
        }

        static BoxCollider ShareButton(string name, string tag, GameObject window, float x)
        {
            GameObject button = SceneChild(name, window, new Vector3(x, 0f, 0f));
            button.tag = tag;
            BoxCollider box = button.AddComponent<BoxCollider>();
            box.size = new Vector3(1.8f, 1f, 1f);
            return box;
        }
    }
}
