/*
 * Tests the engine layer's small parts one at a time. These are the web reader against the test's
 * game service, the manual layout component and XML deserialization of the ad config. They also
 * cover placement de-duplication, the undo/redo history, control defaults and button colour
 * effects. Each test holds its own state and checks the returned text, the transforms or the
 * fields directly.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The engine layer's small parts: the web reader, the layout, and the data classes with behaviour.
    public class EngineLayerTests : GameTest
    {
        [Fact]
        public void WebDataAnswersTheBodyOrTheErrorAsJsonText()
        {
            WebData web = new WebData();
            Service.Files["http://content.example/news.txt"] = Encoding.UTF8.GetBytes("héllo");
            // The body bytes are decoded as UTF-8, so the accented letter survives the round trip.
            Assert.Equal("héllo", web.WebURLParse("http://content.example/news.txt"));
            // A failing request returns no exception. It returns JSON text with the exception's
            // type name and message; here a 404 gives a WebException.
            Assert.Equal("{\"Error\":{\"Type\":\"WebException\",\"Message\": \"The remote server returned an error: (404) Error.\"}}",
                web.WebURLParse("http://content.example/missing.txt", 2000, WebMethod.GET));
            // Text that is no address fails as a plain Exception in the same JSON shape.
            Assert.StartsWith("{\"Error\":{\"Type\":\"Exception\",\"Message\": \"", web.WebURLParse("no address"));
            // A POST sends its data as the request's form.
            Assert.Contains("\"query\":\"127.0.0.1\"", web.WebURLParse("http://api.gameservice.example/api.php", 2000, WebMethod.POST,
                new Dictionary<string, string> { { "Key", "k" }, { "Action", "ip2details" } }));
            // A proxy on loopback port 1 makes the connection get refused, which takes the
            // WebException path with no HTTP status. DefaultWebProxy is process-wide.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            string refused = web.WebURLParse("http://content.example/news.txt");
            Assert.StartsWith("{\"Error\":{\"Type\":\"WebException\",\"Message\": \"", refused);
            Assert.EndsWith("\"}}", refused);
        }

        [Fact]
        public void UILayoutManualAddsOrSubtractsTheMultiplierOnItsAxes()
        {
            GameObject a = new GameObject("A"), b = new GameObject("B"), c = new GameObject("C");
            a.transform.position = new Vector3(1f, 2f, 3f);
            c.transform.position = new Vector3(1f, 1f, 1f);
            UILayoutManual layout = new GameObject("Layout").AddComponent<UILayoutManual>();
            layout.UIObjects = new[]
            {
                new UIObject { ObjectToSet = a, Option = SettingOption.Position, Mode = SettingMode.Addition, Axis = AxisToSet.XZ, SetMultiplier = 0.5f },
                new UIObject { ObjectToSet = b, Option = SettingOption.Scale, Mode = SettingMode.Subtraction, Axis = AxisToSet.XYZ, SetMultiplier = 0.25f },
                new UIObject { ObjectToSet = c, Option = SettingOption.None, Axis = AxisToSet.XYZ },
                new UIObject { Option = SettingOption.Scale }
            };
            // Two steps yet the values show one application, so the layout changes each object
            // once and not every frame.
            Host.Step(2);
            // Addition on XZ adds 0.5 to x and z only, so (1,2,3) becomes (1.5,2,3.5).
            Assert.Equal(new Vector3(1.5f, 2f, 3.5f), a.transform.position);
            // Subtraction on scale XYZ takes 0.25 from each axis of 1, giving 0.75. Option None
            // leaves c alone, and the entry with no object raises no error.
            Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), b.transform.localScale);
            Assert.Equal(Vector3.one, c.transform.position);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AdAppXmlReadsItsElementsAndKeepsDefaultsForTheRest()
        {
            string xml = "<AdAppXMLData><id>7</id><appname>Truck</appname><appcode>TRK</appcode><os>Android</os>" +
                "<Ads><bannerad>admob</bannerad><fullscreenad><mainmenu>chartboost</mainmenu></fullscreenad>" +
                "<fullscreenadtype><gameover>MoreGames</gameover></fullscreenadtype></Ads>" +
                "<XMLAds><Name>menu</Name><Type>admob</Type><IsBanner>true</IsBanner></XMLAds><XMLAds><Name>over</Name></XMLAds></AdAppXMLData>";
            AdAppXMLData data = (AdAppXMLData)GameEngine.Deserialize(typeof(AdAppXMLData), xml, SerializationType.XML);
            Assert.Equal("7|Truck|TRK|Android", string.Join("|", data.ID, data.AppName, data.AppCode, data.OS));
            Assert.Equal("admob", data.AdsElement.BannerAd);
            // Elements absent from the XML keep their defaults: GameOver stays "None" and the ad
            // type's MainMenu stays "FullScreen".
            Assert.Equal("chartboost|None", data.AdsElement.FullScreenAds.MainMenu + "|" + data.AdsElement.FullScreenAds.GameOver);
            Assert.Equal("MoreGames|FullScreen", data.AdsElement.FullScreenAdType.GameOver + "|" + data.AdsElement.FullScreenAdType.MainMenu);
            Assert.Equal(2, data.XMLAdsElement.Count);
            // Each repeated XMLAds element becomes one list entry, and IsBanner defaults to false
            // where it is missing.
            Assert.True(data.XMLAdsElement[0].IsBanner && !data.XMLAdsElement[1].IsBanner);
            Assert.Equal("over", data.XMLAdsElement[1].Name);
        }

        [Fact]
        public void UniquePlacementsDropEmptiesAndKeepTheLastOfEachName()
        {
            IxlaVel.Gaming.Engine.Config.Placenment zones = new IxlaVel.Gaming.Engine.Config.Placenment
            {
                General = "z1", MainMenu = "z2", GameOver = "z1", HelpMenu = "", RecordsMenu = null, Missions = "z3", FreeCoins = "z2", PauseMenu = "z9"
            };
            // The empty and null zones are dropped and each zone name appears once, in the order
            // z9, z1, z3, z2. A fresh instance with no zones set yields an empty array.
            Assert.Equal(new[] { "z9", "z1", "z3", "z2" }, zones.ToUniqueStringArray());
            Assert.Empty(new IxlaVel.Gaming.Engine.Config.Placenment().ToUniqueStringArray());
        }

        [Fact]
        public void UndoGivesTheNewestFirstAndRedoReplaysWhatWasUndone()
        {
            UndoRedo history = new UndoRedo();
            // Undo on an empty history returns null and does not throw.
            Assert.Null(history.Undo());
            history.AddToUndo(1);
            history.AddToUndo(2);
            history.AddToUndo(3);
            // Undo hands back the newest entry first: 3, then 2.
            Assert.Equal(new object[] { 3, 2 }, new[] { history.Undo(), history.Undo() });
            // Redo replays the undone entries newest-undone first, 2 then 3, then returns null
            // when none remain.
            Assert.Equal(new object[] { 2, 3, null }, new[] { history.Redo(), history.Redo(), history.Redo() });
            // What was redone can be undone again.
            Assert.Equal(new object[] { 3, 2, 1, null }, new[] { history.Undo(), history.Undo(), history.Undo(), history.Undo() });
        }

        [Fact]
        public void ControlDefaultsComeBackOnSetDefault()
        {
            KeyboardControls keys = new KeyboardControls();
            // Fresh controls start on these defaults, with the secondary fire and jump unbound.
            Assert.Equal(new[] { KeyCode.UpArrow, KeyCode.W, KeyCode.LeftShift, KeyCode.None, KeyCode.Space, KeyCode.None },
                new[] { keys.PrimaryAxisUP, keys.SecondaryAxisUP, keys.PrimaryFire3, keys.SecondaryFire1, keys.PrimaryJump, keys.SecondaryJump });
            keys.PrimaryJump = KeyCode.A;
            keys.SecondaryFire1 = KeyCode.Mouse0;
            // SetDefault restores every changed binding, including one set to a mouse button.
            keys.SetDefault();
            Assert.Equal(KeyCode.Space, keys.PrimaryJump);
            Assert.Equal(KeyCode.None, keys.SecondaryFire1);
            ControlSensevity sense = new ControlSensevity { TiltSensevity = 3f };
            sense.SetDefault();
            Assert.Equal(1f, sense.TiltSensevity);
        }

        [Fact]
        public void ButtonEffectsColourTheButtonAndItsChildren()
        {
            GameObject go = new GameObject("Button"), child = new GameObject("Label");
            go.AddComponent<MeshRenderer>();
            child.AddComponent<MeshRenderer>();
            child.transform.parent = go.transform;
            Texture2D pressed = new Texture2D(2, 2);
            _Button button = go.AddComponent<_Button>();
            button.SelectedEffect = new ButtonEffects(Color.red)
            {
                ChildObjects = new List<ButtonChildEffect> { new ButtonChildEffect { ChildObject = child, Texture = pressed, Color = Color.green } }
            };
            Host.Step();
            // Before selection the button's material is white.
            Assert.Equal(Color.white, go.renderer.material.color);
            button.IsSelected = true;
            // Setting IsSelected applies the colours at once with no frame step. The button turns
            // red, and each listed child takes its own colour and texture.
            Assert.Equal(Color.red, go.renderer.material.color);
            Assert.Equal(Color.green, child.renderer.material.color);
            Assert.Same(pressed, child.renderer.material.mainTexture);
            button.IsDisabled = true;
            // Disabling gives half grey at half alpha, over the selected colour.
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), go.renderer.material.color);
        }
    }
}
