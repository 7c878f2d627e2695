/*
 * Drives the profile scene that the first scene opens, tapping and typing through the test Host
 * against a fake game service. The sign-up and log-in tests fill fields in a set order and expect
 * each tap to raise the message for the next check that fails. They check whether the service was
 * asked by matching action names in the recorded request URLs. Successful paths end in the main
 * menu with PGS.CurrentProfile filled from the service account. Other tests cover verification
 * resend, forgotten password, Facebook sign-in, guest play, starting offline, a saved log-in and a
 * service reloaded from its accounts file.
 */
using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The profile scene: sign up, log in, verification, forgotten password, Facebook, guest play, entering the game.</summary>
    public class ProfileTests : GameTest
    {
        /// <summary>Starts the game from its first scene and waits for the profile scene PGS opens (landscape, the start's screen).</summary>
        static void StartGame(string until = "ProfileUILandscape")
        {
            // Tests that expect the profile scene to be skipped pass "mainmenu" as the scene to
            // wait for.
            Application.LoadLevel(Example.Scenes.First);
            Assert.True(RunUntil(() => Application.loadedLevelName == until), "scene " + Application.loadedLevelName);
            Host.Step(2);
        }

        /// <summary>Taps a field, types into the on-screen keyboard, presses Done and lets the screen settle.</summary>
        static void Type(string field, string text)
        {
            Tap(field);
            Host.TypeText(text);
            Host.Step();
            // Done commits the text to the field. The 40 frames let the screen settle before the
            // next tap.
            Host.FinishKeyboard();
            Host.Step(40);
        }

        static string Message(string code)
        {
            return MultilingualManager.GetRegionalText(code, "English").Message;
        }

        static string LastAlert
        {
            get { return EtceteraAndroid.Alerts.Count == 0 ? null : EtceteraAndroid.Alerts[EtceteraAndroid.Alerts.Count - 1].Message; }
        }

        /// <summary>Taps the button and checks the alert it raises shows the message of that code.</summary>
        static void TapExpecting(string button, string code)
        {
            Tap(button);
            Assert.Equal(Message(code), LastAlert);
        }

        bool Asked(string action)
        {
            lock (Service.Requests)
            {
                // The action must be followed by & or end the URL, so an action whose name begins
                // another action's name is not mistaken for it.
                return Service.Requests.Exists(url => url.Contains("Action=" + action + "&") || url.EndsWith("Action=" + action));
            }
        }

        static bool Active(string name)
        {
            // GameObject.Find skips inactive objects, so this reports whether the object is shown.
            return GameObject.Find(name) != null;
        }

        static void LogIn(string email, string password)
        {
            Type("BGEMailLI", email);
            Type("BGPasswordLI", password);
            Tap("06_Log In");
        }

        static void EntersTheGame()
        {
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"), "scene " + Application.loadedLevelName);
        }

        [Fact]
        public void SignUpWithEMailRegistersLogsInAndEntersTheGame()
        {
            StartGame();
            Tap("02_Note");
            Tap("BGFName");
            Host.TypeText("Ann");
            // While the keyboard is open the text may carry a blinking cursor, so only its start
            // is checked; after Done it must equal the name exactly.
            Host.Run(1f);
            TextMesh first = GameObject.Find("FName").GetComponent<TextMesh>();
            Assert.StartsWith("Ann", first.text);
            Host.FinishKeyboard();
            Host.Step(40);
            Assert.Equal("Ann", first.text);
            Type("BGLName", "Lee");
            Type("BGEMail", "ann@example.info"); // a domain ending of four letters
            Tap("BGPassword");
            Host.TypeText("secret1");
            Host.Step();
            // The password field shows one asterisk per character.
            Assert.StartsWith("*******", GameObject.Find("Password").GetComponent<TextMesh>().text);
            Host.FinishKeyboard();
            Host.Step(40);
            Type("BGRetypePassword", "secret1");

            Tap("09_Submit");
            EntersTheGame();
            GameService.Account account = Service.GetAccount("ann@example.info");
            // The account is stored with the entered names, the EMail type and the MD5 hex of the
            // password.
            Assert.Equal(new[] { "Ann", "Lee", "EMail", GameService.GameServiceServer.MD5Hex("secret1") },
                new[] { account.Firstname, account.Lastname, account.ProfileType, account.Passcode });
            Assert.Contains(EtceteraAndroid.Alerts, a => a.Message == Message("101"));
            // After signing in the game sets the status to "LOGIN" in capitals.
            Assert.Equal("LOGIN", PGS.CurrentProfile.Status);
            Assert.Equal(account.UserID, PGS.CurrentProfile.UserID);
            // Sign-up sends authentication, device details and a verification request, and
            // registers exactly one device.
            Assert.True(Asked("authentication") && Asked("device_details") && Asked("user_verification"));
            Assert.Single(account.Devices);
        }

        [Fact]
        public void SignUpChecksTheFieldsInOrderThenAsksTheService()
        {
            // The account already exists, so the final check can only fail at the service, after
            // every local check has passed.
            Service.AddAccount("ann@example.com", "secret1", "Ann", "Lee");
            StartGame();
            Tap("02_Note");
            // Being offline is reported before any field is looked at.
            Host.InternetReachable = false;
            TapExpecting("09_Submit", "300");
            Host.InternetReachable = true;
            TapExpecting("09_Submit", "205");
            // The first pass fills each blank field with a value that fails a later check. Once no
            // field is blank, the taps walk the fields again, and each correction moves the
            // expected code on.
            Type("BGFName", "Abcdefghijklmnop");
            TapExpecting("09_Submit", "206");
            Type("BGLName", "Abcdefghijklmnop");
            TapExpecting("09_Submit", "202");
            Type("BGEMail", "ann@example");
            TapExpecting("09_Submit", "203");
            Type("BGPassword", "abc");
            TapExpecting("09_Submit", "213");
            Type("BGFName", "Ann");
            TapExpecting("09_Submit", "214");
            Type("BGLName", "Lee");
            TapExpecting("09_Submit", "215");
            Type("BGEMail", "ann@example.com");
            TapExpecting("09_Submit", "216");
            Type("BGPassword", "secret1");
            TapExpecting("09_Submit", "217");
            // Nothing has been sent yet: the retyped password is the last local check.
            Assert.False(Asked("check_user"));
            Type("BGRetypePassword", "secret1");
            TapExpecting("09_Submit", "207");
            // The existing e-mail stops the flow before registration, and the scene does not
            // change.
            Assert.False(Asked("registration"));
            Assert.Equal("ProfileUILandscape", Application.loadedLevelName);
        }

        [Fact]
        public void FieldsCapWhatIsTypedAndBlinkTheCursor()
        {
            StartGame();
            Tap("BGEMailLI");
            // Sixty characters are typed into the log-in e-mail, and fifty are kept.
            Host.TypeText(new string('a', 60));
            Host.Step();
            Assert.Equal(50, CreateProfile.EMailID.Length);
            TextMesh email = GameObject.Find("EMailLI").GetComponent<TextMesh>();
            string shown = email.text;
            // The cursor blinks, so the shown text changes after the pause; trimming the
            // underscore leaves exactly the stored value.
            System.Threading.Thread.Sleep(900);
            Host.Step();
            Assert.NotEqual(shown, email.text);
            Assert.Equal(CreateProfile.EMailID, email.text.TrimEnd('_'));
            Tap("BGPasswordLI");
            Host.TypeText(new string('b', 20));
            Host.Step();
            // The password keeps fifteen characters and the first name eighteen.
            Assert.Equal(15, CreateProfile.Password.Length);
            Tap("02_Note");
            Tap("BGFName");
            Host.TypeText(new string('c', 20));
            Host.Step();
            Assert.Equal(18, CreateProfile.FirstName.Length);
        }

        [Fact]
        public void LogInWithEMailTakesTheUsersFieldsAndEntersTheGame()
        {
            GameService.Account account = Service.AddAccount("bob@example.com", "secret1", "Bob", "Ray");
            StartGame();
            // A wrong password raises an alert and leaves the player on the profile scene.
            LogIn("bob@example.com", "wrong12");
            Assert.Equal(Message("201"), LastAlert);
            Assert.Equal("ProfileUILandscape", Application.loadedLevelName);

            LogIn("bob@example.com", "secret1");
            EntersTheGame();
            Assert.Equal(Message("100"), LastAlert);
            Assert.Equal(new[] { account.UserID, "bob@example.com", "Bob", "Ray", "Yes", "EMail", "LOGIN" },
                new[] { PGS.CurrentProfile.UserID, PGS.CurrentProfile.EMailID, PGS.CurrentProfile.FirstName, PGS.CurrentProfile.LastName,
                        PGS.CurrentProfile.IsVerified, PGS.CurrentProfile.RegType, PGS.CurrentProfile.Status });
            // A verified account is not sent a verification request when logging in, and the two
            // attempts still leave one device.
            Assert.False(Asked("user_verification"));
            Assert.Single(account.Devices);

            // EnterTheGame: the login and the player's progress are saved, with the local boards from the config.
            PGS.CurrentProfile = new Profile();
            // Loading the saved login and progress into a cleared profile shows that entering the
            // game wrote both, with one local board per config board.
            Assert.True(PGS.LoadLoginInformation());
            Assert.Equal("bob@example.com", PGS.CurrentProfile.EMailID);
            Assert.True(PGS.LoadPlayerPreferences());
            Assert.Equal(LoadXML.LeaderBoardsInfo.Count, PGS.PlayerProgress.LocalLeaderboards.MyLeaderboards.Count);
            Assert.False(PGS.IsProfileOn);
            Assert.True(PGS.PlayerProgress.IsShowAds);
            // The ad settings are fetched at some point after entering, so the test waits for that
            // request instead of checking once.
            Assert.True(RunUntil(() => Service.Requests.Exists(url => url.Contains("/Adapi"))), "ReadXMLFromWeb reads the ad settings");
        }

        [Fact]
        public void AnAccountInTheServicesFileLogsInAfterTheServiceRestarts()
        {
            // The first service only writes the account to the file and is disposed; the second
            // reads the file, starts, and the game is pointed at it.
            string file = System.IO.Path.Combine(DataPath, "accounts.json");
            string userID;
            using (GameService.GameServiceServer first = new GameService.GameServiceServer(0, file))
                userID = first.AddAccount("bob@example.com", "secret1", "Bob", "Ray").UserID;
            using (GameService.GameServiceServer kept = new GameService.GameServiceServer(0, file))
            {
                kept.Start();
                Example.Program.UseService(kept.ProxyUrl);
                StartGame();
                LogIn("bob@example.com", "secret1");
                EntersTheGame();
                Assert.Equal(new[] { userID, "Bob" }, new[] { PGS.CurrentProfile.UserID, PGS.CurrentProfile.FirstName });
            }
        }

        [Fact]
        public void LogInChecksTheFieldsThenTheService()
        {
            StartGame();
            // Each tap fails one step further: blank e-mail, malformed e-mail, then the password
            // checks.
            TapExpecting("06_Log In", "202");
            Type("BGEMailLI", "bob@example");
            TapExpecting("06_Log In", "203");
            Type("BGPasswordLI", "secret1");
            TapExpecting("06_Log In", "215");
            Type("BGEMailLI", "bob@example.com");
            Type("BGPasswordLI", "abc");
            TapExpecting("06_Log In", "216");
            Type("BGPasswordLI", "secret1");
            // A well-formed but unknown e-mail is reported without an authentication request.
            TapExpecting("06_Log In", "204");
            Assert.False(Asked("authentication"));
        }

        [Fact]
        public void UnverifiedAccountPastItsTimeIsAskedToResendAndStaysOnTheLogIn()
        {
            Service.AddAccount("cy@example.com", "secret1", "Cy", "Tan", verified: false);
            // A zero period makes the unverified account past its verification time straight away.
            Service.VerificationPeriod = TimeSpan.Zero;
            StartGame();
            LogIn("cy@example.com", "secret1");
            Assert.Equal(Message("220"), LastAlert);
            // The alert offers to resend, and the player stays logged out until the account is
            // verified.
            Assert.Equal(new[] { "OK!", "Cancel" }, EtceteraAndroid.OpenAlerts[EtceteraAndroid.OpenAlerts.Count - 1].Buttons);
            Assert.Equal("logout", PGS.CurrentProfile.Status);

            // Pressing OK sends the resend request and keeps the log-in panel open on the profile
            // scene.
            Assert.True(EtceteraAndroid.HostPressAlertButton("OK"));
            Host.Step(2);
            Assert.True(Asked("resend_verifcation"));
            Assert.Equal(Message("109"), LastAlert);
            Assert.True(Active("06_Log In"));
            Assert.Equal("ProfileUILandscape", Application.loadedLevelName);

            // Verified meanwhile: the resend answers 309; the next log-in enters the game.
            LogIn("cy@example.com", "secret1");
            // The account is verified after the alert opens but before OK is pressed, so the
            // resend gets the verified answer and the next log-in succeeds.
            Service.Verify("cy@example.com");
            EtceteraAndroid.HostPressAlertButton("OK");
            Host.Step(2);
            Assert.Equal(Message("309"), LastAlert);
            LogIn("cy@example.com", "secret1");
            EntersTheGame();
            Assert.Equal("Yes", PGS.CurrentProfile.IsVerified);
        }

        [Fact]
        public void ForgotPasswordAsksTheServiceForTheTypedEMail()
        {
            Service.AddAccount("bob@example.com", "secret1", "Bob", "Ray");
            StartGame();
            Type("BGEMailLI", "bob@example");
            // A malformed e-mail and an unknown e-mail are both refused without a forgot-password
            // request; only a known account triggers one.
            TapExpecting("05_ForgetPassword", "215");
            Type("BGEMailLI", "nobody@example.com");
            TapExpecting("05_ForgetPassword", "204");
            Assert.False(Asked("forgot_password"));
            Type("BGEMailLI", "bob@example.com");
            TapExpecting("05_ForgetPassword", "104");
            Assert.True(Asked("forgot_password"));
        }

        [Fact]
        public void FacebookLogInCreatesTheAccountAndEntersTheGame()
        {
            StartGame();
            // With no Facebook user signed in, the button only raises an alert.
            Tap("10_FacebookLogin");
            Assert.Equal(Message("306"), LastAlert);

            // HostSignIn supplies the person the Facebook log-in reads its names and e-mail from.
            FacebookAndroid.HostSignIn(Example.Commands.FacebookPerson("Fay", "Lo", "fay@example.com"));
            Tap("10_FacebookLogin");
            EntersTheGame();
            // The service creates the account with the Facebook type, and the profile takes its
            // names and the photo address from the Facebook person.
            Assert.Equal("Facebook", Service.GetAccount("fay@example.com").ProfileType);
            Assert.Equal(Message("106"), LastAlert);
            Assert.Equal(new[] { "Fay", "Lo", "Facebook", "LOGIN", "http://graph.facebook.example/fbfay/picture" },
                new[] { PGS.CurrentProfile.FirstName, PGS.CurrentProfile.LastName, PGS.CurrentProfile.RegType, PGS.CurrentProfile.Status, PGS.CurrentProfile.PhotoUrl });
        }

        [Theory]
        [InlineData("11_RegisterLetter")]
        [InlineData("10_CloseButton")]
        [InlineData("15_CloseButton")]
        public void GuestPlayEntersTheGameAsTheGuest(string button)
        {
            StartGame();
            // The 15_CloseButton belongs to the sign-up panel, so that panel is opened first.
            if (button == "15_CloseButton")
            {
                Tap("02_Note");
            }
            Tap(button);
            EntersTheGame();
            // A guest never sends device details.
            Assert.Equal(new[] { "Guest", "Guest", "logout" }, new[] { PGS.CurrentProfile.EMailID, PGS.CurrentProfile.RegType, PGS.CurrentProfile.Status });
            Assert.False(Asked("device_details"));
        }

        [Fact]
        public void NoNetworkAtStartEntersAsTheGuest()
        {
            // With no network at start, the profile scene is passed over and the player enters as
            // the guest.
            Host.InternetReachable = false;
            StartGame("mainmenu");
            Assert.Equal("Guest", PGS.CurrentProfile.RegType);
        }

        [Fact]
        public void NoteAndBackSwitchPanelsAndTheLogoOpensTheStudioPage()
        {
            StartGame();
            Assert.True(Active("06_Log In") && !Active("09_Submit"));
            Tap("02_Note");
            Assert.True(Active("09_Submit") && Active("15_CloseButton") && !Active("06_Log In"));
            Tap("08_Back");
            Assert.True(Active("06_Log In") && !Active("09_Submit"));
            Tap("14_GarviZoLogo");
            // The most recently opened URL is the studio page.
            Assert.Equal("http://www.gamestudio.example", Host.OpenedURLs[Host.OpenedURLs.Count - 1]);
        }

        [Fact]
        public void ProfileSavedAsLoggedInEntersAtOnce()
        {
            Service.AddAccount("bob@example.com", "secret1", "Bob", "Ray");
            StartGame();
            LogIn("bob@example.com", "secret1");
            EntersTheGame();
            // Requests made before this point are counted, so the check below looks only at the
            // second start.
            int requests = Service.Requests.Count;

            // Clearing host, load flag and profile makes the second start read the saved login
            // from storage.
            Host.Reset();
            PGS.IsLoadGame = false;
            PGS.CurrentProfile = new Profile();
            StartGame("mainmenu");
            Assert.Equal(new[] { "bob@example.com", "LOGIN" }, new[] { PGS.CurrentProfile.EMailID, PGS.CurrentProfile.Status });
            // A saved logged-in profile enters the main menu without a new authentication request.
            Assert.False(Service.Requests.GetRange(requests, Service.Requests.Count - requests).Exists(url => url.Contains("authentication")));
        }
    }
}
