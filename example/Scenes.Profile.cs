/*
 * Builds the placeholder objects for both profile scenes. BuildProfile makes the web service
 * object, a camera that carries CreateProfile, and a ScreenLayout root holding ProfileSettings. It
 * then fills a log-in group and a sign-up group under that root, handing each text or box to one
 * of the two scripts' fields. Label makes every text object and adds a tap collider when given a
 * width; Field stacks a hint text inside such a box. The FontMat array must be assigned before any
 * Field call, because Field reads its first entry.
 */
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// "ProfileUI" / "ProfileUILandscape": the log-in and sign-up panels under ScreenLayout, seen by ProfileCam
        /// (orthographic, 10 units up from the centre); CreateProfile sits on the camera, which it lifts while the
        /// keyboard is open. Fields are tapped on their BG* boxes; their text is a child TextMesh. WebServiceManager
        /// (first, so its Start sets the service's URLs before the profile's Start) uses the key PGS's URLs carry.
        /// </summary>
        static void BuildProfile()
        {
            WebServiceManager service = new GameObject("WebServiceManager").AddComponent<WebServiceManager>();
            service.Service = IxlaVel.Gaming.Engine.WebServiceMode.Live;
            service.ServiceKey = "API_KEY_PLACEHOLDER";
            GameObject camObject = new GameObject("ProfileCam");
            Camera cam = camObject.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 10f;
            // At z -10 the camera sits in front of every object here, since each is placed at
            // local z 0 under roots left at the origin.
            camObject.transform.position = new Vector3(0f, 0f, -10f);
            CreateProfile fields = camObject.AddComponent<CreateProfile>();
            fields.ProfileCam = cam;
            // Index 0, the hint material, is the only entry Field reads. Moving this line below
            // the Field calls would leave FontMat unset when they run.
            fields.FontMat = new[] { new Material { name = "Hint" }, new Material { name = "Typed" } };

            Transform layout = new GameObject("ScreenLayout").transform;
            ProfileSettings profile = new GameObject("ProfileSettings").AddComponent<ProfileSettings>();
            profile.ProfileCam = cam;
            profile.ScreenLayout = layout.gameObject;
            profile.IsCloseButton = true;
            // A positive width gives the logo a box collider 4 units wide, the same as the
            // buttons.
            Label(layout, "14_GarviZoLogo", "Studio", 0f, 8.5f, 4f);

            Transform login = Group(layout, "Login");
            profile.LoginParent = login.gameObject;
            profile.MLLoginTitle = Label(login, "LoginTitle", "Log In", 0f, 7f, 0f);
            profile.MLEMailLIHeading = Label(login, "EMailHeading", "E-mail", -3f, 5f, 0f);
            fields.EMailIDLI = Field(login, "BGEMailLI", "VALID EMAIL ID", 4f, fields);
            profile.MLPasswordLIHeading = Label(login, "PasswordHeading", "Password", -3f, 2.5f, 0f);
            fields.PasswordLI = Field(login, "BGPasswordLI", "********", 1.5f, fields);
            // Entries with a width get a collider and act as tap targets, e.g. "06_Log In" at 5
            // units wide. Width 0 entries such as "OR" are plain text.
            profile.MLForgetLink = Label(login, "05_ForgetPassword", "Forgot password?", 2.5f, 0f, 4f);
            profile.MLLoginButton = Label(login, "06_Log In", "Log In", 0f, -1.5f, 5f);
            profile.MLORText = Label(login, "OR", "OR", 0f, -3f, 0f);
            Label(login, "10_FacebookLogin", "Facebook", 0f, -4.5f, 5f);
            profile.MLRegisterLaterButton = Label(login, "11_RegisterLetter", "Register Later", 0f, -6f, 5f);
            profile.MLNoteText = Label(login, "NoteText", "Already a player?", 0f, -7.5f, 0f);
            profile.MLFreeSignupLink = Label(login, "02_Note", "Sign up for free", 0f, -8.7f, 6f);
            // Label returns the TextMesh, so the close button's GameObject is fetched from it.
            profile.CloseLogin = Label(login, "10_CloseButton", "X", 4.5f, 8.5f, 1f).gameObject;

            Transform signUp = Group(layout, "SignUp");
            profile.SignUpParent = signUp.gameObject;
            profile.MLSignupTitle = Label(signUp, "SignupTitle", "Create Profile", 0f, 7f, 0f);
            profile.MLFirstNameHeading = Label(signUp, "FirstNameHeading", "First name", -3f, 6.2f, 0f);
            fields.FirstNameSU = Field(signUp, "BGFName", "FIRST NAME", 5.5f, fields);
            profile.MLLastNameHeading = Label(signUp, "LastNameHeading", "Last name", -3f, 4.2f, 0f);
            fields.LastNameSU = Field(signUp, "BGLName", "LAST NAME", 3.5f, fields);
            profile.MLEMailSUHeading = Label(signUp, "EMailHeading", "E-mail", -3f, 2.2f, 0f);
            fields.EMailIDSU = Field(signUp, "BGEMail", "VALID EMAIL ID", 1.5f, fields);
            profile.MLPasswordSUHeading = Label(signUp, "PasswordHeading", "Password", -3f, 0.2f, 0f);
            fields.PasswordSU = Field(signUp, "BGPassword", "********", -0.5f, fields);
            profile.MLRetypePasswordSUHeading = Label(signUp, "RetypeHeading", "Retype password", -3f, -1.8f, 0f);
            fields.RetypePasswordSU = Field(signUp, "BGRetypePassword", "********", -2.5f, fields);
            profile.MLBackButton = Label(signUp, "08_Back", "Back", -2.5f, -5f, 4f);
            profile.MLSubmitButton = Label(signUp, "09_Submit", "Submit", 2.5f, -5f, 4f);
            profile.CloseCreateProfile = Label(signUp, "15_CloseButton", "X", 4.5f, 8.5f, 1f).gameObject;
        }

        /// <summary>
        /// The parent setter keeps world position, so the new group stays at the origin. That lines
        /// up with ScreenLayout, which also stays at the origin.
        /// </summary>
        static Transform Group(Transform parent, string name)
        {
            Transform group = new GameObject(name).transform;
            group.parent = parent;
            return group;
        }

        /// <summary>A text; with a width, a button of that width (a box collider one unit high) named after it.</summary>
        static TextMesh Label(Transform parent, string name, string text, float x, float y, float width)
        {
            GameObject go = new GameObject(name);
            // The parent is set before localPosition so that x and y count from the group, not
            // from the world.
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, 0f);
            go.AddComponent<MeshRenderer>();
            TextMesh mesh = go.AddComponent<TextMesh>();
            mesh.text = text;
            if (width > 0f)
            {
                // A box 1 unit high and 0.2 deep. For example, Field passes 9, giving a 9 x 1 x
                // 0.2 tap area.
                go.AddComponent<BoxCollider>().size = new Vector3(width, 1f, 0.2f);
            }
            return mesh;
        }

        /// <summary>A text field: its BG box (the tap target) and the text in it, shown in the hint material.</summary>
        static TextMesh Field(Transform parent, string name, string hint, float y, CreateProfile fields)
        {
            // For example, Field(login, "BGEMailLI", ..., 4f) makes an empty-text box "BGEMailLI"
            // at (0, 4) with a 9-wide collider. Inside it goes a child "EMailLI" at local (0, 0),
            // named by dropping the first two characters, which holds the hint text and has no
            // collider.
            TextMesh text = Label(Label(parent, name, string.Empty, 0f, y, 9f).transform, name.Substring(2), hint, 0f, 0f, 0f);
            // Every field, password or not, starts in the hint material.
            text.renderer.material = fields.FontMat[0];
            return text;
        }
    }
}
