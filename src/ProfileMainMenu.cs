/*
 * Drives a touch-driven profile panel: it shows the signed-in user or a guest, lets the user edit
 * first and last name and change password through the on-screen keyboard, and offers log-in,
 * sign-up and switch-profile actions. Start localises the labels, fills the fields and loads the
 * profile photo through the GetPhoto coroutine. Each frame, Update focuses a text field on
 * touch-down and handles buttons on touch-up. It then eases the camera, blinks the cursor and
 * copies keyboard text into the static fields that the Confirm handler later sends to the web
 * service. OnProfile must run before OffProfile, because OffProfile restores the layer that
 * OnProfile saved.
 */
using System;
using System.Collections;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Unity calls Start once and Update every frame; OnProfile and OffProfile are public entry points
/// that show and hide the panel from outside.
/// </summary>
public class ProfileMainMenu : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Used both to turn touch positions into raycasts and as the object slid upward while the
    /// keyboard is open.
    /// </summary>
    public Camera ProfileCam;
    public TextMesh TMFirstName;
    public TextMesh TMLastName;
    /// <summary>
    /// The three password meshes never show the typed characters, only asterisks, the cursor or the
    /// eight-asterisk placeholder.
    /// </summary>
    public TextMesh TMOldPassword;
    public TextMesh TMNewPassword;
    public TextMesh TMRetypePassword;
    public TextMesh TMProfileName;
    public TextMesh TMProfileEmailId;

    public GameObject Profile;
    public GameObject GroupProfileInfo;
    public GameObject GroupEditProfileInfo;
    public GameObject ButtonEditProfile;
    public GameObject ButtonChangeProfile;
    public GameObject ButtonSignUp;
    public GameObject ButtonLogin;
    /// <summary>
    /// Confirmation dialog opened by the change-profile button; while it is active, both close
    /// buttons are ignored.
    /// </summary>
    public GameObject ProfileDialogBox;
    public GameObject PInfoCloseButton;
    public GameObject PInfoEditCloseButton;

    public TextMesh TMDialogBoxText;

    /// <summary>
    /// Shared material whose mainTexture becomes either DefaultProfilePic or the downloaded photo.
    /// </summary>
    public Material ProfilePictureMat;
    public Texture2D DefaultProfilePic;
    /// <summary>
    /// When false, both panel close buttons are hidden each time a profile group is shown.
    /// </summary>
    public bool IsCloseButton;

    /// <summary>
    /// Index 0 styles the placeholder shown in an empty password field, and index 1 styles a field
    /// that is being typed in or holds a value.
    /// </summary>
    public Material[] FontMat = new Material[2];

    // Public variables
    public TextMesh MLEditProfileButton;
    /// <summary>
    /// Filled from the PGS language entries in Start only when PGS.IsMultilingual is set; otherwise
    /// they keep their scene text.
    /// </summary>
    public TextMesh MLChangeProfileButoon;
    public TextMesh MLSignupButton;
    public TextMesh MLLoginButton;
    public TextMesh MLEditProfileTitle;
    public TextMesh MLChangePasswordText;
    public TextMesh MLOldPasswordHeading;
    public TextMesh MLNewPasswordHeading;
    public TextMesh MLRetypePasswordHeading;
    public TextMesh MLConfirmHeading;
    public TextMesh MLCancelHeading;
    public TextMesh MLAlertBackButton;
    public TextMesh MLAlertProceedButton;

    #endregion

    #region Private Variables

    /// <summary>
    /// The mouse-down handler clears all five field flags and then sets at most one, so only one
    /// field takes keyboard input at a time. isMoveScreen asks Update to lift the camera.
    /// </summary>
    private bool isMoveScreen = false,
                 isOldPassword = false, isNewPassword = false, isRetypeNewPassword = false,
                 isFirstName = false, isLastName = false;
    /// <summary>
    /// Reused by both the touch-down and touch-up raycasts in the same frame.
    /// </summary>
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Null until the first field is tapped; each tap opens a fresh keyboard into this same field,
    /// so later checks must guard against null.
    /// </summary>
    private TouchScreenKeyboard keyboard;
    /// <summary>
    /// Time of the last cursor blink toggle; a field tap resets it so the blink restarts from the
    /// tap.
    /// </summary>
    private DateTime cursorDateTime;
    private bool isCursor;
    /// <summary>
    /// Asterisk mask of the password being typed, without the cursor, so the next tap can write it
    /// back and drop the cursor.
    /// </summary>
    private string tempText = string.Empty;
    /// <summary>
    /// Camera local Y that Update eases toward while isMoveScreen is true.
    /// </summary>
    private float camYOffset;
    /// <summary>
    /// Layer in use before OnProfile switched to "Profile"; OffProfile writes it back.
    /// </summary>
    private string lastLayer;

    #endregion

    #region Public Static Variables

    /// <summary>
    /// Static, so these values are shared by every instance and outlive scene loads. A non-empty
    /// FirstName or LastName marks that a name field was touched since Edit Profile was pressed.
    /// </summary>
    public static string FirstName = string.Empty;
    public static string LastName = string.Empty;
    public static string OldPassword = string.Empty;
    public static string NewPassword = string.Empty;
    public static string RetypePassword = string.Empty;
    /// <summary>
    /// Last text shown in an alert or the dialog, and the last web-service status code; Confirm
    /// resets statusCode to -1 before each attempt.
    /// </summary>
    private static string message = string.Empty;
    private static int statusCode = -1;

    /// <summary>
    /// Raised by OffProfile before the panel groups are hidden; the null check there covers the
    /// case with no subscribers.
    /// </summary>
    public static event Action CloseButtonCall;

    #endregion

    #region Start method

    // Use this for initialization
    void Start()
    {


        // Each label takes text, font and font material from its PGS entry so that non-Latin
        // scripts render with a matching font.
        if (PGS.IsMultilingual)
        {
            MLEditProfileButton.text = PGS.MLEditProfileButton.Message;
            MLEditProfileButton.font = PGS.MLEditProfileButton.LanguageFont;
            MLEditProfileButton.renderer.material = PGS.MLEditProfileButton.FontMaterial;

            MLChangeProfileButoon.text = PGS.MLChangeProfileButton.Message;
            MLChangeProfileButoon.font = PGS.MLChangeProfileButton.LanguageFont;
            MLChangeProfileButoon.renderer.material = PGS.MLChangeProfileButton.FontMaterial;

            MLSignupButton.text = PGS.MLSignUpButton.Message;
            MLSignupButton.font = PGS.MLSignUpButton.LanguageFont;
            MLSignupButton.renderer.material = PGS.MLSignUpButton.FontMaterial;

            MLLoginButton.text = PGS.MLLoginButton.Message;
            MLLoginButton.font = PGS.MLLoginButton.LanguageFont;
            MLLoginButton.renderer.material = PGS.MLLoginButton.FontMaterial;

            // The edit title and change-password text reuse the button entries, so they always
            // read the same as the Edit Profile and Change Profile buttons.
            MLEditProfileTitle.text = PGS.MLEditProfileButton.Message;
            MLEditProfileTitle.font = PGS.MLEditProfileButton.LanguageFont;
            MLEditProfileTitle.renderer.material = PGS.MLEditProfileButton.FontMaterial;

            MLChangePasswordText.text = PGS.MLChangeProfileButton.Message;
            MLChangePasswordText.font = PGS.MLChangeProfileButton.LanguageFont;
            MLChangePasswordText.renderer.material = PGS.MLChangeProfileButton.FontMaterial;

            MLOldPasswordHeading.text = PGS.MLCurrentPassword.Message;
            MLOldPasswordHeading.font = PGS.MLCurrentPassword.LanguageFont;
            MLOldPasswordHeading.renderer.material = PGS.MLCurrentPassword.FontMaterial;

            MLNewPasswordHeading.text = PGS.MLNewPassword.Message;
            MLNewPasswordHeading.font = PGS.MLNewPassword.LanguageFont;
            MLNewPasswordHeading.renderer.material = PGS.MLNewPassword.FontMaterial;

            MLRetypePasswordHeading.text = PGS.MLRetypePasswordHeading.Message;
            MLRetypePasswordHeading.font = PGS.MLRetypePasswordHeading.LanguageFont;
            MLRetypePasswordHeading.renderer.material = PGS.MLRetypePasswordHeading.FontMaterial;

            MLConfirmHeading.text = PGS.MLConfirmButton.Message;
            MLConfirmHeading.font = PGS.MLConfirmButton.LanguageFont;
            MLConfirmHeading.renderer.material = PGS.MLConfirmButton.FontMaterial;

            MLCancelHeading.text = PGS.MLCancelButton.Message;
            MLCancelHeading.font = PGS.MLCancelButton.LanguageFont;
            MLCancelHeading.renderer.material = PGS.MLCancelButton.FontMaterial;

            MLAlertBackButton.text = PGS.MLBackButton.Message;
            MLAlertBackButton.font = PGS.MLBackButton.LanguageFont;
            MLAlertBackButton.renderer.material = PGS.MLBackButton.FontMaterial;

            MLAlertProceedButton.text = PGS.MLProceedButton.Message;
            MLAlertProceedButton.font = PGS.MLProceedButton.LanguageFont;
            MLAlertProceedButton.renderer.material = PGS.MLProceedButton.FontMaterial;
        }

        // The dialog starts hidden and is only shown by the change-profile button.
        ProfileDialogBox.SetActiveRecursively(false);

        // Status is compared in lower case, so "Logout" and "LOGOUT" also count as logged out and
        // show "Guest".
        if (PGS.CurrentProfile.Status.ToLower() != "logout")
        {
            TMProfileName.text = PGS.CurrentProfile.FirstName + " " + PGS.CurrentProfile.LastName;
            TMProfileEmailId.text = PGS.CurrentProfile.EMailID;
        }
        else
        {
            TMProfileName.text = "Guest";
            TMProfileEmailId.text = string.Empty;
        }

        // The edit fields are filled from the stored profile whatever the login status, so a guest
        // sees whatever names the profile still holds.
        TMFirstName.text = PGS.CurrentProfile.FirstName;
        TMLastName.text = PGS.CurrentProfile.LastName;

        TouchScreenKeyboard.hideInput = true;

        // Only a Facebook registration that is not logged out fetches a photo; every other case
        // shows the default picture at once.
        if (PGS.CurrentProfile.RegType != "Facebook" || PGS.CurrentProfile.Status.ToLower() == "logout")
        {
            ProfilePictureMat.mainTexture = DefaultProfilePic;
        }
        else
        {
            // Runs as a coroutine so the download does not block Start; the material keeps its
            // current texture until the request finishes.
            StartCoroutine(GetPhoto(PGS.CurrentProfile.PhotoUrl));
        }

    }

    #endregion

    #region Update method

    // Update is called once per frame
    void Update()
    {
        // Touch-down only focuses text fields; all buttons are handled on touch-up further below.
        if (Input.GetMouseButtonDown(0))
        {
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            // Colliders farther than 100 units from the camera are ignored.
            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                string objectName = hit.collider.name;
                // Writing back the plain mask removes the blinking cursor from the field that is
                // losing focus before all flags are cleared.
                if (isOldPassword)
                {
                    TMOldPassword.text = tempText;
                    tempText = string.Empty;
                }
                if (isNewPassword)
                {
                    TMNewPassword.text = tempText;
                    tempText = string.Empty;
                }
                if (isRetypeNewPassword)
                {
                    TMRetypePassword.text = tempText;
                    tempText = string.Empty;
                }
                // Strips the cursor glyph appended while typing from both ends of the name fields,
                // for any tap that hits a collider.
                TMFirstName.text = TMFirstName.text.Trim(PGS.Cursor);
                TMLastName.text = TMLastName.text.Trim(PGS.Cursor);
                // Clearing every flag before the switch means tapping any non-field collider ends
                // editing.
                isFirstName = false; isLastName = false;
                isOldPassword = false; isNewPassword = false; isRetypeNewPassword = false;
                switch (objectName)
                {
                    case "BGFName":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isFirstName = true;
                        // Opens an ASCII keyboard with autocorrection, multiline, secure entry and
                        // alert all off; the password cases below open it with secure entry on.
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        // Seeds the keyboard with the shown name and also copies it into the
                        // static FirstName, which marks the name as touched for the Confirm check.
                        if (!string.IsNullOrEmpty(TMFirstName.text))
                        {
                            keyboard.text = FirstName = TMFirstName.text;
                        }
                        isMoveScreen = true;
                        // Name fields lift the camera by the full CamYKeyboard.
                        camYOffset = PGS.CamYKeyboard;
                        break;
                    case "BGLName":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isLastName = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (!string.IsNullOrEmpty(TMLastName.text))
                        {
                            keyboard.text = LastName = TMLastName.text;
                        }
                        isMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard;
                        break;
                    case "BGOPassword":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isOldPassword = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        // The keyboard opens empty and the field is blanked, so any earlier value
                        // is replaced by what is typed next.
                        TMOldPassword.text = string.Empty;
                        TMOldPassword.gameObject.renderer.material = FontMat[1];
                        isMoveScreen = true;
                        // Password fields lift the camera by CamYKeyboard less CamYOffsetKeyboard.
                        // For example, 3 and 1 give a target of 2.
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        break;
                    case "BGNPassword":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isNewPassword = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        TMNewPassword.text = string.Empty;
                        TMNewPassword.gameObject.renderer.material = FontMat[1];
                        isMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        break;
                    case "BGRTNPassword":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isRetypeNewPassword = true;
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        TMRetypePassword.text = string.Empty;
                        TMRetypePassword.gameObject.renderer.material = FontMat[1];
                        isMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        break;
                }
            }
        }


        if (Input.GetMouseButtonUp(0))
        {
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                // Logs the collider name for every touch-up hit, including hits that match no
                // case.
                MyDebug.Log("ProfileMainMenu:: Update => collider hited: " + hit.collider.name);

                string objectName = hit.collider.name;

                switch (objectName)
                {
                    case "05_ChangeProfile":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        if (PGS.CurrentProfile.Status.ToLower() != "logout")
                        {
                            // The dialog wording differs for a signed-in user and a guest; both
                            // share the same Proceed and Back buttons.
                            message = MultilingualManager.GetRegionalText("107", PGS.Language).Message;
                        }
                        else
                        {
                            message = MultilingualManager.GetRegionalText("108", PGS.Language).Message;
                        }
                        TMDialogBoxText.text = message;
                        ProfileDialogBox.SetActiveRecursively(true);
                        break;

                    case "04_EditProfile":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        // Clearing the statics means Confirm skips the name update unless a name
                        // field is tapped after this point.
                        FirstName = LastName = string.Empty;
                        TMFirstName.text = PGS.CurrentProfile.FirstName;
                        TMLastName.text = PGS.CurrentProfile.LastName;
                        isMoveScreen = false;
                        // Setting active to false hides any keyboard left open from an earlier
                        // edit.
                        if (keyboard != null) { keyboard.active = false; }
                        GroupProfileInfo.SetActiveRecursively(false);
                        GroupEditProfileInfo.SetActiveRecursively(true);
                        if (!IsCloseButton)
                        {
                            PInfoCloseButton.SetActiveRecursively(false);
                            PInfoEditCloseButton.SetActiveRecursively(false);
                        }
                        break;

                    case "11_Cancel":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        TMFirstName.text = PGS.CurrentProfile.FirstName;
                        TMLastName.text = PGS.CurrentProfile.LastName;
                        // Discards typed names by reloading them from the stored profile; password
                        // statics are left as they are.
                        FirstName = LastName = string.Empty;
                        if (keyboard != null) { keyboard.active = false; }
                        GroupEditProfileInfo.SetActiveRecursively(false);
                        GroupProfileInfo.SetActiveRecursively(true);
                        if (!IsCloseButton)
                        {
                            PInfoCloseButton.SetActiveRecursively(false);
                            PInfoEditCloseButton.SetActiveRecursively(false);
                        }
                        // Log-in and sign-up buttons are hidden whenever the info group returns
                        // through Cancel.
                        ButtonLogin.SetActiveRecursively(false);
                        ButtonSignUp.SetActiveRecursively(false);
                        break;

                    case "10_Confirm":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        if (keyboard != null) { keyboard.active = false; }
                        // Stays true unless a failed request or a password mismatch below clears
                        // it; while true, the edit group is closed at the end.
                        bool isChangeProfile = true;
                        statusCode = -1;

                        #region Empty Field Check
                        // Checks the shown text after trimming whitespace. The return leaves
                        // Update for this frame, so camera easing and keyboard polling skip one
                        // frame, and the edit form stays open.
                        if (string.IsNullOrEmpty(TMFirstName.text.Trim()))
                        {
                            message = MultilingualManager.GetRegionalText("205", PGS.Language).Message;
                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                            return;
                        }

                        if (string.IsNullOrEmpty(TMLastName.text.Trim()))
                        {
                            message = MultilingualManager.GetRegionalText("206", PGS.Language).Message;
                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                            return;
                        }

                        #endregion

                        #region First Name and Last Name Validation

                        // Runs the name update only when a name field was tapped during this edit.
                        // Pressing Confirm without touching a name field sends no request, but
                        // lines below still save the shown names.
                        if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
                        {
                            FirstName = TMFirstName.text;
                            LastName = TMLastName.text;
                            #region Validation
                            // Drops every character with a code above 255. The i-- makes the loop
                            // look again at the same index after a removal. For "Ōla", Ō (332) is
                            // removed at i=0, i becomes -1 then 0, and 'l' is checked next, giving
                            // "la".
                            for (int i = 0; i < FirstName.Length; i++)
                            {
                                if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
                                {
                                    FirstName = FirstName.Remove(i--, 1);
                                }
                            }
                            for (int i = 0; i < LastName.Length; i++)
                            {
                                if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
                                {
                                    LastName = LastName.Remove(i--, 1);
                                }
                            }
                            #endregion
                            if (GameEngine.IsInternetConnection())
                            {
                                // Sends the filtered names with the stored e-mail and user id; the
                                // returned code also selects the localised message.
                                statusCode = _WebServiceManagerBase.UpdateProfile(FirstName, LastName, PGS.CurrentProfile.EMailID, PGS.CurrentProfile.UserID);

                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;

                                // Only status 302 keeps the form open; any other returned code
                                // lets the form close.
                                if (statusCode == 302)
                                {
                                    isChangeProfile = false;
                                }

                                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            else
                            {
                                // Offline, no request is made and the form stays open with the
                                // unlocalised message.
                                EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, "Internet Connection Not Available", "OK!");
                                isChangeProfile = false;
                            }

                            // The statics are cleared after the attempt so a second Confirm does
                            // not resend unless a field is tapped again.
                            FirstName = string.Empty;
                            LastName = string.Empty;
                        }

                        if (isChangeProfile)
                        {
                            // Copies the shown text, not the filtered statics, into the stored
                            // profile.
                            PGS.CurrentProfile.FirstName = TMFirstName.text;
                            PGS.CurrentProfile.LastName = TMLastName.text;
                            #region Validation
                            for (int i = 0; i < FirstName.Length; i++)
                            {
                                if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
                                {
                                    FirstName = FirstName.Remove(i--, 1);
                                }
                            }
                            for (int i = 0; i < LastName.Length; i++)
                            {
                                if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
                                {
                                    LastName = LastName.Remove(i--, 1);
                                }
                            }
                            #endregion
                            // Refreshes the header name so the info view matches the saved
                            // profile.
                            TMProfileName.text = PGS.CurrentProfile.FirstName + " " + PGS.CurrentProfile.LastName;
                            // Persists the profile, so the new names survive a restart even
                            // without a web call.
                            PGS.SaveLoginInformation();
                        }

                        #endregion

                        #region Password Validation

                        // The password section runs only when all three password statics hold
                        // text, so names can be saved without touching passwords.
                        if (!string.IsNullOrEmpty(OldPassword) &&
                            !string.IsNullOrEmpty(NewPassword) &&
                            !string.IsNullOrEmpty(RetypePassword))
                        {

                            #region Validation
                            // Applies the same rule as the name loops: characters above code 255
                            // are removed from each password before they are compared or sent.
                            for (int i = 0; i < OldPassword.Length; i++)
                            {
                                if (Convert.ToInt32(OldPassword.ToCharArray()[i]) > 255)
                                {
                                    OldPassword = OldPassword.Remove(i--, 1);
                                }
                            }
                            for (int i = 0; i < NewPassword.Length; i++)
                            {
                                if (Convert.ToInt32(NewPassword.ToCharArray()[i]) > 255)
                                {
                                    NewPassword = NewPassword.Remove(i--, 1);
                                }
                            }
                            for (int i = 0; i < RetypePassword.Length; i++)
                            {
                                if (Convert.ToInt32(RetypePassword.ToCharArray()[i]) > 255)
                                {
                                    RetypePassword = RetypePassword.Remove(i--, 1);
                                }
                            }
                            #endregion
                            // The comparison uses the filtered strings. For example, "abč1" and
                            // "ab1" both become "ab1" and therefore match.
                            if (NewPassword == RetypePassword)
                            {
                                // The new password must match _ProfileSettings.RGXPassword; a
                                // failed match only sets the message for the alert below.
                                if (!_ProfileSettings.RGXPassword.IsMatch(NewPassword))
                                {
                                    message = MultilingualManager.GetRegionalText("216", PGS.Language).Message;
                                }
                                else if (GameEngine.IsInternetConnection())
                                {
                                    statusCode = _WebServiceManagerBase.ChangePassword(PGS.CurrentProfile.EMailID, OldPassword, NewPassword, PGS.CurrentProfile.UserID);
                                    message = MultilingualManager.GetRegionalText(statusCode.ToString(), PGS.Language).Message;
                                    // Only status 103 counts as success and clears the three
                                    // password statics; any other code keeps the edit form open.
                                    if (statusCode != 103)
                                    {
                                        isChangeProfile = false;
                                    }
                                    else
                                    {
                                        OldPassword = string.Empty;
                                        NewPassword = string.Empty;
                                        RetypePassword = string.Empty;
                                    }
                                }
                                else
                                {
                                    message = "Internet Connection Not Available";
                                    isChangeProfile = false;
                                }
                            }
                            else
                            {
                                // A mismatch keeps the form open so the user can retype.
                                isChangeProfile = false;
                                message = MultilingualManager.GetRegionalText("217", PGS.Language).Message;
                            }

                            // A single alert reports the mismatch, pattern, offline or server
                            // result.
                            EtceteraAndroid.showAlert(PGS.MLProfileMessageBoxTitle, message, "OK!");
                        }

                        #endregion

                        // Closes the edit form and clears all five statics, then applies the same
                        // button layout rules that OnProfile uses.
                        if (isChangeProfile)
                        {
                            FirstName = string.Empty;
                            LastName = string.Empty;
                            OldPassword = string.Empty;
                            NewPassword = string.Empty;
                            RetypePassword = string.Empty;
                            GroupEditProfileInfo.SetActiveRecursively(false);
                            GroupProfileInfo.SetActiveRecursively(true);
                            if (!IsCloseButton)
                            {
                                PInfoCloseButton.SetActiveRecursively(false);
                                PInfoEditCloseButton.SetActiveRecursively(false);
                            }
                            if (PGS.CurrentProfile.Status.ToLower() != "logout")
                            {
                                ButtonSignUp.SetActiveRecursively(false);
                                ButtonLogin.SetActiveRecursively(false);
                                // Any registration type other than "EMail" hides Edit Profile and
                                // moves Change Profile to x = 0 in its parent.
                                if (PGS.CurrentProfile.RegType != "EMail")
                                {
                                    ButtonEditProfile.SetActiveRecursively(false);
                                    ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
                                }
                            }
                            else
                            {
                                ButtonEditProfile.SetActiveRecursively(false);
                                ButtonChangeProfile.SetActiveRecursively(false);
                            }
                        }
                        // The change-profile dialog is closed after every Confirm that gets this
                        // far, whatever the outcome.
                        ProfileDialogBox.SetActiveRecursively(false);
                        break;

                    case "05_Proceed":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        // Proceed and Log In set this flag to false, and Sign Up sets it to true;
                        // otherwise the three handlers are the same.
                        PGS.IsLoginForScreen = false;
                        // Marks the user logged out and clears the photo flag, so the next sign-in
                        // downloads a new photo. The saved state is then read after PGS.SceneName
                        // loads.
                        PGS.CurrentProfile.Status = "logout";
                        PGS.IsProfileChangeCall = true;
                        PGS.CurrentProfile.IsPhotoDownloaded = false;
                        PGS.SaveLoginInformation();
                        Application.LoadLevel(PGS.SceneName);
                        break;

                    case "04_Back":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        ProfileDialogBox.SetActiveRecursively(false);
                        break;

                    case "07_Log In":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        PGS.IsLoginForScreen = false;
                        PGS.CurrentProfile.Status = "logout";
                        PGS.IsProfileChangeCall = true;
                        PGS.CurrentProfile.IsPhotoDownloaded = false;
                        PGS.SaveLoginInformation();
                        Application.LoadLevel(PGS.SceneName);
                        break;

                    case "06_Sign Up":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        PGS.IsLoginForScreen = true;
                        PGS.CurrentProfile.Status = "logout";
                        PGS.IsProfileChangeCall = true;
                        PGS.CurrentProfile.IsPhotoDownloaded = false;
                        PGS.SaveLoginInformation();
                        Application.LoadLevel(PGS.SceneName);
                        break;

                    // Both close buttons share one handler. The return ignores them while the
                    // dialog is open and also skips the rest of Update for that frame.
                    case "08_CloseButton":
                    case "12_CloseButton":
                        _SFXController.AudioPlaySFX(PGS.ClickClipNo);
                        if (ProfileDialogBox.active) { return; }
                        if (keyboard != null) { keyboard.active = false; }
                        // OffProfile raises CloseButtonCall and restores the layer saved by
                        // OnProfile.
                        OffProfile();
                        break;
                }
            }
        }

        // Moves the camera a quarter of the remaining distance each frame, so the easing speed
        // depends on frame rate. For example, from 0 toward 2 it steps to 0.5, then 0.875, then
        // about 1.16.
        if (isMoveScreen)
            ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, camYOffset, 0.25f), ProfileCam.transform.localPosition.z);
        else if (!isMoveScreen)
            ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, 0.0f, 0.25f), ProfileCam.transform.localPosition.z);

        #region Cursor
        // The cursor flips visibility every PGS.CURSOR_SPEED seconds.
        if (cursorDateTime.AddSeconds(PGS.CURSOR_SPEED) < DateTime.UtcNow)
        {
            isCursor = !isCursor;
            cursorDateTime = DateTime.UtcNow;
        }
        #endregion

        #region Textbox input
        // A field flag is only set right after TouchScreenKeyboard.Open, so keyboard is non-null
        // whenever one of these checks runs.
        if (isFirstName && keyboard.active)
        {
            // Input is capped at 15 characters by cutting the keyboard's own text. For example, 17
            // typed characters become the first 15.
            if (keyboard.text.Length > 15) { keyboard.text = keyboard.text.Substring(0, 15); }
            FirstName = keyboard.text;
            if (isCursor) { TMFirstName.text = FirstName + PGS.Cursor; }
            else { TMFirstName.text = FirstName; }
        }

        // On done, the name is committed without the cursor and the camera is released.
        if (isFirstName && keyboard.done)
        {
            string text = keyboard.text;
            TMFirstName.text = text;
            FirstName = text;
            isFirstName = false; isMoveScreen = false;
        }

        if (isLastName && keyboard.active)
        {
            if (keyboard.text.Length > 15) { keyboard.text = keyboard.text.Substring(0, 15); }
            LastName = keyboard.text;
            if (isCursor) { TMLastName.text = LastName + PGS.Cursor; }
            else { TMLastName.text = LastName; }
        }

        if (isLastName && keyboard.done)
        {
            string text = keyboard.text;
            TMLastName.text = text;
            LastName = text;
            isLastName = false; isMoveScreen = false;
        }

        // The mask is rebuilt from scratch each frame, one asterisk per typed character. For
        // example, "abc" shows "***", with the cursor added on alternate blinks.
        if (isOldPassword && keyboard.active)
        {
            TMOldPassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15) { keyboard.text = keyboard.text.Substring(0, 15); }
            OldPassword = keyboard.text;
            for (int i = 0; i < OldPassword.Length; i++)
            {
                tempText += "*";
            }
            if (isCursor) { TMOldPassword.text = tempText + PGS.Cursor; }
            else { TMOldPassword.text = tempText; }
        }

        // If the keyboard closes empty, the field shows the eight-asterisk placeholder in
        // FontMat[0]; otherwise the mask stays in FontMat[1].
        if (isOldPassword && keyboard.done)
        {
            OldPassword = keyboard.text;
            TMOldPassword.text = TMOldPassword.text.Trim(PGS.Cursor);
            isOldPassword = false; isMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                TMOldPassword.text = "********";
                TMOldPassword.gameObject.renderer.material = FontMat[0];
            }
            else { TMOldPassword.gameObject.renderer.material = FontMat[1]; }
        }

        // Same masking and 15-character cap as the old-password field, writing into NewPassword.
        if (isNewPassword && keyboard.active)
        {
            TMNewPassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15) { keyboard.text = keyboard.text.Substring(0, 15); }
            NewPassword = keyboard.text;
            for (int i = 0; i < NewPassword.Length; i++)
            {
                tempText += "*";
            }
            if (isCursor) { TMNewPassword.text = tempText + PGS.Cursor; }
            else { TMNewPassword.text = tempText; }
        }

        if (isNewPassword && keyboard.done)
        {
            NewPassword = keyboard.text;
            TMNewPassword.text = TMNewPassword.text.Trim(PGS.Cursor);
            isNewPassword = false; isMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                TMNewPassword.text = "********";
                TMNewPassword.gameObject.renderer.material = FontMat[0];
            }
            else { TMNewPassword.gameObject.renderer.material = FontMat[1]; }
        }

        // Same masking and 15-character cap, writing into RetypePassword, which Confirm compares
        // with NewPassword.
        if (isRetypeNewPassword && keyboard.active)
        {
            TMRetypePassword.text = string.Empty;
            tempText = string.Empty;
            if (keyboard.text.Length > 15) { keyboard.text = keyboard.text.Substring(0, 15); }
            RetypePassword = keyboard.text;
            for (int i = 0; i < RetypePassword.Length; i++)
            {
                tempText += "*";
            }
            if (isCursor) { TMRetypePassword.text = tempText + PGS.Cursor; }
            else { TMRetypePassword.text = tempText; }
        }

        if (isRetypeNewPassword && keyboard.done)
        {
            RetypePassword = keyboard.text;
            TMRetypePassword.text = TMRetypePassword.text.Trim(PGS.Cursor);
            isRetypeNewPassword = false; isMoveScreen = false;
            if (string.IsNullOrEmpty(keyboard.text))
            {
                TMRetypePassword.text = "********";
                TMRetypePassword.gameObject.renderer.material = FontMat[0];
            }
            else { TMRetypePassword.gameObject.renderer.material = FontMat[1]; }
        }
        #endregion

        // A keyboard closed by any route, not only done, sends the camera back down; the field
        // flags are left as they are.
        if (keyboard != null && !keyboard.active) { isMoveScreen = false; }

    }
    #endregion

    #region Custom Methods

    /// <summary>
    /// Hides every panel group and the dialog, clears PGS.IsProfileOn, and posts "EnableButtons" so
    /// the buttons disabled by OnProfile respond again.
    /// </summary>
    public void OffProfile()
    {
        if (CloseButtonCall != null)
        {
            CloseButtonCall();
        }

        GroupProfileInfo.SetActiveRecursively(false);
        GroupEditProfileInfo.SetActiveRecursively(false);
        ProfileDialogBox.SetActiveRecursively(false);
        PGS.IsProfileOn = false;
        NotificationCentre.PostNotification(new Notification(this, "EnableButtons"));
        // Restores the layer saved by OnProfile; without an earlier OnProfile call on this
        // instance, lastLayer is still unset.
        GameEngine.CurrentLayer = lastLayer;
    }

    /// <summary>
    /// Opens the info view, switches to the "Profile" layer and posts "DisableButtons". Buttons are
    /// shown or hidden by login status and registration type.
    /// </summary>
    public void OnProfile()
    {
        PGS.IsProfileOn = true;
        // The current layer is saved before it is replaced so that OffProfile can return to it.
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Profile";
        NotificationCentre.PostNotification(new Notification(this, "DisableButtons"));
        GroupProfileInfo.SetActiveRecursively(true);
        if (!IsCloseButton)
        {
            PInfoCloseButton.SetActiveRecursively(false);
            PInfoEditCloseButton.SetActiveRecursively(false);
        }
        if (PGS.CurrentProfile.Status.ToLower() != "logout")
        {
            TMProfileName.text = PGS.CurrentProfile.FirstName + " " + PGS.CurrentProfile.LastName;
            TMProfileEmailId.text = PGS.CurrentProfile.EMailID;
            ButtonSignUp.SetActiveRecursively(false);
            ButtonLogin.SetActiveRecursively(false);
            if (PGS.CurrentProfile.RegType != "EMail")
            {
                ButtonEditProfile.SetActiveRecursively(false);
                ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
            }
        }
        else
        {
            // A guest sees no edit or change-profile buttons; log-in and sign-up stay as the scene
            // left them.
            TMProfileName.text = "Guest";
            TMProfileEmailId.text = string.Empty;
            ButtonEditProfile.SetActiveRecursively(false);
            ButtonChangeProfile.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Downloads the photo once per sign-in and caches it in persistentDataPath. Later calls skip
    /// the network and load the cached file, so PhotoPath must still exist when IsPhotoDownloaded
    /// is true.
    /// </summary>
    public IEnumerator GetPhoto(string url)
    {
        if (!PGS.CurrentProfile.IsPhotoDownloaded)
        {
            WWW www = new WWW(url);
            yield return www;
            // An empty error string means the request succeeded; on failure only a log line is
            // written and the current texture stays.
            if (string.IsNullOrEmpty(www.error))
            {
                // The bytes are written to a fixed file name, so each download overwrites the
                // previous photo, and the profile records path, url and the downloaded flag before
                // saving.
                File.WriteAllBytes(Application.persistentDataPath + "/ProfilePhoto.jpg", www.bytes);
                PGS.CurrentProfile.PhotoPath = Application.persistentDataPath + "/ProfilePhoto.jpg";
                PGS.CurrentProfile.PhotoUrl = url;
                PGS.CurrentProfile.IsPhotoDownloaded = true;
                PGS.SaveLoginInformation();
                // A 0×0 texture is enough because LoadImage resizes it to the decoded image.
                Texture2D tex = new Texture2D(0, 0);
                byte[] imageData = File.ReadAllBytes(PGS.CurrentProfile.PhotoPath);
                if (imageData != null)
                {
                    tex.LoadImage(imageData);
                    ProfilePictureMat.mainTexture = tex;
                }
            }
            else
            {
                MyDebug.Log("ProfileMainMenu::GetPhoto => Error: " + www.error);
            }
            // Disposed after both outcomes to release the request's resources.
            www.Dispose();
        }
        else
        {
            // The cached path reads the file saved by an earlier download without checking that it
            // exists.
            Texture2D tex = new Texture2D(0, 0);
            byte[] imageData = File.ReadAllBytes(PGS.CurrentProfile.PhotoPath);
            if (imageData != null)
            {
                tex.LoadImage(imageData);
                ProfilePictureMat.mainTexture = tex;
            }
        }
    }

    #endregion

}
