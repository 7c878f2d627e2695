/*
 * Each test builds an effect the way a scene holds it, with a GameObject, the script and its
 * inspector values. It then steps the host frame loop and checks the transform's scale or
 * rotation, material alpha, or a static flag. Holder sets the start scale before adding the
 * script. MinMax samples a pulsing scale once per step to find its swing. Statics and host state
 * come fresh from GameTest for each test.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The effects as a scene holds them: an object with the script and its inspector values, driven by the frame loop.
    public class EffectsTests : GameTest
    {
        /// <summary>
        /// The scale is set before AddComponent, so the script's first look at its transform sees
        /// the given scale rather than one.
        /// </summary>
        static T Holder<T>(string name, Vector3 scale) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.localScale = scale;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Steps frames for the given span at thirty per second and reads the x or y scale after
        /// each step. It returns the smallest value, and the largest comes out through max. A span
        /// of zero or less takes no step, so it returns float.MaxValue and float.MinValue.
        /// </summary>
        static float MinMax(Transform t, float seconds, bool y, out float max)
        {
            float min = float.MaxValue;
            max = float.MinValue;
            // The float sum of thirtieths can land just under the bound, so one second gives about
            // 30 steps, maybe 31.
            for (float s = 0f; s < seconds; s += 1f / 30f)
            {
                Host.Step();
                float v = y ? t.localScale.y : t.localScale.x;
                min = Mathf.Min(min, v);
                max = Mathf.Max(max, v);
            }
            return min;
        }

        [Fact]
        public void PopUpEffectZoomsOutToAThirdAndBackToFullSize()
        {
            PopUpEffect popUp = Holder<PopUpEffect>("PopUp", Vector3.one);
            // One step first lets the script start at full size before the flag is set.
            Host.Step();
            popUp.IsZoomOut = true;
            Host.Run(1f);
            Assert.Equal(0.3f, popUp.transform.localScale.x, 3);
            popUp.IsZoomOut = false;
            popUp.IsZoomIn = true;
            Host.Run(1f);
            Assert.Equal(1f, popUp.transform.localScale.x, 3);
            // The zoom-in ends at full size, so a zoom-out can follow.
            popUp.IsZoomOut = true;
            // Two seconds, not one, so the later zoom-out has at least as long as the first one
            // had to reach 0.3.
            Host.Run(2f);
            Assert.Equal(0.3f, popUp.transform.localScale.x, 3);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void LockIconPulsesEachSecond()
        {
            LockIconBlinking icon = Holder<LockIconBlinking>("Lock", Vector3.one);
            float max;
            for (int second = 0; second < 2; second++)
            {
                // Each one-second window must dip below 0.85 and reach above 0.97 on x. Checking
                // two windows shows the pulse repeats and does not run only once.
                Assert.True(MinMax(icon.transform, 1f, false, out max) < 0.85f);
                Assert.True(max > 0.97f);
            }
        }

        [Fact]
        public void ZoomInZoomOutSwingsBetweenItsBounds()
        {
            float max;
            ZoomInZoomOut zoom = Holder<ZoomInZoomOut>("Zoom", new Vector3(2f, 2f, 1f));
            // Exact equality to 1 and 2.5 from a start of 2 means the swing is clamped to those
            // bounds.
            Assert.Equal(1f, MinMax(zoom.transform, 2f, false, out max));
            Assert.Equal(2.5f, max);
            ZoomInZoomOutLock lockZoom = Holder<ZoomInZoomOutLock>("ZoomLock", new Vector3(0.18f, 0.5f, 1f));
            // The lock variant swings x between 0.14 and 0.18 to four places, and its y stays
            // within 0.3 to 0.5.
            Assert.Equal(0.14f, MinMax(lockZoom.transform, 3f, false, out max), 4);
            Assert.Equal(0.18f, max, 4);
            Assert.True(MinMax(lockZoom.transform, 3f, true, out max) >= 0.3f && max <= 0.5f);
        }

        [Fact]
        public void MessageGrowsAndFadesThenHides()
        {
            // As PlayerTruck.MessagesText shows an in-game message with its text child.
            Zoom_Fade message = Holder<Zoom_Fade>("Message", Vector3.one);
            GameObject text = new GameObject("Text");
            text.AddComponent<MeshRenderer>();
            text.transform.parent = message.transform;
            Host.Step();
            // The caller sets the alpha, the zoom flag and the start scale, and it clears the
            // shared static IsCheckScaleTime before the effect runs.
            message.alpha = 1;
            message.blnZoom = true;
            message.transform.localScale = new Vector3(2f, 2f, 0f);
            Zoom_Fade.IsCheckScaleTime = false;
            Host.Run(0.4f);
            // After 0.4 s the scale and the child's alpha are untouched, so the grow-and-fade has
            // not begun yet.
            Assert.Equal(2f, message.transform.localScale.x);
            Assert.Equal(1f, text.renderer.material.GetColor("_Color").a);
            Host.Run(1f);
            Assert.True(message.transform.localScale.x > 2.2f && message.alpha < 0.8f);
            // The child's material alpha follows the script's alpha field each frame.
            Assert.Equal(message.alpha, text.renderer.material.GetColor("_Color").a);
            // Waits up to ten seconds for the script to clear blnZoom, which marks the end of the
            // message.
            Assert.True(RunUntil(() => !message.blnZoom, 10f));
            Assert.Equal(new Vector3(1f, 1f, 0.5f), message.transform.localScale); // back to the size it started at
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SmoothMoveTiltsWithTheAxes()
        {
            smoothMove tilt = Holder<smoothMove>("Tilt", Vector3.one);
            Host.SetAxis("Horizontal", 1f);
            Host.SetAxis("Vertical", -0.5f);
            Host.Run(4f);
            // Horizontal 1 tilts z to 30°, and vertical -0.5 tilts x to 345°, that is -15°; four
            // seconds are given for it to settle.
            Assert.Equal(30f, tilt.transform.eulerAngles.z, 0);
            Assert.Equal(345f, tilt.transform.eulerAngles.x, 0);
            Host.SetAxis("Horizontal", 0f);
            Host.SetAxis("Vertical", 0f);
            Host.Run(4f);
            // With both axes at zero the rotation eases back to within 1° of identity.
            Assert.True(Quaternion.Angle(Quaternion.identity, tilt.transform.rotation) < 1f);
        }

        [Fact]
        public void CoinEffectsPlaysTheChildrenOneAfterAnother()
        {
            CoinEffects coins = Holder<CoinEffects>("Coins", Vector3.one);
            Animation[] anims = new Animation[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject coin = new GameObject("Coin" + i);
                coin.transform.parent = coins.transform;
                anims[i] = coin.AddComponent<Animation>();
            }
            Host.Step();
            // The first child's animation starts on the first frame.
            Assert.True(anims[0].isPlaying && !anims[1].isPlaying);
            // After about a quarter second the second child plays, and after a further quarter
            // second the third does.
            Host.Run(0.27f);
            Assert.True(anims[1].isPlaying && !anims[2].isPlaying);
            Host.Run(0.25f);
            Assert.True(anims[2].isPlaying);
        }

        [Fact]
        public void FadeTextureAlphaFollowsTheTrucksFadeFlags()
        {
            // Named "Main Camera" as in a scene, and given a texture to draw.
            FadeInFadeOut fade = Holder<FadeInFadeOut>("Main Camera", Vector3.one);
            fade.fadeOutTexture = new Texture2D(4, 4);
            Host.Step();
            Assert.Equal(1f, FadeInFadeOut.alpha);
            PlayerTruck.IsFadeIn = true;
            Host.Run(0.5f);
            // IsFadeIn lowers the static alpha from 1 to about 0.5 in half a second, and it
            // reaches 0 after 1.5 s. The GUI colour drawn with it carries that alpha.
            Assert.Equal(0.5f, FadeInFadeOut.alpha, 1);
            Assert.Equal(FadeInFadeOut.alpha, GUI.color.a);
            Host.Run(1f);
            Assert.Equal(0f, FadeInFadeOut.alpha);
            PlayerTruck.IsFadeIn = false;
            PlayerTruck.IsFadeOut = true;
            Host.Run(1.5f);
            Assert.Equal(1f, FadeInFadeOut.alpha);
            PlayerTruck.IsFadeOut = false;
            FadeInFadeOut.alpha = 0.3f;
            Host.Run(0.5f);
            // With neither flag set, an alpha set from outside stays put.
            Assert.Equal(0.3f, FadeInFadeOut.alpha);
        }

        [Fact]
        public void ScreenRecordStepsTheClipAndWritesAScreenshotEachFrame()
        {
            GameObject go = new GameObject("Recorder");
            go.AddComponent<Animation>();
            ScreenRecord record = go.AddComponent<ScreenRecord>();
            record.AnimationName = "Drive";
            // At 30 frames per second a 2 s clip spans 60 capture frames. Three steps therefore
            // advance normalizedTime to 3/60.
            record.TargetframeRate = 30;
            go.animation["Drive"].clip.length = 2f;
            Host.Step(3);
            Assert.Equal(3f / 60f, go.animation["Drive"].normalizedTime, 4);
            Assert.Equal(3, Host.Screenshots.Count);
            // Captures go under the data folder as testscreen_ plus a ten-digit zero-padded frame
            // index, so the third is index 2.
            Assert.Equal(Path.GetFullPath(Path.Combine(DataPath, "testscreen_0000000002.png")), Path.GetFullPath(Host.Screenshots[2]));
            Assert.True(File.Exists(Host.Screenshots[2]));
            // One pass of the clip is 60 captures; then the capture stops.
            Host.Step(70);
            Assert.Equal(60, Host.Screenshots.Count);
        }

        [Fact]
        public void PlayButtonGoesAfterAVideoAdAndKeptObjectsOutliveTheScene()
        {
            GameObject stays = Holder<OnOffPlayButton>("PlayOn", Vector3.one).gameObject;
            Host.Step();
            // The first button was made while IsFromVideoAd was false and stays. The one made
            // after the flag is set is gone within two steps.
            PGS.IsFromVideoAd = true;
            GameObject goes = Holder<OnOffPlayButton>("PlayOff", Vector3.one).gameObject;
            Host.Step(2);
            // Destroyed objects compare equal to null in Unity, so == null tests destruction.
            Assert.True(goes == null && stays != null);
            GameObject kept = Holder<DontDestroyOnLoad>("Kept", Vector3.one).gameObject;
            Host.RegisterScene("effects-next", () => new GameObject("NextOnly"));
            // Only the object holding DontDestroyOnLoad survives the scene load.
            Application.LoadLevel("effects-next");
            Host.Step();
            Assert.True(kept != null);
            Assert.True(stays == null);
            Assert.NotNull(GameObject.Find("Kept"));
        }

        [Fact]
        public void FPSCounterShowsTheMeasuredFrameRate()
        {
            FPSCounter counter = new GameObject("FPS").AddComponent<FPSCounter>();
            // Twenty frames of 1/20 s show "20.0 FPS". Thirty frames of 1/40 s then show "40.0
            // FPS", so the text follows the newest frame times with one decimal.
            Host.Step(20, 1f / 20f);
            Assert.Equal("20.0 FPS", counter.GetComponent<TextMesh>().text);
            Host.Step(30, 1f / 40f);
            Assert.Equal("40.0 FPS", counter.GetComponent<TextMesh>().text);
        }
    }
}
