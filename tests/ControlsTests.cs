/*
 * Drives the game's sound, touch-input and menu-layout components through the engine host and
 * checks their state frame by frame. Some tests load a scene and step a few frames so its start-up
 * code runs before they look objects up. Others build bare GameObjects that carry only the
 * components under test. StartFirstScene, LoadMenu and TouchGui wrap the common sequences of
 * loading and stepping, and of touching and stepping. TouchGui converts a GUI y, counted from the
 * top, into the host's screen y, counted from the bottom.
 */
using System.Linq;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ControlsTests : GameTest
    {
        /// <summary>
        /// Loads the first scene and steps three frames so its controllers exist, then returns the
        /// named controller's AudioSource. The music test keeps using this reference after a later
        /// level load, so the source outlives that load.
        /// </summary>
        static AudioSource StartFirstScene(string controller)
        {
            Application.LoadLevel(Example.Scenes.First);
            Host.Step(3);
            return GameObject.Find(controller).audio;
        }

        /// <summary>
        /// The size is set before the load, so the menu's layout starts with it. Tests read results
        /// such as windowRect only after the two stepped frames.
        /// </summary>
        static void LoadMenu(int width, int height)
        {
            Host.ScreenWidth = width;
            Host.ScreenHeight = height;
            Application.LoadLevel("mainmenu");
            Host.Step(2);
        }

        // A touch at a GUI point (y from the top), held for its press frame and released the next.
        static void TouchGui(float x, float y)
        {
            // Flips the GUI y into screen space. On a 1280-high screen, GUI y 100 becomes touch y
            // 1180.
            Host.TouchAt(new Vector2(x, Screen.height - y));
            Host.Step(2);
        }

        [Fact]
        public void BackgroundMusicPlaysMenuTrackFollowsSettingsPausesSwitchesAndStops()
        {
            AudioSource music = StartFirstScene("BGSoundController");
            Assert.Equal("MenuMusic", music.clip.name);
            Assert.True(music.isPlaying && music.loop);

            // Turning music off mutes the source rather than stopping it: the pause checks below
            // still find it playing before the pause and again after it. One frame is enough for
            // both settings to reach the source.
            PGS.PlayerProgress.IsMusic = false;
            PGS.PlayerProgress.MusicVolume = 0.7f;
            Host.Step();
            Assert.True(music.mute);
            Assert.Equal(0.7f, music.volume);

            // Pausing stops playback and unpausing resumes it, each after two frames.
            GameEngine.PauseGame();
            Host.Step(2);
            Assert.False(music.isPlaying);
            GameEngine.UnPauseGame();
            Host.Step(2);
            Assert.True(music.isPlaying);

            // A level: the truck's start asks for a track, one of the level tracks at random; AudioPlayBG switches to the other.
            Application.LoadLevel(Example.Scenes.Levels[0]);
            Host.Step(10);
            Assert.StartsWith("LevelMusic", music.clip.name);
            // Picks the index of the track that is not playing. If LevelMusic1 plays, index 1 is
            // asked for and LevelMusic2 is expected, so the indexes are zero-based.
            int other = music.clip.name == "LevelMusic1" ? 1 : 0;
            _BGSoundController.AudioPlayBG(other);
            Host.Step(2);
            Assert.Equal("LevelMusic" + (other + 1), music.clip.name);
            Assert.True(music.isPlaying);

            // Stopping clears the clip as well as halting playback.
            _BGSoundController.StopBGMusic();
            Host.Step(2);
            Assert.False(music.isPlaying);
            Assert.Null(music.clip);
        }

        [Fact]
        public void SoundEffectPlaysTheClipAtSettingsPausesAndPitchGoesBackToOne()
        {
            AudioSource sfx = StartFirstScene("SFXController");
            // Both settings are stored before the profile scene loads. After the tap the clip
            // plays at the stored 0.6 volume, yet muted, so switching SFX off mutes the source
            // instead of skipping the play.
            PGS.PlayerProgress.SFXVolume = 0.6f;
            PGS.PlayerProgress.IsSFX = false;
            Application.LoadLevel("ProfileUILandscape");
            Host.Step(2);
            Tap("BGEMailLI");
            Assert.Equal("Touch", sfx.clip.name);
            Assert.True(sfx.isPlaying);
            Assert.Equal(0.6f, sfx.volume);
            Assert.True(sfx.mute);

            // The pitch is changed by hand. After one second of run time the clip has finished and
            // the pitch is back at 1, so a finished clip resets the pitch.
            sfx.pitch = 1.5f;
            Host.Run(1f);
            Assert.False(sfx.isPlaying);
            Assert.Equal(1f, sfx.pitch);

            // With these pause arguments, a request still assigns the Click clip but does not
            // start it.
            GameEngine.PauseGame(false, true);
            _SFXController.AudioPlaySFX(PGS.ClickClipNo);
            Host.Step();
            Assert.Equal("Click", sfx.clip.name);
            Assert.False(sfx.isPlaying);
        }

        /// <summary>
        /// Loads a portrait 720x1280 menu and measures the ring's screen rectangle through the GUI
        /// camera. Touches can then be placed relative to the ring's centre and size rather than at
        /// fixed pixels.
        /// </summary>
        MusicWheelRotation StartWheel(out Rect ring)
        {
            LoadMenu(720, 1280);
            ring = GameEngine.GetBoundingRect(GameObject.Find("MusicWheel/SliderRing").transform, GameObject.FindWithTag("GUICamera").camera);
            return GameObject.Find("MusicWheel").GetComponent<MusicWheelRotation>();
        }

        [Fact]
        public void VolumeWheelTakesTheTouchAngleMovesFillAndSpinAndShowsTheValue()
        {
            Rect ring;
            MusicWheelRotation wheel = StartWheel(out ring);
            Material fill = GameObject.Find("MusicWheel/RingOffset").renderer.material;
            TextZero spin = GameObject.Find("MusicWheel/SliderRing").GetComponent<TextZero>();
            TextMesh text = GameObject.Find("MusicWheel/Text").GetComponent<TextMesh>();
            // The menu starts at value 30. The fill offset is the value's fraction of 100 times
            // 22.5, so 30 gives 6.75 and 100 gives the full 22.5.
            Assert.Equal(0.3f * 22.5f, fill.mainTextureOffset.x, 3);
            Assert.Equal("MUSIC\n30", text.text);

            // GUI y grows downward, so this point lies below the centre, 180 degrees clockwise
            // from the top. That is two thirds of the 270-degree used arc, shown as 67. The rise
            // from 30 spins the ring forward.
            TouchGui(ring.center.x, ring.center.y + ring.height * 0.4f);
            Assert.Equal(67f, wheel.Value);
            Assert.Equal(RotaionDirection.Forward, spin.RotationMode);
            // Right of centre is 90 degrees, a third of the arc. Value and text hold 33, while the
            // fill uses the unrounded third: 22.5 / 3 = 7.5. The value fell, so the spin reverses.
            TouchGui(ring.center.x + ring.width * 0.4f, ring.center.y);
            Assert.Equal(33f, wheel.Value);
            Assert.Equal(22.5f / 3f, fill.mainTextureOffset.x, 3);
            Assert.Equal(RotaionDirection.Reverse, spin.RotationMode);
            Assert.Equal("MUSIC\n33", text.text);

            // A touch 40 pixels outside the ring's right edge leaves the value alone. SetValue
            // clamps 150 down to 100.
            TouchGui(ring.xMax + 40f, ring.center.y);
            Assert.Equal(33f, wheel.Value);
            wheel.SetValue(150f);
            Assert.Equal(100f, wheel.Value);
            Assert.Equal(22.5f, fill.mainTextureOffset.x, 3);
        }

        [Fact]
        public void WheelAngleMapsOntoTheUsedArcAndClampsInTheUnusedOne()
        {
            Rect ring;
            MusicWheelRotation wheel = StartWheel(out ring);
            // 0.4 of the ring's height keeps every probe inside the ring.
            float r = ring.height * 0.4f;
            // Clockwise from the top: the used arc ends at 270 degrees (the left); past it the value stays at 100.
            foreach (Vector2 end in new[] { new Vector2(-r, 0f), new Vector2(-r * 0.7f, -r * 0.7f), new Vector2(-0.5f, -r) })
            {
                // Each pass first touches half a pixel right of straight up, which resets the
                // value to 0, so the 100 comes from the end touch alone. The end points are at the
                // left (270 degrees), the upper left (about 315) and just left of the top (just
                // under 360). All of them read 100 rather than wrapping to 0.
                TouchGui(ring.center.x + 0.5f, ring.center.y - r);
                Assert.Equal(0f, wheel.Value);
                TouchGui(ring.center.x + end.x, ring.center.y + end.y);
                Assert.Equal(100f, wheel.Value);
            }
        }

        /// <summary>
        /// A named object with a renderer, stretched to the given width on x. The slider below is
        /// built from two of these, a 5-wide bar and a 0.5-wide thumb, and they yield limits of -2
        /// to 2.
        /// </summary>
        static Transform Box(string name, Vector3 position, float width)
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            go.transform.localScale = new Vector3(width, 1f, 1f);
            go.AddComponent<MeshRenderer>();
            return go.transform;
        }

        [Fact]
        public void SliderPlacesTheThumbFromTheValueAndSlidesWithinTheBar()
        {
            // An orthographic camera at z -10 facing the origin. Its projection fixes which pixel
            // x maps to which world x in the slides below.
            GameObject camObject = new GameObject("SliderCam");
            camObject.transform.position = new Vector3(0f, 0f, -10f);
            Camera cam = camObject.AddComponent<Camera>();
            cam.orthographic = true;
            Transform bar = Box("Bar", Vector3.zero, 5f);
            Transform thumb = Box("Thumb", new Vector3(-2f, 0f, 0f), 0.5f);
            // Built with value 0.5 in the range 0 to 1, the slider moves the thumb from x -2 to
            // the middle of the limits, 0.
            HSlider3D slider = new HSlider3D(thumb, bar, 0f, 1f, cam, 0.5f);
            Assert.Equal(new Vector2(-2f, 2f), slider.vLimits);
            Assert.Equal(0f, thumb.position.x, 4);

            // 72 pixels a unit: x 712 is world 1, three quarters along the limits.
            Assert.Equal(0.75f, slider.Slide(712f), 4);
            Assert.Equal(1f, thumb.position.x, 4);

            // Pixels past either end clamp: pixel 0 gives value 0 at x -2, and the screen's width
            // gives value 1 at x 2.
            Assert.Equal(0f, slider.Slide(0f));
            Assert.Equal(-2f, thumb.position.x);
            Assert.Equal(1f, slider.Slide(Screen.width));
            Assert.Equal(2f, thumb.position.x);

            // Bounds 1 to 3: the same places stand for values counted from 1.
            thumb.position = new Vector3(-2f, 0f, 0f);
            // With bounds 1 to 3 and value 2, the thumb again starts at the middle. The
            // three-quarter place now reads 1 + 0.75 × (3 - 1) = 2.5.
            slider = new HSlider3D(thumb, bar, 1f, 3f, cam, 2f);
            Assert.Equal(0f, thumb.position.x, 4);
            Assert.Equal(2.5f, slider.Slide(712f), 4);
        }

        /// <summary>
        /// With zero scale, the GUITexture's screen rectangle is its pixel inset shifted by the
        /// position as a fraction of the screen. At 0.1, 0.1 on 1280x720, the texture starts at
        /// pixel (128, 72).
        /// </summary>
        static T Stick<T>(string name, Vector3 position, Rect inset) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            go.transform.localScale = Vector3.zero;
            go.AddComponent<GUITexture>().pixelInset = inset;
            return go.AddComponent<T>();
        }

        [Fact]
        public void JoystickTextureFollowsATouchInItsZoneAndFadesOnRelease()
        {
            // Given a 10x10 inset, the stick's texture has become 90x90 after the first frame.
            // Held turns automatic sizing off and gets 90x90 directly, so both textures match.
            Joystick stick = Stick<Joystick>("Joystick", new Vector3(0.1f, 0.1f, 0f), new Rect(0f, 0f, 10f, 10f));
            GUITexture gui = stick.GetComponent<GUITexture>();
            // A joystick of its own size in the same place follows alike and goes back on release.
            Joystick held = Stick<Joystick>("Held", new Vector3(0.1f, 0.1f, 0f), new Rect(0f, 0f, 90f, 90f));
            held.IsAutoScreenSize = false;
            held.IsJoystick = true;
            Host.Step();
            Assert.Equal(new Rect(0f, 0f, 90f, 90f), gui.pixelInset);

            // The swipe starts at the texture's centre: 128 + 45 = 173 and 72 + 45 = 117. It moves
            // 97 pixels left, and the inset follows to x -97 while alpha is 0.75.
            Host.Swipe(new Vector2(173f, 117f), new Vector2(76f, 117f));
            Host.Step(5);
            Assert.True(stick.IsFingerDown);
            Assert.Equal(new Rect(-97f, 0f, 90f, 90f), gui.pixelInset);
            Assert.Equal(gui.pixelInset, held.GetComponent<GUITexture>().pixelInset);
            Assert.Equal(0.75f, gui.color.a);
            // One frame later the finger is up. Both insets are back at the origin, and alpha has
            // dropped to 0.05.
            Host.Step();
            Assert.False(stick.IsFingerDown);
            Assert.Equal(new Rect(0f, 0f, 90f, 90f), gui.pixelInset);
            Assert.Equal(gui.pixelInset, held.GetComponent<GUITexture>().pixelInset);
            Assert.Equal(0.05f, gui.color.a);
        }

        [Fact]
        public void JoystickTouchZoneFollowsZoneTypeBorderAndBuffer()
        {
            // 1280x720: the texture is at (128, 558, 90, 90) from the top left; probes in GUI space.
            var probes = new[] { ('a', 173f, 603f), ('b', 1000f, 603f), ('c', 173f, 100f), ('d', 1000f, 100f), ('e', 20f, 603f), ('f', 173f, 340f) };
            // Each string lists the probes that put that stick's finger down. Sticks 0 to 10 take
            // zone type i. Stick 11 wraps to type 0 and is then set to Vertical with its own
            // border, buffer and border base.
            var expected = new[] { "a", "abe", "ae", "b", "acf", "a", "cf", "cf", "d", "ae", "b", "af" };
            Joystick[] sticks = new Joystick[expected.Length];
            for (int i = 0; i < sticks.Length; i++)
            {
                sticks[i] = Stick<Joystick>("Stick" + i, new Vector3(0.1f, 0.1f, 0f), new Rect());
                sticks[i].TouchZoneType = (ScreenTouchZoneType)(i % 11);
            }
            sticks[11].BorderBase = TouchZoneBorderBase.RectSize;
            sticks[11].TouchZoneBorder = new Buffer(0f, 50f, 0f, 0f);
            sticks[11].TouchZoneBuffer = new Buffer(0f, 40f, 0f, 0f);
            sticks[11].TouchZoneType = ScreenTouchZoneType.Vertical;
            Host.Step();

            string[] hits = new string[sticks.Length];
            foreach (var (probe, x, y) in probes)
            {
                // Each probe is pressed for one frame and released on the next, so every stick
                // sees a separate touch.
                Host.TouchAt(new Vector2(x, Screen.height - y));
                Host.Step();
                for (int i = 0; i < sticks.Length; i++)
                {
                    hits[i] += sticks[i].IsFingerDown ? probe.ToString() : "";
                }
                Host.Step();
            }
            Assert.Equal(expected, hits);
        }

        [Fact]
        public void JoystickBackupPositionsStayWithinOneWithDeadZoneNormalizeAndTapCount()
        {
            JoystickBackup pad = Stick<JoystickBackup>("Pad", new Vector3(0.1f, 0.1f, 0f), new Rect());
            pad.IsTouchPad = true;
            // Anchored at half the screen's width with an inset starting at (100, 100), this stick
            // is drawn at 640 + 100 = 740, as the last assertion checks.
            JoystickBackup stick = Stick<JoystickBackup>("Stick", new Vector3(0.5f, 0f, 0f), new Rect(100f, 100f, 0f, 0f));
            stick.DeadZone = new Vector2(0.2f, 0.2f);
            stick.Normalize = true;
            Host.Step();

            // A tap on the pad's centre sets a tap count of 1 and alpha 0.8, and the position
            // stays zero. The stick lies elsewhere and stays up.
            Host.TouchAt(new Vector2(173f, 117f));
            Host.Step();
            Assert.True(pad.IsFingerDown);
            Assert.Equal(1, pad.TapCount);
            Assert.Equal(0.8f, pad.GetComponent<GUITexture>().color.a);
            Assert.Equal(Vector2.zero, pad.Position);
            Assert.Equal((false, Vector2.zero), (stick.IsFingerDown, stick.Position));
            Host.Step();
            Assert.False(pad.IsFingerDown);
            Assert.Equal(0.1f, pad.GetComponent<GUITexture>().color.a);

            // The pad measures a drag from where the finger went down, against half its size, and lets go on release.
            Host.Swipe(new Vector2(173f, 117f), new Vector2(218f, 94.5f));
            Host.Step(5);
            // 45 right and 22.5 down, over a half size of 45, give (1, -0.5).
            Assert.Equal(new Vector2(1f, -0.5f), pad.Position);
            Host.Step();
            Assert.Equal(Vector2.zero, pad.Position);

            // The stick is drawn at (740, 100) from the bottom left; its handle moves 0.6 of its half size right:
            // past the dead zone, normalized to 0.5.
            Host.Swipe(new Vector2(812f, 145f), new Vector2(1040f, 145f));
            Host.Step();
            Assert.True(stick.IsFingerDown);
            Assert.Equal(1, stick.TapCount);
            // The stick's centre is 740 + 45 = 785, so the first touch is 27 pixels right, which
            // is 0.6 of 45. Past the 0.2 dead zone, that normalizes to (0.6 - 0.2) / (1 - 0.2) =
            // 0.5. Four frames later the swipe has gone well past the edge, and x clamps to 1.
            Assert.Equal(0.5f, stick.Position.x, 4);
            Assert.Equal(0f, stick.Position.y);
            Host.Step(4);
            Assert.Equal(1f, stick.Position.x, 4);
            Host.Step();
            Assert.Equal(Vector2.zero, stick.Position);
            Assert.Equal(new Rect(740f, 100f, 90f, 90f), stick.GetComponent<GUITexture>().GetScreenRect());
        }

        [Fact]
        public void HelpCoastsUpDragsWithSpringyMarginAndWrapsToTop()
        {
            LoadMenu(720, 1280);
            HelpScrolling help = GameObject.Find("HelpCam").GetComponent<HelpScrolling>();
            Assert.Equal(new Rect(60f, 190f, 600f, 910f), help.windowRect);
            float before = help.scrollVector;
            // Untouched, the scroll coasts by 1 a frame, so ten frames take 10 off.
            Host.Step(10);
            Assert.Equal(before - 10f, help.scrollVector, 3);

            // After the 400-pixel upward drag, the scroll reads 100. The next frame it eases back
            // by 20/30, and within six seconds it is below 0.
            Host.Swipe(new Vector2(360f, 800f), new Vector2(360f, 400f));
            Host.Step(6);
            Assert.Equal(100f, help.scrollVector);
            Host.Step();
            Assert.Equal(100f - 20f / 30f, help.scrollVector, 3);
            Host.Run(6f);
            Assert.True(help.scrollVector < 0f);

            // Past the content's end, the scroll jumps back to the top and keeps coasting, so
            // -2815 becomes -1 a frame later.
            help.scrollVector = -2815f;
            Host.Step();
            Assert.Equal(-1f, help.scrollVector);
        }

        [Fact]
        public void HelpLayoutsFor480And2048And16By9()
        {
            LoadMenu(480, 320);
            HelpScrolling help = GameObject.Find("HelpCam").GetComponent<HelpScrolling>();
            Assert.Equal(new Rect(100f, 80f, 600f, 670f), help.windowRect);
            // In this layout, -1430 first coasts to -1431 and only wraps on the following frame.
            help.scrollVector = -1430f;
            Host.Step();
            Assert.Equal(-1431f, help.scrollVector);
            Host.Step();
            Assert.Equal(-1f, help.scrollVector);

            LoadMenu(2048, 1536);
            help = GameObject.Find("HelpCam").GetComponent<HelpScrolling>();
            Assert.Equal(new Rect(424f, -132f, 1200f, 1810f), help.windowRect);
            help.scrollVector = -5630f;
            Host.Step(2);
            Assert.Equal(-2f, help.scrollVector);

            LoadMenu(1280, 720);
            Assert.Equal(new Rect(340f, 137f, 600f, 350f), GameObject.Find("HelpCam").GetComponent<HelpScrolling>().windowRect);
        }

        [Fact]
        public void CarouselLaysItemsOutAndZoomsTheSelectedOne()
        {
            LoadMenu(720, 1280);
            Transform group = GameObject.Find("TruckGroup").transform;
            Transform[] items = Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i)).ToArray();
            // A spacing of 6 lays the items at 0, 6 and 12. The lerp targets sit 98 further along,
            // and the index starts at the last item.
            SelectionGroup carousel = new SelectionGroup(group, items, 6f, 5f, new Rect(0f, 0f, 1f, 1f));
            Assert.Equal(new[] { 0f, 6f, 12f }, items.Select(t => t.localPosition.x));
            Assert.Equal(new[] { 98f, 104f, 110f }, carousel.LerpPos.Select(p => p.x));
            Assert.Equal(2, carousel.Index);

            foreach (int selected in new[] { 2, 1 })
            {
                for (int i = 0; i < items.Length; i++)
                {
                    // Only the selected item zooms. After three seconds it reaches scale 6.47 and
                    // the others 4.7, and every script has switched itself off.
                    carousel.Scripts[i].IsZoom = i == selected;
                    carousel.Scripts[i].enabled = true;
                }
                Host.Run(3f);
                for (int i = 0; i < items.Length; i++)
                {
                    Assert.Equal(i == selected ? 6.47f : 4.7f, items[i].localScale.x, 2);
                    Assert.False(carousel.Scripts[i].enabled);
                }
            }
        }

        [Fact]
        public void BackgroundMatchingTheScreenRatioIsShownElseTheDefault()
        {
            LoadMenu(1280, 720);
            BackImageRatio backs = GameObject.Find("Backgrounds").GetComponent<BackImageRatio>();
            // Landscape 1280x720 shows the first background. In portrait 720x1280 neither entry
            // matches, so the default shows.
            Assert.Equal(new[] { true, false, false }, new[] { backs.Background[0].DisplayObject, backs.Background[1].DisplayObject, backs.DefaultBG }.Select(g => g.activeSelf));
            LoadMenu(720, 1280);
            backs = GameObject.Find("Backgrounds").GetComponent<BackImageRatio>();
            Assert.Equal(new[] { false, false, true }, new[] { backs.Background[0].DisplayObject, backs.Background[1].DisplayObject, backs.DefaultBG }.Select(g => g.activeSelf));
        }
    }
}
