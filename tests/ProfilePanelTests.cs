/*
 * Tests the main menu's profile panel by driving taps and typed text through the test Host.
 * StartAs first saves a login for PGS to read, then lets the first scene route to the main menu. A
 * fake game service holds accounts and records request URLs, so each test can check what the
 * service received as well as what the panel shows, alerts and saves. The panel field is fetched
 * again after every main menu load, because loading a scene destroys the previous scene's
 * component.
 */
using System.Collections.Generic;
using System.IO;
using GameService;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu's profile panel (ProfileMainMenu): show, open and close, edit names, change password, change profile, photo.</summary>
    public class ProfilePanelTests : GameTest
    {
        /// <summary>
        /// Used as the key in Service.Files, so the fake service returns Photo for this address;
        /// Asked later counts how often it was requested.
        /// </summary>
        const string PhotoUrl = "http://graph.facebook.example/fb1/picture";
        // A JPEG header whose frame says 50 x 40.
        static readonly byte[] Photo = { 0xFF, 0xD8, 0xFF, 0xC0, 0x00, 0x11, 0x08, 0x00, 0x28, 0x00, 0x32, 3, 1, 0x22, 0, 2, 0x11, 1, 3, 0x11, 1, 0xFF, 0xD9, 0, 0, 0 };

        /// <summary>
        /// Set by StartAs, and set again whenever a test reloads the main menu.
        /// </summary>
        ProfileMainMenu panel;
        readonly List<string> posted = new List<string>();

        /// <summary>A player who saved their log-in starts the game: PGS and the profile scene take them to the main menu.</summary>
        void StartAs(Profile profile)
        {
            // The profile is written as login information before the first scene loads, so the
            // start treats the player as returning.
            PGS.CurrentProfile = profile;
            PGS.IsEncrypt = false;
            Assert.True(PGS.SaveLoginInformation());
            Application.LoadLevel(Example.Scenes.First);
            // A profile saved as logged out stops at the profile scene; the guest button continues
            // from there to the main menu.
            if (profile.Status == "logout")
            {
                Assert.True(RunUntil(() => Application.loadedLevelName == "ProfileUILandscape"), "scene " + Application.loadedLevelName);
                // Two frames let the new scene finish starting before it is tapped.
                Host.Step(2);
                Tap("11_RegisterLetter");
            }
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"), "scene " + Application.loadedLevelName);
            Host.Step(2);
            panel = GameObject.Find("Profile").GetComponent<ProfileMainMenu>();
        }

        Profile EMailPlayer()
        {
            // Creating the account first gives the profile a UserID the service knows, so name and
            // password updates can succeed.
            Account account = Service.AddAccount("ann@example.com", "secret1", "Ann", "Lee");
            return new Profile { UserID = account.UserID, EMailID = account.EmailID, FirstName = "Ann", LastName = "Lee", RegType = "EMail", Status = "login", IsVerified = "Yes" };
        }

        static Profile FacebookPlayer()
        {
            // No account is added for this profile. Its PhotoUrl is what makes the panel download
            // a photo.
            return new Profile { UserID = "7", EMailID = "bo@example.com", FirstName = "Bo", LastName = "Ray", RegType = "Facebook", Status = "login", PhotoUrl = PhotoUrl };
        }

        /// <summary>What the main menu's profile button does: the panel opens over the menu.</summary>
        void Open()
        {
            // One frame lets the panel appear before anything in it is looked up.
            panel.OnProfile();
            Host.Step();
        }

        void OpenEditor()
        {
            Open();
            Tap("04_EditProfile");
        }

        /// <summary>Taps like a player: the next tap comes once the screen has settled (the camera eases back from the keyboard).</summary>
        static new void Tap(string name)
        {
            // new hides GameTest.Tap, so every tap in this class, including those made by Type and
            // OpenEditor, waits 30 frames afterwards.
            GameTest.Tap(name);
            Host.Step(30);
        }

        /// <summary>Taps a field and types into the on-screen keyboard; the camera settles over the keyboard.</summary>
        static void Type(string field, string text)
        {
            Tap(field);
            // Unlike the helper in ProfileTests, this does not press Done, so the keyboard stays
            // open until the next tap.
            Host.TypeText(text);
            Host.Step();
        }

        static string Text(string name)
        {
            // GameObject.Find does not return inactive objects, so reading a hidden mesh throws
            // here instead of returning stale text.
            return GameObject.Find(name).GetComponent<TextMesh>().text;
        }

        static string Message(string code)
        {
            // Expected alert texts are looked up in English, the language the alerts are compared
            // in.
            return MultilingualManager.GetRegionalText(code, "English").Message;
        }

        static string LastAlert
        {
            // Null when no alert has been shown yet.
            get { return EtceteraAndroid.Alerts.Count == 0 ? null : EtceteraAndroid.Alerts[EtceteraAndroid.Alerts.Count - 1].Message; }
        }

        int Asked(string what)
        {
            // Returns how many recorded URLs contain the text, so tests can tell one request from
            // several.
            lock (Service.Requests)
            {
                return Service.Requests.FindAll(url => url.Contains(what)).Count;
            }
        }

        static Profile Saved()
        {
            // Reloads the saved login into PGS.CurrentProfile, so assertions see what was written
            // to storage and not only what is in memory.
            PGS.LoadLoginInformation();
            return PGS.CurrentProfile;
        }

        [Fact]
        public void StartShowsThePlayerOrGuestWithTheDefaultPicture()
        {
            StartAs(EMailPlayer());
            Open();
            Assert.Equal("Ann Lee", Text("ProfileName"));
            Assert.Equal("ann@example.com", Text("ProfileEmailId"));
            // This profile has no photo address, so the material keeps the default texture.
            Assert.Same(panel.DefaultProfilePic, panel.ProfilePictureMat.mainTexture);

            Tap("05_ChangeProfile");
            // Proceeding logs the player out, which returns to the profile scene; the guest button
            // then re-enters the main menu.
            Tap("05_Proceed");
            Assert.True(RunUntil(() => Application.loadedLevelName == "ProfileUILandscape"));
            Host.Step(2);
            Tap("11_RegisterLetter");
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"));
            Host.Step(2);
            panel = GameObject.Find("Profile").GetComponent<ProfileMainMenu>();
            Open();
            Assert.Equal("Guest", Text("ProfileName"));
            // The guest has no e-mail, so the e-mail mesh is empty.
            Assert.Equal(string.Empty, Text("ProfileEmailId"));
        }

        [Fact]
        public void FacebookPhotoIsFetchedOnceCachedUnderTheDataPathAndReadFromThereLater()
        {
            // The photo is registered before the start, so the download the panel begins at start
            // finds it.
            Service.Files[PhotoUrl] = Photo;
            StartAs(FacebookPlayer());
            // Waits until the material holds a texture that is neither missing nor the default.
            Assert.True(RunUntil(() => panel.ProfilePictureMat.mainTexture != panel.DefaultProfilePic && panel.ProfilePictureMat.mainTexture != null));
            string cached = Application.persistentDataPath + "/ProfilePhoto.jpg";
            // Width 50 comes from the frame size in Photo's header.
            Assert.Equal(50, panel.ProfilePictureMat.mainTexture.width);
            Assert.Equal(Photo, File.ReadAllBytes(cached));
            // Saved() reloads from storage, so this checks that the downloaded flag was persisted.
            Assert.True(Saved().IsPhotoDownloaded);
            Assert.Equal(cached, PGS.CurrentProfile.PhotoPath);

            // Reloading the main menu creates a new panel, which must get the photo from the
            // cached file.
            Application.LoadLevel("mainmenu");
            Host.Step(3);
            panel = GameObject.Find("Profile").GetComponent<ProfileMainMenu>();
            Assert.Equal(40, panel.ProfilePictureMat.mainTexture.height);
            // One request in total shows that the second panel read the file and did not download
            // again.
            Assert.Equal(1, Asked(PhotoUrl));
        }

        [Fact]
        public void OnProfileOpensThePanelAndTheCloseButtonsCloseItUnlessTheDialogIsOpen()
        {
            StartAs(EMailPlayer());
            // Recorder collects the notifications the panel posts, in the order they arrive.
            Recorder recorder = new GameObject("Menu").AddComponent<Recorder>();
            NotificationCentre.AddObserver(recorder, "DisableButtons");
            NotificationCentre.AddObserver(recorder, "EnableButtons");
            int closes = 0;
            ProfileMainMenu.CloseButtonCall += () => closes++;
            // Remembered so the tests can check that closing the panel restores the layer that was
            // current before it opened.
            string menuLayer = GameEngine.CurrentLayer;

            Open();
            Assert.Equal("Profile", GameEngine.CurrentLayer);
            Assert.True(PGS.IsProfileOn);
            // Opening posts only DisableButtons; EnableButtons must wait until the panel closes.
            Assert.Equal(new[] { "DisableButtons" }, recorder.Got);
            Tap("05_ChangeProfile");
            // While the change-profile dialog is open, the close button does nothing and the
            // dialog stays.
            Tap("08_CloseButton");
            Assert.NotNull(GameObject.Find("ProfileDialogBox"));
            Tap("04_Back");
            Assert.Null(GameObject.Find("ProfileDialogBox"));
            // With the dialog gone, close hides the panel, raises CloseButtonCall once, posts
            // EnableButtons and restores the menu layer.
            Tap("08_CloseButton");
            Assert.Null(GameObject.Find("GroupProfileInfo"));
            Assert.Equal(1, closes);
            Assert.Equal(new[] { "DisableButtons", "EnableButtons" }, recorder.Got);
            Assert.Equal(menuLayer, GameEngine.CurrentLayer);

            // The editor's own close button also raises CloseButtonCall and restores the layer.
            OpenEditor();
            Tap("12_CloseButton");
            Assert.Null(GameObject.Find("GroupEditProfileInfo"));
            Assert.Equal(2, closes);
            Assert.Equal(menuLayer, GameEngine.CurrentLayer);
        }

        [Fact]
        public void EditedNamesAreCappedSentToTheServiceKeptAndSaved()
        {
            StartAs(EMailPlayer());
            OpenEditor();
            // Twenty-one characters are typed into the first-name field, and the field keeps only
            // the first fifteen.
            Tap("BGFName");
            Host.TypeText("Alexandra-Maximiliane");
            Host.Step(30);
            string shown = Text("FName");
            // Samples taken before and after a 900 ms pause catch the cursor both shown and
            // hidden. The SortedSet must equal both forms, so the two samples have to differ, and
            // it does not matter which sample had the cursor.
            System.Threading.Thread.Sleep(900);
            Host.Step();
            Assert.Equal(new[] { "Alexandra-Maxim", "Alexandra-Maxim" + PGS.Cursor }, new SortedSet<string> { shown, Text("FName") });
            Type("BGLName", "Smith");
            // With the keyboard still open, Confirm sends both edited names.
            Tap("10_Confirm");

            Assert.Equal(Message("102"), LastAlert);
            Assert.Equal("Alexandra-Maxim", Service.GetAccount("ann@example.com").Firstname);
            Assert.Equal("Smith", Service.GetAccount("ann@example.com").Lastname);
            Assert.Null(GameObject.Find("GroupEditProfileInfo"));
            // After success the editor closes and the panel shows the new names, which are also
            // stored in the service account and in the saved login.
            Assert.Equal("Alexandra-Maxim Smith", Text("ProfileName"));
            Assert.Equal("Smith", Saved().LastName);
            Assert.Equal("Alexandra-Maxim", PGS.CurrentProfile.FirstName);

            Tap("04_EditProfile");
            Type("BGFName", "Zed");
            // Cancel throws away the typed name and returns to the info panel with the previous
            // name.
            Tap("11_Cancel");
            Assert.Equal("Alexandra-Maxim", panel.TMFirstName.text);
            Assert.NotNull(GameObject.Find("GroupProfileInfo"));
        }

        [Fact]
        public void BlankNamesAndARefusedUpdateKeepTheEditorOpen()
        {
            Profile player = EMailPlayer();
            StartAs(player);
            OpenEditor();
            // A single space counts as a blank first name.
            Type("BGFName", " ");
            Tap("10_Confirm");
            Assert.Equal(Message("205"), LastAlert);
            Type("BGFName", "Ann");
            Type("BGLName", string.Empty);
            Tap("10_Confirm");
            Assert.Equal(Message("206"), LastAlert);

            // The service has no account with this id, so it refuses the update. The editor stays
            // open and the saved last name keeps its old value.
            PGS.CurrentProfile.UserID = "999";
            Type("BGLName", "Lee-Ray");
            Tap("10_Confirm");
            Assert.Equal(Message("302"), LastAlert);
            Assert.NotNull(GameObject.Find("GroupEditProfileInfo"));
            Assert.Equal("Lee", Saved().LastName);
        }

        [Fact]
        public void PasswordChangeChecksMatchAndRuleAndCountsOnly103AsDone()
        {
            StartAs(EMailPlayer());
            OpenEditor();
            Type("BGOPassword", "secret1");
            // One asterisk is shown per typed character; the trailing cursor is trimmed before
            // comparing.
            Assert.Equal("*******", Text("OPassword").TrimEnd(PGS.Cursor));
            Type("BGNPassword", "better2");
            Type("BGRTNPassword", "better3");
            // The new passwords differ, which is caught without asking the service.
            Tap("10_Confirm");
            Assert.Equal(Message("217"), LastAlert);
            Assert.NotNull(GameObject.Find("GroupEditProfileInfo"));

            // A wrong old password does reach the service, and the service refuses it.
            Type("BGOPassword", "wrong99");
            Type("BGRTNPassword", "better2");
            Tap("10_Confirm");
            Assert.Equal(Message("201"), LastAlert);
            Assert.NotNull(GameObject.Find("GroupEditProfileInfo"));

            Type("BGOPassword", "secret1");
            Tap("10_Confirm");
            Assert.Equal(Message("103"), LastAlert);
            // The service stores the new password as its MD5 hex.
            Assert.Equal(GameServiceServer.MD5Hex("better2"), Service.GetAccount("ann@example.com").Passcode);
            Assert.Null(GameObject.Find("GroupEditProfileInfo"));

            Tap("04_EditProfile");
            Type("BGOPassword", "better2");
            Type("BGNPassword", "a b");
            Type("BGRTNPassword", "a b");
            Tap("10_Confirm");
            // A password containing a space is rejected locally. Only the wrong-old-password
            // attempt and the successful change were sent, which makes the count two.
            Assert.Equal(Message("216"), LastAlert);
            Assert.Equal(2, Asked("change_password"));
        }

        [Fact]
        public void WithoutNetworkTheAlertSaysSoAndTheEditorStaysOpen()
        {
            StartAs(EMailPlayer());
            OpenEditor();
            // The network is cut after the editor is open, so the check made on Confirm is the one
            // under test.
            Host.InternetReachable = false;
            Type("BGFName", "Anna");
            Tap("10_Confirm");
            Assert.Equal("Internet Connection Not Available", LastAlert);
            Type("BGOPassword", "secret1");
            Type("BGNPassword", "better2");
            Type("BGRTNPassword", "better2");
            Tap("10_Confirm");
            Assert.Equal(2, EtceteraAndroid.Alerts.FindAll(a => a.Message == "Internet Connection Not Available").Count);
            Assert.NotNull(GameObject.Find("GroupEditProfileInfo"));
            // Neither the name edit nor the password change sent a request.
            Assert.Equal(0, Asked("profile_update") + Asked("change_password"));
        }

        [Fact]
        public void ChangeProfileLogsOutSavesAndReopensTheProfileScene()
        {
            StartAs(EMailPlayer());
            Open();
            Tap("05_ChangeProfile");
            Assert.Equal(Message("107"), Text("DialogText"));
            Tap("05_Proceed");
            // The logged-out status is written to storage before the profile scene loads.
            Assert.Equal("logout", Saved().Status);
            Assert.True(RunUntil(() => Application.loadedLevelName == "ProfileUILandscape"));
            Host.Step(2);
            Assert.NotNull(GameObject.Find("06_Log In"));
        }

        [Fact]
        public void GuestSignUpOpensTheSignUpPanel()
        {
            StartAs(new Profile());
            Open();
            // Sign Up takes the guest to the profile scene with the sign-up panel active.
            Tap("06_Sign Up");
            Assert.True(RunUntil(() => Application.loadedLevelName == "ProfileUILandscape"));
            Host.Step(2);
            Assert.NotNull(GameObject.Find("09_Submit"));
        }

        [Theory]
        [InlineData("logout", "", "06_Sign Up,07_Log In", "04_EditProfile,05_ChangeProfile")]
        [InlineData("login", "EMail", "04_EditProfile,05_ChangeProfile", "06_Sign Up,07_Log In")]
        [InlineData("login", "Facebook", "05_ChangeProfile", "04_EditProfile,06_Sign Up,07_Log In")]
        public void ButtonsShownByLoginStateAndRegistrationType(string status, string regType, string shown, string hidden)
        {
            // Each row gives a login state and registration type, followed by the buttons expected
            // to be visible and hidden.
            StartAs(new Profile { Status = status, RegType = regType, UserID = "1", FirstName = "A", LastName = "B" });
            Open();
            foreach (string name in shown.Split(','))
            {
                Assert.NotNull(GameObject.Find(name));
            }
            foreach (string name in hidden.Split(','))
            {
                Assert.Null(GameObject.Find(name));
            }
            // When it is the only account button, change profile sits at x 0; otherwise it sits at
            // 2.5.
            Assert.Equal(regType == "Facebook" ? 0f : 2.5f, panel.ButtonChangeProfile.transform.localPosition.x);
        }

        /// <summary>
        /// The private methods are named after the two notifications it observes; Got keeps them in
        /// the order received.
        /// </summary>
        public class Recorder : MonoBehaviour
        {
            public List<string> Got = new List<string>();

            void DisableButtons()
            {
                Got.Add("DisableButtons");
            }

            void EnableButtons()
            {
                Got.Add("EnableButtons");
            }
        }
    }
}
