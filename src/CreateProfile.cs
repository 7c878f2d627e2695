/*
 * Handles input for two groups of 3D TextMesh form fields: the SU group (first name, last name,
 * email, password, retype password) and the LI group (email, password). A mouse-down is raycast
 * from ProfileCam, and the name of the hit collider picks a field and opens a TouchScreenKeyboard
 * for it. On each later frame, Update copies the keyboard text into that field with a blinking
 * cursor and masks password text with asterisks. When the keyboard is done, the field is left
 * holding either the entered text or a placeholder. While a field is edited, the object slides on
 * local Y toward a keyboard offset, then eases back to 0.
 */
using System;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class CreateProfile : MonoBehaviour
{
    /// <summary>
    /// These hold the values typed so far and are shared by every instance. The email and password
    /// fields of both groups write into the same EMailID and Password strings.
    /// </summary>
    public static string FirstName = string.Empty;
    public static string LastName = string.Empty;
    public static string EMailID = string.Empty;
    public static string Password = string.Empty;
    public static string RetypePassword = string.Empty;
    /// <summary>
    /// Set when a field is tapped. It is cleared when that field's keyboard is done, or on any
    /// frame where the keyboard is not active. Update uses it to choose whether to slide toward
    /// camYOffset or back toward 0.
    /// </summary>
    public static bool IsMoveScreen = false;

    public Camera ProfileCam;
    /// <summary>
    /// The shown text also serves as state: a field whose text equals its placeholder is treated as
    /// empty when it is tapped again.
    /// </summary>
    public TextMesh FirstNameSU, LastNameSU, EMailIDSU, PasswordSU, RetypePasswordSU;
    public TextMesh EMailIDLI, PasswordLI;

    /// <summary>
    /// Index 0 is the material for placeholder or empty fields and index 1 for active or filled
    /// fields, so the array needs at least two entries.
    /// </summary>
    public Material[] FontMat;
    /// <summary>
    /// Stays null until the first field is tapped. The per-field checks below are reached only
    /// after a tap has set a flag, and the final check tests for null.
    /// </summary>
    public static TouchScreenKeyboard OSKeyboard;

    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Holds the asterisk mask of the password being typed. The next click uses it to leave the
    /// mask, without its cursor, in the field being left.
    /// </summary>
    private string tempText = string.Empty;
    /// <summary>
    /// At most one of these is true at a time, because every click that hits a collider clears them
    /// all before the switch sets one.
    /// </summary>
    private bool isFirstNameSU = false, isLastNameSU = false, isEMailIDSU = false, isPasswordSU = false, isRetypePasswordSU = false;
    private bool isEMailIDLI = false, isPasswordLI = false;
    /// <summary>
    /// Time of the last cursor blink toggle. Tapping a field resets it so the blink starts a fresh
    /// interval.
    /// </summary>
    private DateTime cursorDateTime;
    private bool isCursor = false;

    /// <summary>
    /// Target local Y for the slide while the keyboard is up.
    /// </summary>
    float camYOffset;

    private void Start()
    {
        // Unity's hideInput set to false keeps the keyboard's own text input line visible above
        // the keyboard.
        TouchScreenKeyboard.hideInput = false;
    }

    private void Update()
    {
        // While PGS.IsUIAccess is false nothing runs, including the slide, the cursor blink and
        // the keyboard sync.
        if (!PGS.IsUIAccess)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // Rays reach 100 units. A click that hits no collider leaves the current field and
            // keyboard untouched.
            ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100))
            {
                string name = hit.collider.name;

                // Finishes the password field being left. If nothing was typed, tempText is empty
                // and the "********" placeholder returns with FontMat[0]. Otherwise the bare mask
                // is shown, so a typed "abc" shows "***" with the cursor dropped.
                if (isPasswordSU)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        PasswordSU.gameObject.renderer.material = FontMat[0];
                        PasswordSU.text = "********";
                    }
                    else
                        PasswordSU.text = tempText;

                    tempText = string.Empty;
                }

                if (isRetypePasswordSU)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        RetypePasswordSU.gameObject.renderer.material = FontMat[0];
                        RetypePasswordSU.text = "********";
                    }
                    else
                        RetypePasswordSU.text = tempText;

                    tempText = string.Empty;
                }

                if (isPasswordLI)
                {
                    if (string.IsNullOrEmpty(tempText))
                    {
                        PasswordLI.gameObject.renderer.material = FontMat[0];
                        PasswordLI.text = "********";
                    }
                    else
                        PasswordLI.text = tempText;

                    tempText = string.Empty;
                }

                // Strips PGS.Cursor from both ends of each text field and puts back the
                // placeholder if nothing remains, so no cursor is left behind when focus moves.
                FirstNameSU.text = FirstNameSU.text.Trim(PGS.Cursor);
                if (string.IsNullOrEmpty(FirstNameSU.text))
                {
                    FirstNameSU.gameObject.renderer.material = FontMat[0];
                    FirstNameSU.text = "FIRST NAME";
                }

                LastNameSU.text = LastNameSU.text.Trim(PGS.Cursor);
                if (string.IsNullOrEmpty(LastNameSU.text))
                {
                    LastNameSU.gameObject.renderer.material = FontMat[0];
                    LastNameSU.text = "LAST NAME";
                }

                EMailIDLI.text = EMailIDLI.text.Trim(PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDLI.text))
                {
                    EMailIDLI.gameObject.renderer.material = FontMat[0];
                    EMailIDLI.text = "VALID EMAIL ID";
                }

                EMailIDSU.text = EMailIDSU.text.Trim(PGS.Cursor);
                if (string.IsNullOrEmpty(EMailIDSU.text))
                {
                    EMailIDSU.gameObject.renderer.material = FontMat[0];
                    EMailIDSU.text = "VALID EMAIL ID";
                }

                // All flags are cleared, so a hit on any collider not matched below ends editing
                // for this component.
                isFirstNameSU = false;
                isLastNameSU = false;
                isEMailIDSU = false;
                isPasswordSU = false;
                isRetypePasswordSU = false;
                isPasswordLI = false;
                isEMailIDLI = false;

                // The collider name decides which field becomes active. Names not listed leave
                // every flag false.
                switch (name)
                {
                    case "BGFName":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isFirstNameSU = true;
                        // The keyboard opens empty, with no autocorrection, single line and not
                        // secure. The password cases below pass secure as true instead.
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        // The keyboard is seeded with the current value unless the field shows its
                        // placeholder, so editing continues from the existing text.
                        if (FirstNameSU.text == "FIRST NAME")
                            OSKeyboard.text = FirstName = string.Empty;
                        else
                            OSKeyboard.text = FirstName = FirstNameSU.text;
                        FirstNameSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        // Name fields and the LI fields use CamYKeyboard. The SU email and
                        // password fields use CamYKeyboard minus CamYOffsetKeyboard; with 3 and 1
                        // these would be 3 and 2.
                        camYOffset = PGS.CamYKeyboard;
                        break;

                    case "BGLName":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isLastNameSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
                        if (LastNameSU.text == "LAST NAME")
                            OSKeyboard.text = LastName = string.Empty;
                        else
                            OSKeyboard.text = LastName = LastNameSU.text;
                        LastNameSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard;
                        break;

                    case "BGEMail":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDSU.text == "VALID EMAIL ID")
                            OSKeyboard.text = EMailID = string.Empty;
                        else
                            OSKeyboard.text = EMailID = EMailIDSU.text;
                        EMailIDSU.gameObject.renderer.material = FontMat[1];
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        IsMoveScreen = true;
                        break;

                    case "BGPassword":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordSU = true;
                        // Password fields are cleared and the keyboard is not seeded, so
                        // re-editing a password means typing it again in full.
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordSU.text = string.Empty;
                        PasswordSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        break;

                    case "BGRetypePassword":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isRetypePasswordSU = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        RetypePasswordSU.text = string.Empty;
                        RetypePasswordSU.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
                        break;

                    case "BGEMailLI":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isEMailIDLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.EmailAddress, false, false, false, false);
                        if (EMailIDLI.text == "VALID EMAIL ID")
                            OSKeyboard.text = EMailID = string.Empty;
                        else
                            OSKeyboard.text = EMailID = EMailIDLI.text;
                        EMailIDLI.gameObject.renderer.material = FontMat[1];
                        camYOffset = PGS.CamYKeyboard;
                        IsMoveScreen = true;
                        break;

                    case "BGPasswordLI":
                        _SFXController.AudioPlaySFX(PGS.TouchClipNo);
                        cursorDateTime = DateTime.UtcNow;
                        isPasswordLI = true;
                        OSKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
                        PasswordLI.text = string.Empty;
                        PasswordLI.gameObject.renderer.material = FontMat[1];
                        IsMoveScreen = true;
                        camYOffset = PGS.CamYKeyboard;
                        break;
                }
            }
        }

        if (IsMoveScreen)
        {
            // Each frame covers 20% of the remaining distance. Going from 0 toward 5, Y reads 1,
            // 1.8, 2.44 and so on, so the speed depends on frame rate.
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, camYOffset, 0.200F), transform.localPosition.z);
        }
        else if (!IsMoveScreen)
        {
            // When no field is being edited, the object eases back toward local Y 0 by the same
            // 20% per frame.
            if (transform.localPosition.y != 0f)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0f, 0.200F), transform.localPosition.z);
            }
        }


        // isCursor flips every PGS.CURSOR_SPEED seconds. The active field appends PGS.Cursor only
        // while it is true, which makes the cursor blink.
        if (cursorDateTime.AddSeconds(PGS.CURSOR_SPEED) < DateTime.UtcNow)
        {
            isCursor = !isCursor;
            cursorDateTime = DateTime.UtcNow;
        }


        // While the keyboard is active, the field is left-aligned and mirrors the keyboard text
        // plus the cursor on alternate phases.
        if (isFirstNameSU && OSKeyboard.active)
        {
            FirstNameSU.alignment = TextAlignment.Left;
            FirstNameSU.anchor = TextAnchor.MiddleLeft;
            // Writing the cut text back into the keyboard caps first and last names at 18
            // characters; a 20-character entry keeps its first 18.
            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }
            FirstNameSU.renderer.material = FontMat[1];
            FirstName = OSKeyboard.text;
            if (!isCursor)
                FirstNameSU.text = FirstName;
            else
                FirstNameSU.text = FirstName + PGS.Cursor;
        }

        // On completion, the text is committed without a cursor, editing ends and the slide back
        // begins. An empty result brings back the placeholder and FontMat[0].
        if (isFirstNameSU && OSKeyboard.done)
        {
            string str = OSKeyboard.text;
            FirstNameSU.text = str;
            FirstName = str;
            isFirstNameSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                FirstNameSU.text = "FIRST NAME";
                FirstNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
                FirstNameSU.gameObject.renderer.material = FontMat[1];
        }


        if (isLastNameSU && OSKeyboard.active)
        {
            LastNameSU.alignment = TextAlignment.Left;
            LastNameSU.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 18)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 18);
            }
            LastNameSU.renderer.material = FontMat[1];
            LastName = OSKeyboard.text;
            if (!isCursor)
                LastNameSU.text = LastName;
            else
                LastNameSU.text = LastName + PGS.Cursor;
        }

        if (isLastNameSU && OSKeyboard.done)
        {
            string str = OSKeyboard.text;
            LastNameSU.text = str;
            LastName = str;
            isLastNameSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                LastNameSU.text = "LAST NAME";
                LastNameSU.gameObject.renderer.material = FontMat[0];
            }
            else
                LastNameSU.gameObject.renderer.material = FontMat[1];
        }


        // Same flow as the name fields, but email text is capped at 50 characters.
        if (isEMailIDSU && OSKeyboard.active)
        {
            EMailIDSU.alignment = TextAlignment.Left;
            EMailIDSU.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }
            EMailIDSU.renderer.material = FontMat[1];
            EMailID = OSKeyboard.text;
            if (!isCursor)
                EMailIDSU.text = EMailID;
            else
                EMailIDSU.text = EMailID + PGS.Cursor;
        }

        if (isEMailIDSU && OSKeyboard.done)
        {
            string str = OSKeyboard.text;
            EMailIDSU.text = str;
            EMailID = str;
            isEMailIDSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDSU.text = "VALID EMAIL ID";
                EMailIDSU.gameObject.renderer.material = FontMat[0];
            }
            else
                EMailIDSU.gameObject.renderer.material = FontMat[1];
        }

        // Password text is capped at 15 characters and stored in Password. The field only ever
        // shows one asterisk per character.
        if (isPasswordSU && OSKeyboard.active)
        {
            PasswordSU.alignment = TextAlignment.Left;
            PasswordSU.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            Password = OSKeyboard.text;
            PasswordSU.text = string.Empty;
            tempText = string.Empty;
            // Rebuilds the mask every frame from the current length, so "secret" gives "******".
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }
            if (!isCursor)
                PasswordSU.text = tempText;
            else
                PasswordSU.text = tempText + PGS.Cursor;
        }

        // On completion, the real text is kept in Password and the cursor is trimmed off the shown
        // mask. An empty entry brings back the "********" placeholder with FontMat[0].
        if (isPasswordSU && OSKeyboard.done)
        {
            Password = OSKeyboard.text;
            PasswordSU.text = PasswordSU.text.Trim(PGS.Cursor);
            isPasswordSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordSU.text = "********";
                PasswordSU.renderer.material = FontMat[0];
            }
            else
                PasswordSU.renderer.material = FontMat[1];
        }


        if (isRetypePasswordSU && OSKeyboard.active)
        {
            RetypePasswordSU.alignment = TextAlignment.Left;
            RetypePasswordSU.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            RetypePassword = OSKeyboard.text;
            RetypePasswordSU.text = string.Empty;
            tempText = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }
            if (!isCursor)
                RetypePasswordSU.text = tempText;
            else
                RetypePasswordSU.text = tempText + PGS.Cursor;
        }

        if (isRetypePasswordSU && OSKeyboard.done)
        {
            RetypePassword = OSKeyboard.text;
            RetypePasswordSU.text = RetypePasswordSU.text.Trim(PGS.Cursor);
            isRetypePasswordSU = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                RetypePasswordSU.text = "********";
                RetypePasswordSU.renderer.material = FontMat[0];
            }
            else
                RetypePasswordSU.renderer.material = FontMat[1];
        }


        // The LI email field follows the SU email flow with the same 50-character cap, writing to
        // the shared EMailID.
        if (isEMailIDLI && OSKeyboard.active)
        {
            EMailIDLI.alignment = TextAlignment.Left;
            EMailIDLI.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 50)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 50);
            }
            EMailIDLI.renderer.material = FontMat[1];
            EMailIDLI.text = EMailID = OSKeyboard.text;
            if (!isCursor)
                EMailIDLI.text = EMailID;
            else
                EMailIDLI.text = EMailID + PGS.Cursor;
        }

        if (isEMailIDLI && OSKeyboard.done)
        {
            string str = OSKeyboard.text;
            EMailIDLI.text = str;
            EMailID = str;
            isEMailIDLI = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                EMailIDLI.text = "VALID EMAIL ID";
                EMailIDLI.gameObject.renderer.material = FontMat[0];
            }
            else
                EMailIDLI.gameObject.renderer.material = FontMat[1];
        }


        // The LI password field follows the SU password flow and writes the same shared Password
        // string.
        if (isPasswordLI && OSKeyboard.active)
        {
            PasswordLI.alignment = TextAlignment.Left;
            PasswordLI.anchor = TextAnchor.MiddleLeft;
            if (OSKeyboard.text.Length > 15)
            {
                OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
            }
            Password = OSKeyboard.text;
            PasswordLI.text = string.Empty;
            tempText = string.Empty;
            for (int i = 0; i < OSKeyboard.text.Length; i++)
            {
                tempText += "*";
            }
            if (!isCursor)
                PasswordLI.text = tempText;
            else
                PasswordLI.text = tempText + PGS.Cursor;
        }

        if (isPasswordLI && OSKeyboard.done)
        {
            Password = OSKeyboard.text;
            PasswordLI.text = PasswordLI.text.Trim(PGS.Cursor);
            isPasswordLI = false;
            IsMoveScreen = false;
            if (string.IsNullOrEmpty(OSKeyboard.text))
            {
                PasswordLI.text = "********";
                PasswordLI.renderer.material = FontMat[0];
            }
            else
                PasswordLI.renderer.material = FontMat[1];
        }
        // Whenever the keyboard is no longer active, the slide back starts even if a field flag is
        // still set.
        if (OSKeyboard != null && !OSKeyboard.active)
        {
            IsMoveScreen = false;
        }
    }
}
