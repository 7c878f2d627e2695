using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        public static readonly string[] Levels = { "mountain", "dry", "jungle", "city", "night" };
        /// <summary>
        /// The play screen's layer. World and crash cameras leave it out with ~(1 &lt;&lt;
        /// GamePlayLayer), and play-screen objects are put on it.
        /// </summary>
        const int GamePlayLayer = 8;

        /// <summary>The level scenes (one builder, the loaded name decides day or night) and the prefabs the run loads.</summary>
        static void RegisterLevels()
        {
            // Every level name is registered to the same builder.
            foreach (string name in Levels) Host.RegisterScene(name, BuildLevel);
            for (int i = 0; i < 6; i++)
            {
                // Zero-padded to two digits, giving Player_Truck_00 to Player_Truck_05.
                string truck = "Player_Truck_" + i.ToString().PadLeft(2, '0');
                // truck is declared inside the loop body, so each lambda keeps its own name.
                Host.RegisterPrefab("Prefabs/Player_Trucks/" + truck, go => BuildTruck(go, truck));
            }
            Host.RegisterPrefab("Prefabs/Setup/MediumDiffCollider", go =>
            {
                go.tag = "tagMediumDiff";
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(40f, 20f, 10f);
            });
            Host.RegisterPrefab("Prefabs/Setup/Sphere", go => go.AddComponent<SphereAdd>());
            Host.RegisterPrefab("Prefabs/LifePower/CollectEffect", go =>
            {
                go.AddComponent<MeshRenderer>();
                go.AddComponent<CollectEffect>();
            });
            Host.RegisterPrefab("Prefabs/MissionPopUp", go =>
            {
                go.transform.position = new Vector3(1000f, 2f, 0f);
                // Set before the children are made: LevelObject copies the parent's layer, so Icon
                // and Text get layer 8 too.
                go.layer = GamePlayLayer;
                MissionPopUp popUp = go.AddComponent<MissionPopUp>();
                popUp.Icon = LevelObject("Icon", go, new Vector3(-1.5f, 0f, 0f)).AddComponent<MeshRenderer>();
                popUp.MissionText = LevelObject("Text", go, Vector3.zero).AddComponent<TextMesh>();
            });
            AddLevelPrefabs();
        }

        /// <summary>
        /// A level: the start cut-scene, the cameras, the world's script object (the truck is put in by Add_Player_Truck),
        /// the sounds, and the play screen seen by "GUICam" (x 1000, layer 8): power buttons, help panels, messages,
        /// pause menu, busted and score screens.
        /// </summary>
        static void BuildLevel()
        {
            // This runs first, so a level started on its own has the kept objects before anything
            // else in it is made.
            AddManagersIfMissing();

            GameObject mainCam = new GameObject("Main Camera");
            mainCam.tag = "MainCamera";
            mainCam.transform.position = new Vector3(2.3f, 6f, 0f);
            mainCam.transform.rotation = Quaternion.Euler(16f, 180f, 0f);
            Camera cam = mainCam.AddComponent<Camera>();
            cam.cullingMask = ~(1 << GamePlayLayer);
            FadeInFadeOut fade = mainCam.AddComponent<FadeInFadeOut>();
            fade.fadeOutTexture = new Texture2D(4, 4);
            // Built switched off, so no fade runs as the level starts.
            fade.enabled = false;
            LevelObject("00_MainCame_Police_Light", mainCam, Vector3.zero);
            GameObject lookTo = new GameObject("LookTo");
            lookTo.AddComponent<LookTo>();
            GameObject follower = new GameObject("Follower");
            follower.AddComponent<SmoothFollow>().Looker = lookTo;

            GameObject startAnim = new GameObject("Police_Start_Anim");
            startAnim.AddComponent<Animation>().AddClip(Clip("Take 001", 3f), "Take 001");
            GameObject end = new GameObject("EndAnimation");
            GameObject endAnim = LevelObject("Police_End_Anim", end, Vector3.zero);
            endAnim.AddComponent<Animation>().clip = Clip("Take 001", 3f);
            LevelObject("police car_2", endAnim, new Vector3(4.3f, 0f, 0f));
            LevelObject("police car_3", endAnim, new Vector3(-4.3f, 0f, 0f));
            // The end cut-scene and its two police cars start inactive.
            endAnim.SetActiveRecursively(false);
            GameObject bumps = new GameObject("ObstaclesAnimation");
            foreach (string name in new[] { "0_Barrel_Anim", "1_CartoonBox_Anim", "0_TyreBunch_Anim", "1_RoadBlock_Anim" })
            {
                LevelObject(name, bumps, Vector3.zero).AddComponent<Animation>().clip = Clip("Take 001", 1f);
            }
            foreach (string name in new[] { "ExplosionCameraCar", "ExplosionCameraTruck" })
            {
                GameObject rig = new GameObject(name);
                for (int i = 0; i < 3; i++)
                {
                    GameObject c = LevelObject("Camera" + i, rig, new Vector3(i * 3f - 3f, 3f, 10f));
                    c.AddComponent<Camera>().cullingMask = ~(1 << GamePlayLayer);
                    c.AddComponent<GrayscaleEffect>();
                    // Each crash camera starts inactive, with its grayscale effect on the camera
                    // itself.
                    c.active = false;
                }
            }
            // Empty objects under the cop-block rig names, so objects with these names exist
            // before the first block is spawned.
            new GameObject("ExplosionCameraPolishTruck");
            new GameObject("ExplosionCameraPolishTruck1");
            // AddLevelWorld finds this by the path "GamePlayPrefeb/ChopperParent", so both names
            // and this parenting must stay as they are.
            LevelObject("ChopperParent", new GameObject("GamePlayPrefeb"), new Vector3(0f, 10f, 0f));

            GameObject scripts = new GameObject("00_ScriptObject_SS");
            GameObject sound = LevelObject("SoundController", scripts, Vector3.zero);
            GameObject sounds = LevelObject("sounds", sound, Vector3.zero);
            foreach (string name in new[] { "Barrel_Collision", "Box_Collision", "Busted_Speech", "Car_Horn", "Car_Crash_Burn", "Mine_Activation", "Mine_Blast_Burn", "Nitros_Activation", "Police_Siren_Loop", "Power_Collect", "Robber_Arrest", "Shield_Activation", "Skid", "Spikes", "Truck_Jump", "Truck_Loop" })
            {
                LevelObject(name, sounds, Vector3.zero).AddComponent<AudioSource>().clip = new AudioClip { name = name };
            }
            GameObject road = LevelObject("Road", scripts, Vector3.zero);
            // Inactive from the start. AddLevelWorld reaches it with Transform.Find, which finds
            // inactive children; GameObject.Find would not.
            road.active = false;
            ResourcesLoad world = scripts.AddComponent<ResourcesLoad>();
            world.Road = road;
            // Four radios, each on its own object under SoundController. AddLevelWorld gives each
            // one the radio clip.
            world.PoliceRadio = new AudioSource[4];
            for (int i = 0; i < 4; i++)
            {
                world.PoliceRadio[i] = LevelObject("PoliceRadio" + i, sound, Vector3.zero).AddComponent<AudioSource>();
            }
            scripts.AddComponent<AddTrainCorssing>();
            scripts.AddComponent<_MagnetEffect>();

            // This must come before AddLevelWorld, which finds "HelpUI" by name. GameObject.Find
            // returns null when it is missing, and the AddComponent after it would throw.
            BuildPlayScreen();
            AddLevelWorld(scripts);
            AddLevelCrash();
            // Last, so its Awake (which puts the truck in) comes after the other scripts'.
            new GameObject("Add_Player_Truck").AddComponent<Add_Player_Truck>();
        }

        static void BuildPlayScreen()
        {
            GuiCamera("GUICam", 1000f, 2f, GamePlayLayer);

            GameObject ui = UIObject("GamePlay_UI", null, 0f, 0f);
            string[] powers = { "01_Health", "02_Shield", "03_Nitro" };
            float[] powerY = { 0.55f, -0.9f, -2.35f };
            for (int i = 0; i < powers.Length; i++)
            {
                GameObject button = UIObject(powers[i], ui, -2f, powerY[i]);
                button.AddComponent<MeshRenderer>();
                UIObject("CostText", button, 0f, -0.4f).AddComponent<TextMesh>();
            }
            GameObject bar = UIObject("LifeBar", ui, 0f, 3.6f);
            bar.AddComponent<MeshRenderer>();
            GameObject barShadow = UIObject("LifeBarShadow", ui, 0f, 3.6f);
            barShadow.AddComponent<MeshRenderer>();
            bar.AddComponent<LifeBarOffset>().LifeBarShadow = barShadow;
            UIObject("04_2x", ui, 2f, 0.56f).AddComponent<MeshRenderer>();
            UIObject("05_Magnet", ui, 2f, -0.81f).AddComponent<MeshRenderer>();
            UIObject("07_PauseButton", ui, 2f, 4.3f).AddComponent<MeshRenderer>();
            UIObject("Text", UIObject("09_Coins", ui, -2f, 4.3f), 0f, 0f).AddComponent<TextMesh>();
            UIObject("Text", UIObject("10_Distance", ui, 0f, 4.3f), 0f, 0f).AddComponent<TextMesh>();
            GameObject pause = UIObject("08_PauseMenu", ui, 0f, 0f);
            // Wide and tall enough that PlayerTruck's tap rects, 20 px in from each side, keep a size on every screen.
            string[] items = { "01_Resume", "02_Restart", "03_MainMenu" };
            for (int i = 0; i < items.Length; i++)
            {
                // Rows at y 2.5, 0 and -2.5. The scale set next replaces UIObject's 0.8.
                GameObject item = UIObject(items[i], pause, 0f, 2.5f - 2.5f * i);
                item.AddComponent<MeshRenderer>();
                item.transform.localScale = new Vector3(4f, 1.5f, 1f);
            }
            UIButton("11_Sound", pause, 2f, 3f, "PauseMenu", "SoundButton");

            GameObject help = UIObject("HelpUI", null, 0f, 0f);
            foreach (string name in new[] { "01_Coin", "02_Health", "03_Shield", "04_Nitro", "05_2x", "06_Magnet", "08_TapContinue", "09_JumpHelp", "10_SwipeHelp", "10_TiltHelp", "12_FinalHelp" })
            {
                UIObject(name, help, 0f, 0f).AddComponent<MeshRenderer>();
            }
            // The path works only while HelpUI is an active root object.
            GameObject.Find("HelpUI/10_TiltHelp").AddComponent<Animation>().AddClip(Clip("helpTilt", 1f), "helpTilt");

            GameObject messages = UIObject("Gameplay_Message", null, 0f, 2f);
            foreach (string name in new[] { "_2xCoinCollected", "_healthImproved", "_healthNotRequire", "_magnetCollected", "_nitroNotAvailable", "_notEnoughCoin", "_shieldNotAvailable" })
            {
                GameObject message = UIObject(name, messages, 0f, 0f);
                message.transform.localScale = Vector3.zero; // unseen until PlayerTruck zooms it in from scale 2; Zoom_Fade ends it at 0 again
                message.AddComponent<Zoom_Fade>();
                GameObject text = UIObject("Text", message, 0f, 0f);
                text.AddComponent<MeshRenderer>();
                text.AddComponent<TextMesh>().text = name;
            }

            GameObject busted = UIObject("Gameplay_BustedScreen", null, 0f, 0f);
            UIObject("Busted", busted, 0f, 1f).AddComponent<Animation>().clip = Clip("Busted", 1f);
            UIObject("00_BG", UIObject("UIGamePlay", null, 0f, 0f), 0f, 0f).AddComponent<MeshRenderer>();
            GameObject score = UIObject("Gameplay_ScoreUI", null, 0f, 0f);
            GameObject submit = UIObject("_submitScore", score, 0f, 0f);
            UIObject("01_PlayerName", submit, 0f, 2f).AddComponent<TextMesh>();
            UIObject("03_Score", submit, 0f, 1f).AddComponent<TextMesh>();
            UIObject("05_Coins", submit, 0f, 0f).AddComponent<TextMesh>();
            UIObject("09_ButtoonGroup", submit, 0f, -2f);
            UIObject("10_Submit2CashPlay", submit, 0f, -3f);
            GameObject top = UIObject("_topScore", score, 0f, 0f);
            UIObject("02_PlayerName", top, -1f, 1f).AddComponent<TextMesh>();
            UIObject("03_Score", top, 1f, 1f).AddComponent<TextMesh>();
            UIButton("04_GameCenter", top, 0f, -3f, "HighScore", "HighScore");
            GameObject popup = UIObject("_popupCheckInternet", null, 0f, 0f);
            UIObject("_checkInternetPopupMsg", popup, 0f, 0.5f).AddComponent<TextMesh>();
        }

        static void BuildTruck(GameObject truck, string model)
        {
            Animation animation = truck.AddComponent<Animation>();
            animation.AddClip(Clip("wheel", 1f, WrapMode.Loop), "wheel");
            foreach (string name in new[] { "mineblast", "fallDown", "carCollision", "roadBlockCollide", "BackLook" })
            {
                animation.AddClip(Clip(name, 1f), name);
            }
            // The jump lifts the truck 6 over the road for most of its second: over a car and a train's wagons.
            AnimationClip jump = Clip("jump", 1f);
            // The curve rises to 6 by 0.2 s, holds there until 0.8 s and comes back down at 1 s,
            // giving 0.6 s at full height. The empty path means it moves the truck's own
            // transform.
            jump.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 6f), new Keyframe(0.8f, 6f), new Keyframe(1f, 0f)));
            animation.AddClip(jump, "jump");
            foreach (string name in new[] { "balance_1", "balance_2", "skid_1", "skid_2", "LTrun", "RTurn" })
            {
                animation.AddClip(Clip(name, 0.5f), name);
            }
            truck.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 6f);
            truck.AddComponent<Rigidbody>();
            GameObject body = LevelObject("RigCar_body", truck, new Vector3(0f, 1f, 0f));
            LevelObject(model, body, Vector3.zero).AddComponent<MeshRenderer>();
            GameObject shield = LevelObject("Shield0", body, Vector3.zero);
            LevelObject("Shield", shield, Vector3.zero).AddComponent<MeshRenderer>();
            GameObject back = LevelObject("RigCar_wheel_back", truck, new Vector3(0f, 0.5f, 2f));
            LevelObject(model, back, Vector3.zero).AddComponent<MeshRenderer>();
            LevelObject("skidmarks1", LevelObject("skidmarks", back, Vector3.zero), Vector3.zero).AddComponent<MeshRenderer>();
            LevelObject(model, LevelObject("RigCar_wheel_front", truck, new Vector3(0f, 0.5f, -2f)), Vector3.zero).AddComponent<MeshRenderer>();
            foreach (string name in new[] { "NOsFlame1", "NOsFlame2" })
            {
                // The truck's front faces -z (front wheel at -2, headlights at -3). The flames sit
                // behind it at z 3, one on each side at x 0.6 and -0.6.
                GameObject flame = LevelObject(name, truck, new Vector3(name == "NOsFlame1" ? 0.6f : -0.6f, 1f, 3f));
                flame.AddComponent<MeshRenderer>();
                flame.AddComponent<NosEffect>();
            }
            foreach (string name in new[] { "FXPowerIn", "FXMagnet" })
            {
                GameObject fx = LevelObject(name, truck, new Vector3(0f, 1f, 0f));
                fx.AddComponent<MeshRenderer>();
                fx.AddComponent<FXAnimation>();
            }
            GameObject lights = LevelObject("HeadLights", truck, new Vector3(0f, 1f, -3f));
            lights.AddComponent<LightReset>().TouchVectorAngle = new Vector3(0f, 180f, 0f);
            GameObject trail = LevelObject("Trail", truck, new Vector3(0f, 0.5f, 3f));
            PlayerTruck player = truck.AddComponent<PlayerTruck>();
            player.TruckShield = shield;
            player.HeadLightGroup = lights;
            player.PlayerTrail = trail.AddComponent<TrailRenderer>();
        }

        // Started in a level directly (not through the first scene): the first scene's kept objects that the level calls.
        // PGS stays disabled (its Start would go on to the profile scene); the key is what its Start takes from it; the
        // player is a guest, as the profile screen's "register later" makes them.
        static void AddManagersIfMissing()
        {
            // Only AdsManager is checked. This method and the first scene both make it together
            // with the other kept objects, so they are all present or all missing.
            if (AdsManager.Instance != null)
            {
                return;
            }
            PGS pgs = Kept("PGS").AddComponent<PGS>();
            pgs.enabled = false;
            pgs.Mission1Icons = pgs.Mission2Icons = pgs.Mission3Icons = MissionIcons();
            // Read from the component just added, so this line must follow its AddComponent.
            PGS.SecurityKey = pgs.EncryptionKey;
            PGS.CurrentProfile.EMailID = "Guest";
            Kept("AdsManager").AddComponent<AdsManager>();
            GameObject music = Kept("BGSoundController");
            music.AddComponent<AudioSource>();
            music.AddComponent<BGSoundController>().BGMusics = new[] { new AudioClip { name = "LevelMusic1" } };
            GameObject sfx = Kept("SFXController");
            sfx.AddComponent<AudioSource>();
            sfx.AddComponent<SFXController>().SFXSounds = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Touch" }, new AudioClip { name = "Coin" } };
        }

        static Texture2D[] MissionIcons()
        {
            // Five icons, MissionIcon0 to MissionIcon4, for each mission.
            Texture2D[] icons = new Texture2D[5];
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i] = new Texture2D(64, 64) { name = "MissionIcon" + i };
            }
            return icons;
        }

        static AnimationClip Clip(string name, float length, WrapMode wrap = WrapMode.Once)
        {
            // A clip plays once unless a wrap mode is given; of the shown clips, only the truck's
            // wheel clip loops.
            return new AnimationClip { name = name, length = length, wrapMode = wrap };
        }

        static GameObject LevelObject(string name, GameObject parent, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            // With no parent, the object is a root and keeps the default layer, and the position
            // is a world position.
            if (parent != null)
            {
                go.transform.parent = parent.transform;
                // The layer is copied once, at creation. Changing the parent's layer later does
                // not reach children already made.
                go.layer = parent.layer;
            }
            go.transform.localPosition = localPosition;
            return go;
        }

        static GameObject UIObject(string name, GameObject parent, float x, float y)
        {
            // Only root UI objects are shifted to x 1000, the play screen's place; children are
            // placed relative to their parent. For example, GamePlay_UI lands at (1000, 0, 0), and
            // 01_Health under it at local (-2, 0.55).
            GameObject go = LevelObject(name, parent, parent == null ? new Vector3(1000f + x, y, 0f) : new Vector3(x, y, 0f));
            go.layer = GamePlayLayer;
            // Scale compounds down the tree: a UI child of a UI object is drawn at 0.8 × 0.8 =
            // 0.64. Its local offsets shrink by 0.8 too, so 01_Health sits at world x 998.4.
            go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            return go;
        }

        static void UIButton(string name, GameObject parent, float x, float y, string layer, string function)
        {
            GameObject go = UIObject(name, parent, x, y);
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            Button button = go.AddComponent<Button>();
            button.Layer = layer;
            button.Event.Function = function;
        }

        static partial void AddLevelPrefabs();
        static partial void AddLevelWorld(GameObject scripts);
        static partial void AddLevelCrash();
    }
}
