/*
 * Drives a two-panel login and sign-up screen in a Unity scene. Start localises the labels and
 * then either skips the screen, shows the login panel or shows the sign-up panel. Update turns
 * left clicks into raycasts, and the name of the collider that is hit selects an action. E-mail
 * sign-up and login validate the shared CreateProfile form fields, query _WebServiceManagerBase,
 * and pass success through EnterLogin into EnterTheGame; Facebook login goes through GetCustomInfo
 * and the asynchronous CompletionHandler instead. The guest paths and the successful paths all end
 * in EnterTheGame, which stores the profile in PGS, loads player data and loads PGS.SceneToLoad,
 * while a verification resend is armed by isResendVerification and run by ResendVerification when
 * an alert button is clicked.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using IxlaVel.Gaming.Engine;
using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Being abstract, this class only runs through a subclass attached to a GameObject. All of its
    /// behaviour comes from the Unity messages and event handlers below.
    /// </summary>
    public abstract class _ProfileSettings : MonoBehaviour
    {
        #region Public Fields
        /// <summary>
        /// Update casts its click rays from this camera, so clicks on the panels only resolve
        /// correctly if their colliders lie in front of it within 1000 units.
        /// </summary>
        public Camera ProfileCam;

        /// <summary>
        /// LoginParent and SignUpParent are always switched as a pair in opposite states, so
        /// exactly one panel is active after any panel change in this class.
        /// </summary>
        public GameObject LoginParent;
        public GameObject SignUpParent;
        /// <summary>
        /// Start scales this to (0,0,1) to hide the screen when it skips straight into the game,
        /// and to (1,1,1) to show it. The object stays active either way.
        /// </summary>
        public GameObject ScreenLayout;

        /// <summary>
        /// When false, whichever close button belongs to the panel being shown is deactivated. Only
        /// an explicit true keeps the close buttons visible.
        /// </summary>
        public bool IsCloseButton;

        /// <summary>
        /// Both close objects are optional. They are tested with Unity's object-to-bool conversion
        /// before use, so an unassigned slot is skipped rather than dereferenced.
        /// </summary>
        public GameObject CloseLogin;
        public GameObject CloseCreateProfile;

        //Login Page
        public TextMesh MLLoginTitle;
        /// <summary>
        /// The login and sign-up e-mail and password headings are filled from the same PGS entries
        /// in Start, so a change to one language entry changes both panels.
        /// </summary>
        public TextMesh MLEMailLIHeading;
        public TextMesh MLPasswordLIHeading;
        public TextMesh MLForgetLink;
        public TextMesh MLLoginButton;
        public TextMesh MLORText;
        public TextMesh MLRegisterLaterButton;
        public TextMesh MLNoteText;
        public TextMesh MLFreeSignupLink;

        //Create Profiel Page
        public TextMesh MLSignupTitle;
        public TextMesh MLFirstNameHeading;
        public TextMesh MLLastNameHeading;
        public TextMesh MLEMailSUHeading;
        public TextMesh MLPasswordSUHeading;
        public TextMesh MLRetypePasswordSUHeading;
        public TextMesh MLBackButton;
        public TextMesh MLSubmitButton;
        #endregion
        #region Private Fields
        /// <summary>
        /// This is static, so every instance shares it. It holds the result code of the most recent
        /// web service call and is overwritten by each later call, including the RegisterDevice
        /// call in EnterTheGame.
        /// </summary>
        private static int statusCode;
        /// <summary>
        /// This is shared across instances like statusCode. It normally holds localised alert text
        /// looked up by a code string, but in CompletionHandler it briefly holds the raw code
        /// before being replaced.
        /// </summary>
        private static string message;
        /// <summary>
        /// EnterLogin replaces this with a new dictionary before each login, and LoginUser fills it
        /// by reference with the UserID, EmailID, Firstname, Lastname, datetime and Verified
        /// entries that are read afterwards.
        /// </summary>
        private IDictionary<string, string> data;
        /// <summary>
        /// These are reused for every click instead of being allocated per frame. hit is only
        /// meaningful directly after a successful Physics.Raycast.
        /// </summary>
        private Ray ray;
        private RaycastHit hit;

        /// <summary>
        /// These fields are filled from the flattened Facebook graph response in CompletionHandler
        /// and then copied into PGS.CurrentProfile and into the EnterTheGame call.
        /// </summary>
        private string firstName;
        private string lastName;
        private string email;
        private string photoURL;
        private string photoPath;

        /// <summary>
        /// This is set only by the Facebook button and cleared by FacebookLogInSuccessfull, so a
        /// session-open event that this screen did not request triggers no graph request.
        /// </summary>
        private bool isFacebook;
        /// <summary>
        /// This becomes true after an e-mail sign-up succeeds, just before the automatic login. It
        /// keeps EnterTheGame from showing the welcome-back alert, and EnterLogin resets it after a
        /// successful login.
        /// </summary>
        private bool isSignup;
        /// <summary>
        /// EnterTheGame sets this when an unverified e-mail account is sent back to the login
        /// panel. While it is true, the next alert button click is handled by ResendVerification,
        /// which then clears it.
        /// </summary>
        private bool isResendVerification;
        /// <summary>
        /// This is true only after a successful EnterLogin and false after a 201 login result.
        /// EnterTheGame needs it to be true before it shows the login alert.
        /// </summary>
        private bool isFreshLogin;

        /// <summary>
        /// CompletionHandler only processes graph results while this equals "Facebook". The
        /// Facebook button sets that value, and a successful e-mail login changes it to "EMail".
        /// </summary>
        private string regType = string.Empty;

        /// <summary>
        /// The close-button handler raises this static event before entering as guest, so
        /// subscribers from any object run while this screen is still active.
        /// </summary>
        public static event Action CloseButtonCall;
        #endregion
        #region Public Static Fields
        /// <summary>
        /// The password must be 5 to 15 characters, none of them a plain space. For example,
        /// "abc12" passes, "abcd" fails because it is too short, and "ab c12" fails because of the
        /// space; tabs and other whitespace are not excluded.
        /// </summary>
        public static Regex RGXPassword = new Regex("^[^\\ ]{5,15}$");
        public static Regex RGXEMail = new Regex("^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
        #endregion
        #region Private Methods
        /// <summary>
        /// Subscribes to the Android alert and Facebook session events once per component. This is
        /// separate from the OnEnable/OnDisable pair that manages ResendVerification.
        /// </summary>
        void Awake()
        {
            EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
            FacebookAndroid.init(true);
            FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
            FacebookManager.loginFailedEvent += FacebookLogInFail;
        }

        void Start()
        {
            MyDebug.Log("ProfileSettings::Start => Called");
            // Each localised label takes its text, font and the matching font material from one
            // PGS entry. A TextMesh draws with its renderer's material, so the material must come
            // from the same entry as the font.
            if (PGS.IsMultilingual)
            {
                this.MLLoginTitle.text = PGS.MLDorvaTorLoginTitle.Message;
                this.MLLoginTitle.font = PGS.MLDorvaTorLoginTitle.LanguageFont;
                this.MLLoginTitle.renderer.material = PGS.MLDorvaTorLoginTitle.FontMaterial;

                this.MLEMailLIHeading.text = PGS.MLEMailHeading.Message;
                this.MLEMailLIHeading.font = PGS.MLEMailHeading.LanguageFont;
                this.MLEMailLIHeading.renderer.material = PGS.MLEMailHeading.FontMaterial;

                this.MLPasswordLIHeading.text = PGS.MLPasswordHeading.Message;
                this.MLPasswordLIHeading.font = PGS.MLPasswordHeading.LanguageFont;
                this.MLPasswordLIHeading.renderer.material = PGS.MLPasswordHeading.FontMaterial;

                this.MLForgetLink.text = PGS.MLForgetPasswordLink.Message;
                this.MLForgetLink.font = PGS.MLForgetPasswordLink.LanguageFont;
                this.MLForgetLink.renderer.material = PGS.MLForgetPasswordLink.FontMaterial;

                this.MLLoginButton.text = PGS.MLLoginButton.Message;
                this.MLLoginButton.font = PGS.MLLoginButton.LanguageFont;
                this.MLLoginButton.renderer.material = PGS.MLLoginButton.FontMaterial;

                this.MLORText.text = PGS.MLORText.Message;
                this.MLORText.font = PGS.MLORText.LanguageFont;
                this.MLORText.renderer.material = PGS.MLORText.FontMaterial;

                this.MLRegisterLaterButton.text = PGS.MLRegisterLaterButton.Message;
                this.MLRegisterLaterButton.font = PGS.MLRegisterLaterButton.LanguageFont;
                this.MLRegisterLaterButton.renderer.material = PGS.MLRegisterLaterButton.FontMaterial;

                this.MLNoteText.text = PGS.MLGarviZoPlayerText.Message;
                this.MLNoteText.font = PGS.MLGarviZoPlayerText.LanguageFont;
                this.MLNoteText.renderer.material = PGS.MLGarviZoPlayerText.FontMaterial;

                this.MLFreeSignupLink.text = PGS.MLSignUp4FreeText.Message;
                this.MLFreeSignupLink.font = PGS.MLSignUp4FreeText.LanguageFont;
                this.MLFreeSignupLink.renderer.material = PGS.MLSignUp4FreeText.FontMaterial;

                this.MLSignupTitle.text = PGS.MLCreateProfieTitle.Message;
                this.MLSignupTitle.font = PGS.MLCreateProfieTitle.LanguageFont;
                this.MLSignupTitle.renderer.material = PGS.MLCreateProfieTitle.FontMaterial;

                this.MLFirstNameHeading.text = PGS.MLFirstNameHeading.Message;
                this.MLFirstNameHeading.font = PGS.MLFirstNameHeading.LanguageFont;
                this.MLFirstNameHeading.renderer.material = PGS.MLFirstNameHeading.FontMaterial;

                this.MLLastNameHeading.text = PGS.MLLastNameHeading.Message;
                this.MLLastNameHeading.font = PGS.MLLastNameHeading.LanguageFont;
                this.MLLastNameHeading.renderer.material = PGS.MLLastNameHeading.FontMaterial;


                this.MLEMailSUHeading.text = PGS.MLEMailHeading.Message;
                this.MLEMailSUHeading.font = PGS.MLEMailHeading.LanguageFont;
                this.MLEMailSUHeading.renderer.material = PGS.MLEMailHeading.FontMaterial;

                this.MLPasswordSUHeading.text = PGS.MLPasswordHeading.Message;
                this.MLPasswordSUHeading.font = PGS.MLPasswordHeading.LanguageFont;
                this.MLPasswordSUHeading.renderer.material = PGS.MLPasswordHeading.FontMaterial;

                this.MLRetypePasswordSUHeading.text = PGS.MLRetypePasswordHeading.Message;
                this.MLRetypePasswordSUHeading.font = PGS.MLRetypePasswordHeading.LanguageFont;
                this.MLRetypePasswordSUHeading.renderer.material = PGS.MLRetypePasswordHeading.FontMaterial;

                this.MLBackButton.text = PGS.MLBackButton.Message;
                this.MLBackButton.font = PGS.MLBackButton.LanguageFont;
                this.MLBackButton.renderer.material = PGS.MLBackButton.FontMaterial;

                this.MLSubmitButton.text = PGS.MLSubmitButton.Message;
                this.MLSubmitButton.font = PGS.MLSubmitButton.LanguageFont;
                this.MLSubmitButton.renderer.material = PGS.MLSubmitButton.FontMaterial;
            }

            // A load-game request that is not a profile change skips the screen entirely: the
            // layout is hidden and the stored profile enters the game directly.
            if (PGS.IsLoadGame && !PGS.IsProfileChangeCall)
            {
                ScreenLayout.transform.localScale = new Vector3(0, 0, 1);
                // Restoring IsFBLoaded for a stored Facebook profile makes CompletionHandler
                // return at once if a graph result arrives later.
                if (PGS.CurrentProfile.RegType == "Facebook")
                    PGS.IsFBLoaded = true;
                // The display name is the first and last name joined by one space, so a stored
                // "Ana" and "Lee" give "Ana Lee", with the stored e-mail as the id.
                EnterTheGame(PGS.CurrentProfile.FirstName + " " + PGS.CurrentProfile.LastName, PGS.CurrentProfile.EMailID);
                return;
            }

            // With no connection the player enters as guest. The panel set-up below still runs in
            // this Start after EnterTheGame returns.
            if (GameEngine.IsInternetConnection() == false)
            {
                EnterTheGame("Guest", "Guest");
            }
            else
            {
                ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
            }
            // PGS.IsLoginForScreen being true opens the sign-up panel first; otherwise the login
            // panel opens first.
            if (!PGS.IsLoginForScreen)
            {
                LoginParent.SetActiveRecursively(true);
                SignUpParent.SetActiveRecursively(false);
                if (!IsCloseButton)
                {
                    if (CloseLogin)
                        CloseLogin.SetActiveRecursively(false);
                }
            }
            else
            {
                LoginParent.SetActiveRecursively(false);
                SignUpParent.SetActiveRecursively(true);
                if (CloseCreateProfile)
                {
                    if (!IsCloseButton)
                        CloseCreateProfile.SetActiveRecursively(false);
                }
            }
        }

        void Update()
        {
            // While PGS.IsUIAccess is false all clicks are ignored, so other UI can block this
            // screen's buttons.
            if (!PGS.IsUIAccess)
                return;
            // GetMouseButtonDown is true only in the frame the left button is pressed, so holding
            // the button fires each action only once.
            if (Input.GetMouseButtonDown(0))
            {
                ray = ProfileCam.ScreenPointToRay(Input.mousePosition);

                // Only the first collider hit within 1000 units is used. A collider in front of a
                // button therefore swallows the click.
                if (Physics.Raycast(ray, out hit, 1000f))
                {
                    // Actions are chosen by the exact GameObject name of the hit collider, so
                    // renaming a button object in the scene silently disconnects its action.
                    switch (hit.collider.gameObject.name)
                    {
                        // The Back action stops screen movement, hides the on-screen keyboard, and
                        // returns from the sign-up panel to the login panel.
                        case "08_Back":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                // Casting to object makes this a plain reference check that
                                // bypasses Unity's overloaded null comparison.
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                SignUpParent.SetActiveRecursively(false);
                                LoginParent.SetActiveRecursively(true);
                                if (!IsCloseButton)
                                {
                                    if (CloseLogin)
                                        CloseLogin.SetActiveRecursively(false);
                                }
                                break;
                            }
                        // This handler opens the sign-up panel and records an analytics
                        // "Register"/"Open" event. It clears the shared PGS.FuseAPIData first so
                        // the event carries only this one pair.
                        case "02_Note":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                LoginParent.SetActiveRecursively(false);
                                SignUpParent.SetActiveRecursively(true);
                                PGS.FuseAPIData.Clear();
                                PGS.FuseAPIData.Add("Register", "Open");
                                FuseAPI.RegisterEvent("Profile", PGS.FuseAPIData);
                                if (!IsCloseButton && CloseCreateProfile)
                                {
                                    CloseCreateProfile.SetActiveRecursively(false);
                                }
                                break;
                            }
                        // Both close-button names share one handler, which notifies
                        // CloseButtonCall subscribers and then enters as guest.
                        case "15_CloseButton":
                        case "10_CloseButton":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                if (CloseButtonCall != null)
                                    CloseButtonCall();
                                EnterTheGame("Guest", "Guest");
                                break;
                            }
                        case "09_Submit":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                // The connection check comes first, so with no connection nothing
                                // in the form is validated or changed.
                                if (GameEngine.IsInternetConnection() == false)
                                {
                                    message = MultilingualManager.GetRegionalText("300", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    return;
                                }
                                else
                                {
                                    // Only the sign-up path removes spaces from the e-mail. The
                                    // login path keeps them, and there they make the e-mail regex
                                    // fail.
                                    CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);
                                    // Each character above code 255 is removed, and i-- makes the
                                    // loop re-examine the same index, which now holds the next
                                    // character. For example, "aé€b" becomes "aéb", because é is
                                    // 233 and € is 8364.
                                    for (int i = 0; i < CreateProfile.EMailID.Length; i++)
                                    {
                                        if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
                                            CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
                                    }
                                    for (int i = 0; i < CreateProfile.Password.Length; i++)
                                    {
                                        if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
                                            CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
                                    }
                                    for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
                                    {
                                        if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
                                            CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
                                    }

                                    // The checks run in a fixed order: first name, last name,
                                    // e-mail and password required, then name lengths, e-mail
                                    // format, password format and retype match. Only the first
                                    // failure is reported, each with its own regional text key.
                                    if (String.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("205", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (String.IsNullOrEmpty(CreateProfile.LastName.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("206", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (String.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("202", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (String.IsNullOrEmpty(CreateProfile.Password.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("203", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (CreateProfile.FirstName.Trim().Length > 15)
                                    {
                                        message = MultilingualManager.GetRegionalText("213", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (CreateProfile.LastName.Trim().Length > 15)
                                    {
                                        message = MultilingualManager.GetRegionalText("214", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                                    {
                                        message = MultilingualManager.GetRegionalText("215", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    // The password is matched untrimmed, so a leading or trailing
                                    // space makes it fail rather than being trimmed away.
                                    if (!RGXPassword.IsMatch(CreateProfile.Password))
                                    {
                                        message = MultilingualManager.GetRegionalText("216", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (CreateProfile.Password != CreateProfile.RetypePassword)
                                    {
                                        message = MultilingualManager.GetRegionalText("217", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }

                                    // Only a 204 result from IsUserExists leads to profile
                                    // creation. Any other result, 207 included, shows the regional
                                    // text looked up by that code and stops.
                                    statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
                                    message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;

                                    if (statusCode == 204)
                                    {
                                        // The trimmed form values are sent with the registration
                                        // type "EMail". The localised text for the returned code
                                        // is looked up before the code is tested.
                                        int createStatus = _WebServiceManagerBase.CreateProfile(CreateProfile.FirstName.Trim(),
                                                                                     CreateProfile.LastName.Trim(),
                                                                                     CreateProfile.EMailID.Trim(),
                                                                                     CreateProfile.Password.Trim(), "EMail");
                                        message = MultilingualManager.GetRegionalText(createStatus.ToString(), PGS.Language).Message;
                                        // On 101 the alert is shown and isSignup is set before
                                        // EnterLogin runs, so the new account logs in immediately
                                        // with the same credentials and EnterTheGame skips its
                                        // welcome alert.
                                        if (createStatus == 101)
                                        {
                                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                            isSignup = true;
                                            PGS.FuseAPIData.Clear();
                                            PGS.FuseAPIData.Add("Register", "E-Mail");
                                            FuseAPI.RegisterEvent("Profile", PGS.FuseAPIData);
                                            EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
                                        }
                                        else
                                        {
                                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        }
                                    }
                                    else if (statusCode == 207)
                                    {
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    }
                                    else
                                    {
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    }
                                }
                                break;
                            }
                        // The login path filters all five form fields but only the e-mail and
                        // password are checked and sent. Unlike sign-up, it filters before
                        // checking the connection.
                        case "06_Log In":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                for (int i = 0; i < CreateProfile.EMailID.Length; i++)
                                {
                                    if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
                                        CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
                                }
                                for (int i = 0; i < CreateProfile.Password.Length; i++)
                                {
                                    if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
                                        CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
                                }
                                for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
                                {
                                    if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
                                        CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
                                }

                                for (int i = 0; i < CreateProfile.FirstName.Length; i++)
                                {
                                    if (Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]) > 255)
                                        CreateProfile.FirstName = CreateProfile.FirstName.Remove(i--, 1);
                                }

                                for (int i = 0; i < CreateProfile.LastName.Length; i++)
                                {
                                    if (Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]) > 255)
                                        CreateProfile.LastName = CreateProfile.LastName.Remove(i--, 1);
                                }
                                if (GameEngine.IsInternetConnection() == false)
                                {
                                    message = MultilingualManager.GetRegionalText("300", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    return;
                                }
                                else
                                {
                                    // Emptiness is judged after trimming, but the regex checks
                                    // below use the untrimmed strings, and EnterLogin receives
                                    // trimmed copies.
                                    if (String.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("202", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else if (String.IsNullOrEmpty(CreateProfile.Password.Trim()))
                                    {
                                        message = MultilingualManager.GetRegionalText("203", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                                    {
                                        message = MultilingualManager.GetRegionalText("215", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    if (!RGXPassword.IsMatch(CreateProfile.Password))
                                    {
                                        message = MultilingualManager.GetRegionalText("216", PGS.Language).Message;
                                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                        return;
                                    }
                                    else
                                    {
                                        EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
                                    }
                                }

                                break;
                            }
                        // The Facebook path needs a connection. It arms isFacebook and regType so
                        // that the session event and the graph result are accepted, and it marks
                        // the profile photo as not yet downloaded.
                        case "10_FacebookLogin":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                if (GameEngine.IsInternetConnection() == false)
                                {
                                    message = MultilingualManager.GetRegionalText("300", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    return;
                                }
                                else
                                {
                                    isFacebook = true;
                                    regType = "Facebook";
                                    PGS.CurrentProfile.IsPhotoDownloaded = false;
                                    string[] permissions = new string[] { "email" };
                                    // The login information is saved before the Facebook login
                                    // starts. Any existing Facebook session is then ended before
                                    // the new login is requested with only the "email" read
                                    // permission.
                                    PGS.SaveLoginInformation();
                                    FacebookAndroid.logout();
                                    FacebookAndroid.loginWithReadPermissions(permissions);
                                }
                                break;
                            }
                        // The register-later button enters as guest without checking the
                        // connection.
                        case "11_RegisterLetter":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                CreateProfile.IsMoveScreen = false;
                                if ((object)CreateProfile.OSKeyboard != null)
                                    CreateProfile.OSKeyboard.active = false;
                                EnterTheGame("Guest", "Guest");
                                break;
                            }
                        // Two collider names share the forgot-password handler.
                        case "ForgetPassword":

                        case "05_ForgetPassword":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                if (GameEngine.IsInternetConnection() == false)
                                {
                                    message = MultilingualManager.GetRegionalText("300", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    return;
                                }
                                else if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                                {

                                    message = MultilingualManager.GetRegionalText("215", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    return;
                                }

                                data = new Dictionary<string, string>();
                                // On 207 a password reset is requested and its result text is
                                // shown. On 204 the existence message is shown. Any other code
                                // ends the handler without an alert.
                                statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;

                                if (statusCode == 207)
                                {
                                    statusCode = _WebServiceManagerBase.ForgetPassword(CreateProfile.EMailID.Trim());
                                    message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                }
                                else if (statusCode == 204)
                                {
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                }
                                break;
                            }
                        // Opens an external web page in the device browser.
                        case "14_GarviZoLogo":
                            {
                                _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                                Application.OpenURL("http://www.gamestudio.example");
                                break;
                            }
                    }
                }
            }
        }


        /// <summary>
        /// This handler is subscribed in Awake and has an empty body, so alert clicks have an
        /// effect only through ResendVerification.
        /// </summary>
        void AlertButtonClicked(string button)
        {
        }

        /// <summary>
        /// The graph request is made only when isFacebook was armed by the Facebook button.
        /// Clearing the flag right after means repeated session events start no second request.
        /// </summary>
        void FacebookLogInSuccessfull()
        {
            if (isFacebook)
            {
                // The requested fields include the large picture, and CompletionHandler reads its
                // URL from the nested picture data.
                GetCustomInfo(Prime31.HTTPVerb.GET, "id,email,first_name,last_name,gender,picture.type(large),age_range");
                isFacebook = false;
            }
        }

        /// <summary>
        /// Any Facebook login failure shows the localised text keyed "306". The error itself is not
        /// inspected.
        /// </summary>
        void FacebookLogInFail(Prime31.P31Error error)
        {
            message = MultilingualManager.GetRegionalText("306", PGS.Language).Message;
            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
        }

        /// <summary>
        /// This runs asynchronously when the graph request completes. It proceeds only while
        /// IsFBLoaded is false, which GetCustomInfo sets just before each request.
        /// </summary>
        void CompletionHandler(string error, object result)
        {
            if (PGS.IsFBLoaded)
                return;
            // A graph error shows the same "306" text as a login failure and logs the raw error
            // string.
            if (error != null)
            {
                message = MultilingualManager.GetRegionalText("306", PGS.Language).Message;
                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                MyDebug.Log("ProfileSettings::CompletionHandler => FB Graph Eroor:" + error);
            }
            else
            {
                if (!PGS.IsFBLoaded && this.regType == "Facebook")
                {
                    Dictionary<string, string> userData = new Dictionary<string, string>();
                    Prime31.JsonObject data = (Prime31.JsonObject)result;
                    Prime31.Utils.logObject(result);
                    // The Prime31 result is re-encoded to JSON and parsed again with MiniJSON into
                    // an IDictionary, so that ReGenHashJsonTable can flatten nested objects into
                    // the string dictionary userData.
                    string resultStr = Prime31.Json.encode(result);
                    IDictionary resultData = IxlaVelMiniJSON.Json.Deserialize(resultStr) as IDictionary;
                    GameEngine.ReGenHashJsonTable(resultData, ref userData, string.Empty);
                    Prime31.Utils.logObject(userData);
                    // These keys must all be in the flattened response, because the Dictionary
                    // indexer throws KeyNotFoundException for an absent key. The nested picture
                    // URL is read under "picture:data:url".
                    this.firstName = userData["first_name"];
                    this.lastName = userData["last_name"];
                    this.email = userData["email"];
                    this.photoURL = userData["picture:data:url"];
                    this.photoURL = this.photoURL.Replace("https://", "http://");
                    PGS.CurrentProfile.EMailID = this.email;
                    PGS.CurrentProfile.FirstName = this.firstName;
                    PGS.CurrentProfile.LastName = this.lastName;
                    // Setting RegType to "Facebook" means EnterTheGame skips its e-mail
                    // verification branch for this profile, and the profile is saved before the
                    // server is contacted.
                    PGS.CurrentProfile.IsVerified = "Yes";
                    PGS.CurrentProfile.OS = "Android";
                    PGS.CurrentProfile.RegType = "Facebook";
                    PGS.CurrentProfile.UniqueIDs = new List<string>();
                    PGS.CurrentProfile.Status = "LOGIN";
                    PGS.CurrentProfile.PhotoUrl = photoURL;
                    PGS.SaveLoginInformation();
                    statusCode = _WebServiceManagerBase.IsUserExists(this.email);
                    // When IsUserExists returns 204, a profile is created with an empty password.
                    // When it returns 207, the game is entered directly. Any other result leaves
                    // the screen unchanged with no alert.
                    switch (statusCode)
                    {
                        case 204:
                            statusCode = _WebServiceManagerBase.CreateProfile(this.firstName, this.lastName, this.email, string.Empty, "Facebook");
                            message = statusCode.ToString();
                            if (statusCode == 101)
                            {
                                PGS.FuseAPIData.Clear();
                                PGS.FuseAPIData.Add("Register", "Facebook");
                                FuseAPI.RegisterEvent("Profile", PGS.FuseAPIData);
                                // On creation the UTC time is stored in the "dd-MMM-yyyy HH:mm:ss"
                                // format, and the profile is saved again.
                                PGS.CurrentProfile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
                                PGS.SaveLoginInformation();
                            }
                            // Here 207 is a result of CreateProfile, not of IsUserExists, and it
                            // is treated like 101. Setting IsFBLoaded blocks any further graph
                            // results.
                            if (statusCode == 101 || statusCode == 207)
                            {
                                PGS.IsFBLoaded = true;
                                message = MultilingualManager.GetRegionalText("106", PGS.Language).Message;
                                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                EnterTheGame(this.firstName + " " + this.lastName, this.email);
                            }
                            else
                            {
                                message = statusCode.ToString();
                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;
                                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            break;
                        case 207:
                            message = MultilingualManager.GetRegionalText("106", PGS.Language).Message;
                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                            EnterTheGame(this.firstName + " " + this.lastName, this.email);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The existence check reads the form's e-mail rather than the email parameter. Both
        /// callers pass the trimmed form e-mail, so the two agree.
        /// </summary>
        void EnterLogin(string email, string password)
        {
            data = new Dictionary<string, string>();
            statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
            message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;
            switch (statusCode)
            {
                case 207:
                    {
                        // Only a 207 existence result attempts the login. On 204 the existence
                        // message is shown, and any other code returns silently.
                        int loginStatus = _WebServiceManagerBase.LoginUser(email, password, ref data);
                        message = MultilingualManager.GetRegionalText(loginStatus.ToString(), PGS.Language).Message;
                        if (loginStatus == 100)
                        {
                            // A 100 result copies the server's user data into the profile, so the
                            // dictionary must contain all six keys read here.
                            PGS.CurrentProfile.UserID = data["UserID"];
                            PGS.CurrentProfile.EMailID = data["EmailID"];
                            PGS.CurrentProfile.FirstName = data["Firstname"];
                            PGS.CurrentProfile.LastName = data["Lastname"];
                            PGS.CurrentProfile.CreateTime = data["datetime"];
                            PGS.CurrentProfile.IsVerified = data["Verified"];
                            PGS.CurrentProfile.OS = "Android";
                            PGS.CurrentProfile.RegType = "EMail";
                            PGS.CurrentProfile.Status = "LOGIN";
                            PGS.CurrentProfile.UniqueIDs = new List<string>();
                            this.regType = "EMail";
                            isFreshLogin = true;
                            PGS.SaveLoginInformation();
                            // isSignup is reset only after EnterTheGame returns. That way a login
                            // that follows sign-up still suppresses the welcome alert during the
                            // call.
                            EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
                            isSignup = false;
                        }
                        else if (loginStatus == 201)
                        {
                            isFreshLogin = false;
                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                        }
                        break;
                    }
                case 204:
                    {
                        EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                        break;
                    }
            }
        }

        public void EnterTheGame(string displayName, string id)
        {
            id = id.Replace("@", "+");
            if (id != "Guest")
            {
                if (GameEngine.IsInternetConnection())
                {
                    // Online, the device is registered with the profile e-mail. The result
                    // overwrites statusCode but does not change the flow.
                    statusCode = _WebServiceManagerBase.RegisterDevice(PGS.CurrentProfile.EMailID, PGS.BundleIdentifier, PGS.DeviceToken, PGS.MACAddress, PGS.IPAddress, PGS.Country, PGS.SysLanguage);
                }
                if (PGS.CurrentProfile.RegType == "EMail")
                {
                    int verifyStatus;
                    IDictionary<string, string> verifyData = new Dictionary<string, string>();
                    // The code picks a verification status. A profile whose IsVerified is not "no"
                    // in any letter case counts as 120. An unverified profile is queried online,
                    // or counts as 1 when offline.
                    if (PGS.CurrentProfile.IsVerified.ToLower() == "no")
                    {
                        if (GameEngine.IsInternetConnection())
                        {
                            verifyStatus = _WebServiceManagerBase.IsUserVerified(PGS.CurrentProfile.EMailID, ref verifyData);
                        }
                        else
                            verifyStatus = 1;
                    }
                    else
                        verifyStatus = 120;

                    switch (verifyStatus)
                    {
                        case 120:
                            {
                                PGS.CurrentProfile.IsVerified = "Yes";
                                PGS.SaveLoginInformation();
                                break;
                            }
                        // Only IsUserVerified can produce 220, and only it fills verifyData. When
                        // TimeExceed is not "yes", the break lets the player into the game.
                        case 220:
                            {
                                if (verifyData["TimeExceed"].ToLower() == "yes")
                                {
                                    message = MultilingualManager.GetRegionalText("220", PGS.Language).Message;
                                    // This alert has OK and Cancel buttons, and the armed
                                    // isResendVerification makes ResendVerification act on
                                    // whichever one is clicked.
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!", "Cancel");
                                    PGS.CurrentProfile.Status = "logout";
                                    SignUpParent.SetActiveRecursively(false);
                                    LoginParent.SetActiveRecursively(true);
                                    if (!IsCloseButton)
                                    {
                                        if (CloseLogin)
                                            CloseLogin.SetActiveRecursively(false);
                                    }
                                    isResendVerification = true;
                                    PGS.SaveLoginInformation();
                                    return;
                                }
                                break;
                            }
                        // An unverified profile while offline is logged out and sent back to the
                        // login panel with no alert, but resend is still armed for the next alert
                        // click.
                        case 1:
                            {
                                PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActiveRecursively(false);
                                LoginParent.SetActiveRecursively(true);
                                if (!IsCloseButton)
                                {
                                    if (CloseLogin)
                                        CloseLogin.SetActiveRecursively(false);
                                }
                                isResendVerification = true;
                                PGS.SaveLoginInformation();
                                return;
                            }
                    }
                }
            }
            else
            {
                // A guest gets fixed profile values and is marked "logout", so the welcome alert
                // below is never shown for a guest.
                PGS.CurrentProfile.EMailID = "Guest";
                PGS.CurrentProfile.FirstName = "Guest";
                PGS.CurrentProfile.LastName = string.Empty;
                PGS.CurrentProfile.RegType = "Guest";
                PGS.CurrentProfile.Status = "logout";
            }
            // The welcome alert needs an e-mail profile that is not logged out, a fresh login and
            // no preceding sign-up.
            if (PGS.CurrentProfile.RegType == "EMail" && PGS.CurrentProfile.Status.ToLower() != "logout" && isFreshLogin && !isSignup)
            {
                string message = MultilingualManager.GetRegionalText("100", PGS.Language).Message;
                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
            }

            // The login analytics event carries the registration type: "EMail", "Facebook" or
            // "Guest".
            PGS.FuseAPIData.Clear();
            PGS.FuseAPIData.Add("Login", PGS.CurrentProfile.RegType);
            FuseAPI.RegisterEvent("Profile", PGS.FuseAPIData);
            MyDebug.Log("ProfileSettings::EnterTheGame => Updating Pofile Info");
            // The shared form fields are cleared so the next visit to this screen starts empty.
            CreateProfile.FirstName = string.Empty;
            CreateProfile.LastName = string.Empty;
            CreateProfile.EMailID = string.Empty;
            CreateProfile.Password = string.Empty;
            CreateProfile.RetypePassword = string.Empty;
            PGS.SaveLoginInformation();
            MyDebug.Log("ProfileSettings::EnterTheGame => Save Login Info");
            PGS.IsProfileChangeCall = false;
            MyDebug.Log("ProfileSettings::EnterTheGame => Loading User Info");
            // Player preferences are loaded before the local leaderboard, achievement and mission
            // data is appended and before "UserPrefrenceLoaded" is posted, so listeners see the
            // loaded data.
            PGS.LoadPlayerPreferences();
            MyDebug.Log("ProfileSettings::EnterTheGame => User Info Loaded");
            PGS.PlayerProgress.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
            PGS.PlayerProgress.LocalAchievements.Add(LoadXML.AchievementsInfo);
            PGS.PlayerProgress.LocalMissions.Add(LoadXML.MissionInfo);
            MyDebug.Log("ProfileSettings::EnterTheGame => Leaderboard Info Updated");
            NotificationCentre.PostNotification(this, "UserPrefrenceLoaded");
            MyDebug.Log("ProfileSettings::EnterTheGame => Updating Version Setting");
            PGS.SavePlayerPreferences();
            MyDebug.Log("ProfileSettings::EnterTheGame => Reading Ads Settings");
            // The "ReadXMLFromWeb" notification is posted only when the loaded progress has
            // IsShowAds set.
            if (PGS.PlayerProgress.IsShowAds)
            {
                NotificationCentre.PostNotification(this, "ReadXMLFromWeb");
            }
            MyDebug.Log("ProfileSettings::EnterTheGame => Ads Setting Reading Complete");
            MyDebug.Log("ProfileSettings::EnterTheGame => Updated Player info saved");
            // The screen is marked off before the target scene loads.
            PGS.IsProfileOn = false;
            Application.LoadLevel(PGS.SceneToLoad);
        }

        /// <summary>
        /// Builds a "me?fields=" graph path from the comma-separated field list. IsFBLoaded is
        /// reset first so that CompletionHandler accepts the result.
        /// </summary>
        private void GetCustomInfo(Prime31.HTTPVerb type, string requireData)
        {
            string graphPath = "me?fields=" + requireData;
            PGS.IsFBLoaded = false;
            Facebook.instance.graphRequest(graphPath, type, CompletionHandler);
        }

        /// <summary>
        /// The ResendVerification subscription lasts only while the component is enabled, because
        /// OnDisable removes it.
        /// </summary>
        void OnEnable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
        }

        void OnDisable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
        }

        /// <summary>
        /// This runs on every alert button click but acts only while isResendVerification is armed
        /// by EnterTheGame. A click while it is not armed does nothing.
        /// </summary>
        void ResendVerification(string text)
        {
            if (isResendVerification)
            {
                // Only these four spellings of OK trigger the resend request. Cancel or any other
                // text skips straight to the reset below.
                if (text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
                {
                    if (!String.IsNullOrEmpty(PGS.CurrentProfile.EMailID))
                    {
                        int status = _WebServiceManagerBase.ResendVerification(PGS.CurrentProfile.EMailID);
                        switch (status)
                        {
                            // On 109 or 309 the matching text is shown and the player is returned
                            // to the login panel. The flag is already cleared, so the click on
                            // this new alert is ignored here.
                            case 109:
                                {
                                    message = MultilingualManager.GetRegionalText("109", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    PGS.CurrentProfile.Status = "logout";
                                    SignUpParent.SetActiveRecursively(false);
                                    LoginParent.SetActiveRecursively(true);
                                    if (!IsCloseButton)
                                    {
                                        if (CloseLogin)
                                            CloseLogin.SetActiveRecursively(false);
                                    }
                                    PGS.SaveLoginInformation();
                                    isResendVerification = false;
                                    break;
                                }
                            case 309:
                                {
                                    message = MultilingualManager.GetRegionalText("309", PGS.Language).Message;
                                    EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    PGS.CurrentProfile.Status = "logout";
                                    SignUpParent.SetActiveRecursively(false);
                                    LoginParent.SetActiveRecursively(true);
                                    if (!IsCloseButton)
                                    {
                                        if (CloseLogin)
                                            CloseLogin.SetActiveRecursively(false);
                                    }
                                    PGS.SaveLoginInformation();
                                    isResendVerification = false;
                                    break;
                                }
                            // For any other resend result, the form is cleared and the profile
                            // flags are reset without an alert.
                            default:
                                {
                                    CreateProfile.FirstName = string.Empty;
                                    CreateProfile.LastName = string.Empty;
                                    CreateProfile.EMailID = string.Empty;
                                    CreateProfile.Password = string.Empty;
                                    CreateProfile.RetypePassword = string.Empty;
                                    PGS.SaveLoginInformation();
                                    PGS.IsProfileChangeCall = false;
                                    PGS.IsProfileOn = false;
                                    isResendVerification = false;
                                    break;
                                }

                        }
                    }
                }
                // Once armed, any click ends here: the form is cleared, the information saved and
                // the flags reset. For example, clicking Cancel skips the request, empties all
                // five fields and disarms the resend.
                CreateProfile.FirstName = string.Empty;
                CreateProfile.LastName = string.Empty;
                CreateProfile.EMailID = string.Empty;
                CreateProfile.Password = string.Empty;
                CreateProfile.RetypePassword = string.Empty;
                PGS.SaveLoginInformation();
                PGS.IsProfileChangeCall = false;
                PGS.IsProfileOn = false;
                isResendVerification = false;
            }
        }
        #endregion
    }
}
