using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        const int ProfileLayer = 8;

        /// <summary>
        /// The main menu's profile panel (x -100, layer 8, seen by "ProfileMenuCam", which ProfileMainMenu lifts while the
        /// keyboard is open): the info and edit groups, closed until OnProfile, and the change-profile dialog. Fields are
        /// tapped on their BG* boxes; their text is a child TextMesh. The close buttons sit bottom left, where no other part's
        /// button is on screen (the tap that closes the panel enables the menu's buttons again). WebServiceManager gives the service's URLs.
        /// </summary>
        static partial void AddMainMenuProfilePanel()
        {
            WebServiceManager service = new GameObject("WebServiceManager").AddComponent<WebServiceManager>();
            service.Service = WebServiceMode.Live;
            service.ServiceKey = "API_KEY_PLACEHOLDER";

            Camera cam = GuiCamera("ProfileMenuCam", -100f, 5f, ProfileLayer);
            cam.orthographicSize = 10f;

            GameObject root = ProfilePart("Profile", null, null, -100f, 0f, 0f);
            ProfileMainMenu panel = root.AddComponent<ProfileMainMenu>();
            panel.Profile = root;
            panel.ProfileCam = cam;
            panel.IsCloseButton = true;
            panel.FontMat = new[] { new Material { name = "Hint" }, new Material { name = "Typed" } };
            panel.ProfilePictureMat = new Material { name = "ProfilePicture" };
            panel.DefaultProfilePic = new Texture2D(128, 128) { name = "DefaultProfilePic" };

            GameObject info = ProfilePart("GroupProfileInfo", root, null, 0f, 0f, 0f);
            panel.GroupProfileInfo = info;
            panel.TMProfileName = ProfilePart("ProfileName", info, string.Empty, 0f, 6f, 0f).GetComponent<TextMesh>();
            panel.TMProfileEmailId = ProfilePart("ProfileEmailId", info, string.Empty, 0f, 5f, 0f).GetComponent<TextMesh>();
            ProfilePart("ProfilePicture", info, null, 0f, 2f, 0f).AddComponent<MeshRenderer>().sharedMaterial = panel.ProfilePictureMat;
            panel.ButtonEditProfile = ProfilePart("04_EditProfile", info, "Edit Profile", -2.5f, -1f, 4f);
            panel.ButtonChangeProfile = ProfilePart("05_ChangeProfile", info, "Change Profile", 2.5f, -1f, 4f);
            panel.ButtonSignUp = ProfilePart("06_Sign Up", info, "Sign Up", -2.5f, -3f, 4f);
            panel.ButtonLogin = ProfilePart("07_Log In", info, "Log In", 2.5f, -3f, 4f);
            panel.PInfoCloseButton = ProfilePart("08_CloseButton", info, "X", -4.5f, -8.5f, 1f);

            GameObject edit = ProfilePart("GroupEditProfileInfo", root, null, 0f, 0f, 0f);
            panel.GroupEditProfileInfo = edit;
            panel.TMFirstName = ProfileField(edit, "BGFName", 4f, panel);
            panel.TMLastName = ProfileField(edit, "BGLName", 2.5f, panel);
            panel.TMOldPassword = ProfileField(edit, "BGOPassword", 0.5f, panel);
            panel.TMNewPassword = ProfileField(edit, "BGNPassword", -1f, panel);
            panel.TMRetypePassword = ProfileField(edit, "BGRTNPassword", -2.5f, panel);
            ProfilePart("10_Confirm", edit, "Confirm", 2.5f, -5f, 4f);
            ProfilePart("11_Cancel", edit, "Cancel", -2.5f, -5f, 4f);
            panel.PInfoEditCloseButton = ProfilePart("12_CloseButton", edit, "X", -4.5f, -8.5f, 1f);
            info.SetActiveRecursively(false);
            edit.SetActiveRecursively(false);

            // ProfileMainMenu hides the dialog at start; 05_ChangeProfile shows it.
            GameObject dialog = ProfilePart("ProfileDialogBox", root, null, 0f, 0f, 0f);
            dialog.transform.localPosition = new Vector3(0f, 0f, -1f);
            panel.ProfileDialogBox = dialog;
            panel.TMDialogBoxText = ProfilePart("DialogText", dialog, string.Empty, 0f, 2f, 0f).GetComponent<TextMesh>();
            ProfilePart("05_Proceed", dialog, "Proceed", 2.5f, 0f, 4f);
            ProfilePart("04_Back", dialog, "Back", -2.5f, 0f, 4f);
        }

        /// <summary>An object of the panel's layer; with a text, a TextMesh; with a width, a button (box one unit high).</summary>
        static GameObject ProfilePart(string name, GameObject parent, string text, float x, float y, float width)
        {
            GameObject go = new GameObject(name);
            go.layer = ProfileLayer;
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            go.transform.localPosition = new Vector3(x, y, 0f);
            if (text != null)
            {
                go.AddComponent<MeshRenderer>();
                go.AddComponent<TextMesh>().text = text;
            }
            if (width > 0f)
            {
                go.AddComponent<BoxCollider>().size = new Vector3(width, 1f, 0.2f);
            }
            return go;
        }

        /// <summary>A field: its BG box (the tap target) and its text, in the hint material for passwords.</summary>
        static TextMesh ProfileField(GameObject group, string name, float y, ProfileMainMenu panel)
        {
            TextMesh text = ProfilePart(name.Substring(2), ProfilePart(name, group, null, 0f, y, 9f), name.Contains("Password") ? "********" : string.Empty, 0f, 0f, 0f).GetComponent<TextMesh>();
            text.renderer.material = panel.FontMat[name.Contains("Password") ? 0 : 1];
            return text;
        }
    }
}
