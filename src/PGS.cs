/*
 * Boots the game's profile layer: a scene component copies its inspector settings into static
 * fields, loads the saved login profile, works out the device's MAC address, language, country and
 * public IP, then reports analytics events and loads either the promo video scene or the profile
 * UI scene. Device details run as a chain: Start calls GetDeviceDetails, which starts an IP lookup
 * task and the GetCountry coroutine, and GetCountry waits for that task before calling GotoGame
 * once. Profile, player progress and in-app data live in static fields and are saved and loaded as
 * XML text under fixed storage keys, encrypted when IsEncrypt is set.
 */
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;
using IxlaVel.Gaming.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Login profile that SaveLoginInformation stores and LoadLoginInformation reads back into
/// PGS.CurrentProfile.
/// </summary>
[Serializable]
public class Profile
{
    #region Variables
    [XmlAttribute("ID")]
    public string UserID;
    public string FirstName;
    public string LastName;
    [XmlElement("EMail")]
    public string EMailID;
    [XmlAttribute("Created On")]
    public string CreateTime;
    [XmlAttribute("Last Paly")]
    public string LastPlayTime;
    [XmlAttribute("Last Login")]
    public string LastLoginTime;
    [XmlElement("Registered As")]
    public string RegType;
    public string IsVerified;
    [XmlElement("Registered From")]
    public string OS;
    public string Status;
    public string PhotoPath;
    public string PhotoUrl;
    /// <summary>
    /// Created empty by SetDefault, so it is never null on a freshly built profile.
    /// </summary>
    public List<string> UniqueIDs;
    public bool IsPhotoDownloaded;

    /// <summary>
    /// Set to true and saved by GotoGame after the first "Download" event, so that event is sent
    /// once per stored profile.
    /// </summary>
    public bool IsDownloaded;
    #endregion

    #region Construtor
    public Profile()
    {
        SetDefault();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Gives a new profile a logged-out, unverified state. LastLoginTime, PhotoPath and PhotoUrl
    /// stay null and IsPhotoDownloaded stays false.
    /// </summary>
    private void SetDefault()
    {
        UserID = string.Empty;
        FirstName = string.Empty;
        LastName = string.Empty;
        EMailID = string.Empty;
        // Uses the UTC time of construction, formatted as two-digit day, abbreviated month,
        // four-digit year and 24-hour time.
        CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
        LastPlayTime = string.Empty;
        RegType = string.Empty;
        IsVerified = "No";
        UniqueIDs = new List<string>();
        Status = "logout";
        IsDownloaded = false;
        OS = "Android";
    }
    #endregion
}
/// <summary>
/// Static fields hold shared state for other scenes; Awake and Start fill them from the inspector
/// fields below.
/// </summary>
public class PGS : MonoBehaviour
{
    #region > Variables <
    public GUISkin GSkin;
    public bool IsEncryptDataFile = true;
    public string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
    public bool IsShowPromo = false;
    public string NextScene = string.Empty;
    public string VideoName;
    public Camera Cam;

    public Texture2D[] Mission1Icons;
    public Texture2D[] Mission2Icons;
    public Texture2D[] Mission3Icons;
    public static Texture2D[] Mission1IconsStatic;
    public static Texture2D[] Mission2IconsStatic;
    public static Texture2D[] Mission3IconsStatic;

    /// <summary>
    /// Replaced entirely by LoadLoginInformation, so code that keeps an earlier reference to it
    /// will not see the loaded profile.
    /// </summary>
    public static Profile CurrentProfile = new Profile();
    public static PlayerPreferance PlayerProgress = new PlayerPreferance();
    public static InAppInfo InAppData = new InAppInfo();
    public static GUISkin SharedGUISkin;
    public static bool IsEncrypt = true;
    public static string PromoVideoName = string.Empty;
    public static string SceneToLoad = string.Empty;
    public static string BundleIdentifier;
    public static string Language = string.Empty;
    public static string SysLanguage = string.Empty;
    public static string IPAddress = string.Empty, MACAddress = string.Empty, Country = string.Empty;
    public static string DeviceToken = string.Empty;
    public static bool IsFBLoaded = false;
    public static bool IsUIAccess = true;
    public static bool IsLoginForScreen = false;
    public static bool IsProfileChangeCall = false;
    public static bool IsLoadGame = false;
    public static bool IsProfileOn = false;
    public static string SceneName = string.Empty;
    public static string ApplicationName;
    public static string ApplicationURL;
    public static string ApplicationID;
    public static bool IsLandscape = false;
    /// <summary>
    /// Camera Y offset for when the on-screen keyboard shows. Start sets it only for the aspect
    /// ratios it recognises.
    /// </summary>
    public static float CamYOffsetKeyboard;
    public static float CamYKeyboard;
    //
    public const Single CURSOR_SPEED = 0.8f;
    public static string SupportEMail;
    /// <summary>
    /// Taken in Start from the first character of CursorChar.
    /// </summary>
    public static char Cursor;
    public static int ClickClipNo = -1;
    public static int TouchClipNo = -1;
    //
    public static bool IsFromVideoAd = false;
    public string CursorChar = "_";
    public int ClickSoundClipNo = -1;
    public int TouchSoundClipNo = -1;
    /// <summary>
    /// Shared parameter table for every analytics event. Hashtable.Add throws on a duplicate key,
    /// so each user clears it before adding.
    /// </summary>
    public static Hashtable FuseAPIData = new Hashtable();
    public static bool IsInReview = false;
    /// <summary>
    /// Security Key for Encryption/Decryption of saved data.
    /// </summary>
    public static string SecurityKey;
    public static bool IsCountry = true;
    public static string[] InAppIDS;
    public static SocialShare SYNONORShare;
    //
    //Multilingual Content
    public static bool IsMultilingual = false;
    public static string MLProfileMessageBoxTitle;
    public static LanguageData MLDorvaTorLoginTitle;
    public static LanguageData MLEMailHeading;
    public static LanguageData MLPasswordHeading;
    public static LanguageData MLForgetPasswordLink;
    public static LanguageData MLLoginButton;
    public static LanguageData MLRegisterLaterButton;
    public static LanguageData MLGarviZoPlayerText;
    public static LanguageData MLSignUp4FreeText;
    public static LanguageData MLORText;
    public static LanguageData MLCreateProfieTitle;
    public static LanguageData MLFirstNameHeading;
    public static LanguageData MLLastNameHeading;
    public static LanguageData MLCurrentPassword;
    public static LanguageData MLNewPassword;
    public static LanguageData MLRetypePasswordHeading;
    public static LanguageData MLBackButton;
    public static LanguageData MLSubmitButton;
    public static LanguageData MLSignUpButton;
    public static LanguageData MLChangeProfileButton;
    public static LanguageData MLEditProfileButton;
    public static LanguageData MLCancelButton;
    public static LanguageData MLConfirmButton;
    public static LanguageData MLProceedButton;
    #endregion

    #region Unity Methods
    /// <summary>
    /// Runs before Start, so SceneName and the promo and scene names are set before the device
    /// chain reaches GotoGame.
    /// </summary>
    void Awake()
    {
        // Portrait only when the width is strictly smaller than the height; a square screen gets
        // the landscape scene.
        if (Screen.width < Screen.height)
        {
            SceneName = "ProfileUI";
        }
        else
        {
            SceneName = "ProfileUILandscape";
        }

        PromoVideoName = VideoName;
        SceneToLoad = NextScene;

        Mission1IconsStatic = Mission1Icons;
        Mission2IconsStatic = Mission2Icons;
        Mission3IconsStatic = Mission3Icons;


    }

    /// <summary>
    /// Copies inspector values into the statics that the save and load methods read, so those
    /// methods depend on Start having run first.
    /// </summary>
    void Start()
    {
        IsFromVideoAd = false;
        // Seeds the play-time total that OnApplicationPause adds to.
        if (!PlayerPrefs.HasKey("Time"))
        {
            PlayerPrefs.SetFloat("Time", 0);
        }

        SYNONORShare = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();
        IsEncrypt = IsEncryptDataFile;
        SecurityKey = EncryptionKey;
        // CursorChar must hold at least one character; an empty string throws
        // IndexOutOfRangeException here.
        Cursor = CursorChar.ToCharArray()[0];
        ClickClipNo = ClickSoundClipNo;
        TouchClipNo = TouchSoundClipNo;
        SharedGUISkin = GSkin;

        // Matches the aspect ratio as an invariant-culture string rounded to three places. A 3:4
        // camera gives 0.75, which prints as "0.75" with no trailing zero. An unmatched aspect
        // leaves these statics as they were.
        switch (Math.Round(Cam.aspect, 3).ToString(System.Globalization.CultureInfo.InvariantCulture))
        {
            // Two strings cover a 9:16 screen: 0.5625 becomes "0.562" under Math.Round's default
            // banker's rounding, and a float slightly off 0.5625 can give "0.563".
            case "0.562":
            case "0.563":
                IsLandscape = false;
                CamYKeyboard = -4.4f;
                CamYOffsetKeyboard = -1.6f;
                break;
            case "0.667":
                IsLandscape = false;
                CamYKeyboard = -4.4f;
                CamYOffsetKeyboard = 1.9f;
                break;
            case "0.75":
                IsLandscape = false;
                CamYKeyboard = -4.4f;
                CamYOffsetKeyboard = 0f;
                break;
            case "1.775":
                IsLandscape = true;
                CamYKeyboard = -21f;
                CamYOffsetKeyboard = 9f;
                break;
            // The 3:2 and 4:3 cases do not set CamYOffsetKeyboard.
            case "1.5":
                IsLandscape = true;
                CamYKeyboard = -21.5f;
                break;
            case "1.333":
                IsLandscape = true;
                CamYKeyboard = -20.66f;
                break;
        }

        EtceteraAndroid.hideProgressDialog();
        // Must run before the Status check below, because the check reads the profile it loads.
        LoadLoginInformation();
        // ToUpper makes the check case-insensitive, so "login" and "Login" both count as logged
        // in.
        if (CurrentProfile.Status.ToUpper() == "LOGIN")
        {
            if (CurrentProfile.RegType == "Facebook")
            {
                IsFBLoaded = true;
            }
            IsLoadGame = true;
        }
        // Starts the chain that ends in GotoGame.
        GetDeviceDetails();
    }

    /// <summary>
    /// Unity calls this with true on pause and false on resume. Only a pause adds time. Example:
    /// start at 0 s and pause at 120 s adds 120; resume at 300 s resets the base; pause at 360 s
    /// adds 60 more.
    /// </summary>
    void OnApplicationPause(bool value)
    {
        FuseAPIData.Clear();
        // Adds the time played since the last resume, when the game pauses.
        PlayerPrefs.SetFloat("Time", PlayerPrefs.GetFloat("Time", 0f) + (value ? Time.realtimeSinceStartup - playStartTime : 0f));
        // Resets the base on both pause and resume, so the time spent paused is never counted.
        playStartTime = Time.realtimeSinceStartup;
        // Reports total hours keyed by MAC address; a stored 7200 seconds is sent as "2".
        FuseAPIData.Add(MACAddress.ToString(), (PlayerPrefs.GetFloat("Time") / 3600).ToString());
        FuseAPI.RegisterEvent("Average GamePlay Hours", FuseAPIData);
    }

    #endregion

    #region Private Methods

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed component stops getting
        // alert callbacks.
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
    }

    /// <summary>
    /// Acts only while IsInReview is true. An OK label in any of the four listed spellings grants
    /// 200 coins once and ends review mode. A cancel label ends review mode without a reward. Any
    /// other label leaves review mode on.
    /// </summary>
    void alertButtonClicked(string text)
    {
        if (IsInReview)
        {
            if (text == "OK!" || text == "Ok!" ||  text =="OK" || text == "Ok")
            {
                PlayerProgress.Coins += 200;
                PlayerProgress.IsAleradyRated = true;
                IsInReview = false;
            }
            if (text == "Cancel" || text == "CANCEL")
            {
                IsInReview = false;
            }
        }
    }

    public static void AskForReview(string message)
    {
        EtceteraAndroid.askForReviewNow(ApplicationName, message, false);
    }
 #endregion

    /// <summary>
    /// Runs its body once per component: the flag set below makes any later call return at once.
    /// </summary>
    private void GotoGame()
    {        
        if (isGoToGameCalled)
        {
            return;
        }
        count++;
        MyDebug.Log("PGS::GotoGame => Called: " + count + " - " + Country + " - " + MACAddress + " - " + Language);
        MyDebug.Log("PGS::GotoGame => Finaly game starts: " + count + " - " + Country + " - " + MACAddress + " - " + Language);

        isGoToGameCalled = true;        
        // Replaces the language found by GetDeviceDetails, so every regional text below is fetched
        // in English.
        Language = "English";
        IsMultilingual = false;
        MLProfileMessageBoxTitle = MultilingualManager.GetRegionalText("PROFILE_MESSAGE_BOX_TITLE", Language).Message;
        if (IsMultilingual)
        {
            MLProfileMessageBoxTitle = MultilingualManager.GetRegionalText("PROFILE_MESSAGE_BOX_TITLE", Language).Message;
            MLDorvaTorLoginTitle = MultilingualManager.GetRegionalText("DORVATOR_LOGIN_TITLE", Language);
            MLEMailHeading = MultilingualManager.GetRegionalText("EMAIL_HEADING", Language);
            MLPasswordHeading = MultilingualManager.GetRegionalText("PASSWORD_HEADING", Language);
            MLForgetPasswordLink = MultilingualManager.GetRegionalText("FORGET_PASSWORD_LINK", Language);
            MLLoginButton = MultilingualManager.GetRegionalText("SIGNIN_BUTTON", Language);
            MLRegisterLaterButton = MultilingualManager.GetRegionalText("REGISTER_LATER_BUTTON", Language);
            MLGarviZoPlayerText = MultilingualManager.GetRegionalText("GARVIZO_PLAYER_TEXT", Language);
            MLSignUp4FreeText = MultilingualManager.GetRegionalText("SIGNUP_4_FREE_TEXT", Language);
            MLORText = MultilingualManager.GetRegionalText("OR_TEXT", Language);
            MLCreateProfieTitle = MultilingualManager.GetRegionalText("CREATE_PROFIE_TITLE", Language);
            MLFirstNameHeading = MultilingualManager.GetRegionalText("FIRSTNAME_HEADING", Language);
            MLLastNameHeading = MultilingualManager.GetRegionalText("LASTNAME_HEADING", Language);
            MLNewPassword = MultilingualManager.GetRegionalText("NEW_PASSWORD", Language);
            MLCurrentPassword = MultilingualManager.GetRegionalText("CURRENT_PASSWORD", Language);
            MLRetypePasswordHeading = MultilingualManager.GetRegionalText("RETYPE_PASSWORD", Language);
            MLBackButton = MultilingualManager.GetRegionalText("BACK_BUTTON", Language);
            MLSubmitButton = MultilingualManager.GetRegionalText("SUBMIT_BUTTON", Language);
            MLSignUpButton = MultilingualManager.GetRegionalText("SIGNUP_BUTTON", Language);
            MLChangeProfileButton = MultilingualManager.GetRegionalText("CHANGE_PROFILE_BUTTON", Language);
            MLEditProfileButton = MultilingualManager.GetRegionalText("EDIT_PROFILE", Language);
            MLCancelButton = MultilingualManager.GetRegionalText("CANCEL_BUTTON", Language);
            MLConfirmButton = MultilingualManager.GetRegionalText("CONFIRM_BUTTON", Language);
            MLProceedButton = MultilingualManager.GetRegionalText("PROCEED_BUTTON", Language);
        }
        // The table still holds the MAC-keyed entry from OnApplicationPause, so it is cleared
        // first.
        FuseAPIData.Clear();
        FuseAPIData.Add("Country", Country);
        FuseAPIData.Add("Language", Language);
        FuseAPIData.Add("Device", SystemInfo.deviceModel);
        // The first launch of a profile sends "Download" and saves the flag, so later launches
        // send only "GameLaunch".
        if (!CurrentProfile.IsDownloaded)
        {
            FuseAPI.RegisterEvent("Download", FuseAPIData);
            CurrentProfile.IsDownloaded = true;
            SaveLoginInformation();
        }
        FuseAPI.RegisterEvent("GameLaunch", FuseAPIData);
        FuseAPIData.Clear();
        FuseAPIData.Add("Day", DateTime.Now.DayOfWeek.ToString());
        FuseAPI.RegisterEvent("Day", FuseAPIData);
        EtceteraAndroid.hideProgressDialog();        
        // Random.Range on ints leaves out the upper bound and gives 0 to 3, so the promo scene
        // opens on about one launch in four, and only when promos are on and a video name is set.
        videoLoad = UnityEngine.Random.Range(0, 4);
        if ( videoLoad == 0 && IsShowPromo && !string.IsNullOrEmpty(PromoVideoName))
        {
            MyDebug.Log("opening video scene");
            Application.LoadLevel("VideoPlay");
        }
        else
        {
            MyDebug.Log("opening Loging form scene");
            Application.LoadLevel(SceneName);
        }
    }

    /// <summary>
    /// Holds the number drawn for the promo choice in GotoGame.
    /// </summary>
    int videoLoad = 0;
    int count;
    bool isGoToGameCalled;
    /// <summary>
    /// Real time of the last pause or resume, which OnApplicationPause takes away from the current
    /// time.
    /// </summary>
    float playStartTime;
    /// <summary>
    /// Started in GetDeviceDetails before the GetCountry coroutine begins, because GetCountry waits
    /// on it.
    /// </summary>
    Task ipAddressLookup;

    /// <summary>
    /// Looks up the language only when no earlier value exists, turning the device's two-letter
    /// code into the three-letter form, upper-cased.
    /// </summary>
    void GetDeviceDetails()
    {
        MyDebug.Log("Getting MAC Information");
        MACAddress = DeviceDetailAndroid.getMacAddress();
        MyDebug.Log("MAC Address:" + MACAddress);
        if (string.IsNullOrEmpty(Language))
        {
            Language = DeviceDetailAndroid.getLanguageCode();
            Language = GetDataFromXML.GetLanguageInfo(Language, LanguageISO.ISO_639_1, LanguageISO.ISO_639_2).ToUpper();
        }
        MyDebug.Log("Lang: "+ Language);
        // On a thread of its own, so that a slow network does not hold the frames; GetCountry waits for it.
        ipAddressLookup = Task.Factory.StartNew(() => IPAddress = GetIpAddress(), TaskCreationOptions.LongRunning);
        // The coroutine calls GotoGame when it finishes, so the scene change waits for both the
        // country and the IP lookups.
        MyDebug.Log("Trying to get Country info");
        StartCoroutine(GetCountry());
    }

    /// <summary>
    /// Tries sources for the country in order: the telephony code, then location services, then a
    /// web lookup. Each step after the first runs only while Country is still empty, and the
    /// location and web steps also need an internet connection.
    /// </summary>
    IEnumerator GetCountry()
    {
        Country = string.Empty;
        MyDebug.Log("Getting Country Code by Telephone");
        Country = DeviceDetailAndroid.getCountryCodeByTelephone();
        if (!string.IsNullOrEmpty(Country))
        {
            MyDebug.Log("Getting Country from xml using code: " + Country);
            // Turns the two-letter code into the three-letter code and upper-cases it.
            Country = GetDataFromXML.GetCountryInfo(Country, CountryISO.ISO_3166_1_2, CountryISO.ISO_3166_1_3).ToUpper();
        }
        if (GameEngine.IsInternetConnection() && string.IsNullOrEmpty(Country))
        {
            // The location step runs only when the user has enabled location services; it waits
            // for RegionData to finish.
            if (Input.location.isEnabledByUser)
            {
                MyDebug.Log("Getting Country Code by Google Map");
                yield return StartCoroutine(RegionData.GetCountry());
                MyDebug.Log("Getting Country from xml using code: " + Country);
                Country = RegionData.CountryData.CountryCode;
                Country = GetDataFromXML.GetCountryInfo(Country, CountryISO.ISO_3166_1_2, CountryISO.ISO_3166_1_3).ToUpper();
            }
            if (string.IsNullOrEmpty(Country))
            {
                Task<string> countryLookup = Task.Factory.StartNew(() => _WebServiceManagerBase.IPAddressFromURL("http://api.gameservice.example/api.php?Key=API_KEY_PLACEHOLDER&Action=ip2details", "country"), TaskCreationOptions.LongRunning);
                // Polls once per frame so the blocking web request never stalls the main thread.
                while (!countryLookup.IsCompleted)
                    yield return null;
                try
                {
                    // GetResult rethrows the task's own exception. Only a WebException is caught
                    // here and becomes an empty country.
                    Country = countryLookup.GetAwaiter().GetResult().ToUpper();
                }
                catch (WebException ex)
                {
                    Country = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
        }
        MyDebug.Log("Country: " + Country);
        // IPAddress is written on the task's thread, so it is read only after the task completes.
        while (!ipAddressLookup.IsCompleted)
            yield return null;
        MyDebug.Log("IP: "+ IPAddress);
        GotoGame();
    }

    /// <summary>
    /// Runs on a background thread. It tries up to three sources, moving on only while the result
    /// is still empty, and returns an empty string when offline or when every source fails.
    /// </summary>
    string GetIpAddress()
    {
        string ip = string.Empty;
        WebClient client = new WebClient();
        // Without a connection nothing is requested and the empty string is returned.
        if (GameEngine.IsInternetConnection())
        {
            try
            {
                // Queries a public service that returns the caller's IP address as plain text.
                ip = client.DownloadString("http://icanhazip.com/");
            }
            catch (WebException ex)
            {
                Debug.Log(ex.Message);
                ip = string.Empty;
            }
            if (string.IsNullOrEmpty(ip))
            {
                try
                {
                    ip = client.DownloadString("http://ifconfig.me/ip");
                }
                catch (WebException ex)
                {
                    ip = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
            if (string.IsNullOrEmpty(ip))
            {
                try
                {
                    ip = _WebServiceManagerBase.IPAddressFromURL("http://api.gameservice.example/api.php?Key=API_KEY_PLACEHOLDER&Action=ip2details", "ip");
                }
                catch (WebException ex)
                {
                    ip = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
        }
        // Disposed on every path, because each WebException is caught inside.
        client.Dispose();
        return ip;
    }

    #region Static Methods
    /// <summary>
    /// Save the player progress for the current profile.
    /// </summary>
    public static bool SavePlayerPreferences()
    {
        bool Success = false;
        try
        {
            string serializedString = string.Empty;
            // Serializes the whole PlayerProgress object as XML text before the optional
            // encryption step.
            serializedString = GameEngine.Serialize(typeof(PlayerPreferance), PlayerProgress, SerializationType.XML);
            if (IsEncrypt == true)
            {
                serializedString = Encryption.Encrypt(serializedString, SecurityKey);
            }
            Success = GameEngine.SavePlayerData(CurrentProfile.EMailID.Replace("@", "+"), serializedString);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message + '\n' + err.Data);
            Success = false;
            // Any failure to save quits the application rather than going on with unsaved
            // progress.
            Application.Quit();
        }
        return Success;
    }

    /// <summary>
    /// Load the player progress stored for the current profile.
    /// </summary>
    public static bool LoadPlayerPreferences()
    {
        // Leaves PlayerProgress as a fresh default when nothing is stored or the data deserializes
        // to null. An exception leaves it unchanged and returns false.
        bool isSuccess = false;
        bool isLoaded = false;
        string serializedString = string.Empty;

        try
        {
            isLoaded = GameEngine.LoadPlayerData(CurrentProfile.EMailID.Replace("@", "+"), ref serializedString);
            // Text that already begins with an XML declaration is taken as plain text, so data
            // saved with encryption off still loads when it is on.
            if (IsEncrypt && isLoaded && !serializedString.StartsWith("<?xml"))
            {
                serializedString = Encryption.Decrypt(serializedString, SecurityKey);
            }
            if (isLoaded)
            {
                PlayerPreferance _DeserializedData = (PlayerPreferance)GameEngine.Deserialize(typeof(PlayerPreferance), serializedString, SerializationType.XML);
                if (_DeserializedData != null)
                {
                    PlayerProgress = _DeserializedData;
                    serializedString = string.Empty;
                    isSuccess = true;
                }
                else
                {
                    PlayerProgress = new PlayerPreferance();
                }
            }
            else
            {
                PlayerProgress = new PlayerPreferance();
            }
        }
        catch
        {
            isSuccess = false;
        }
        return isSuccess;
    }

    /// <summary>
    /// Saves the profile under one fixed key, so only one login profile is kept on the device at a
    /// time.
    /// </summary>
    public static bool SaveLoginInformation()
    {
        bool Success = false;
        string serializedString = string.Empty;
        try
        {
            serializedString = GameEngine.Serialize(typeof(Profile), CurrentProfile, SerializationType.XML);
            if (IsEncrypt == true)
            {
                serializedString = Encryption.Encrypt(serializedString, SecurityKey);
            }
            Success = GameEngine.SavePlayerData("GarviZoDetail", serializedString);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message + '\n' + err.Data);
            Success = false;
            Application.Quit();
        }
        return Success;
    }

    /// <summary>
    /// Follows the same steps as LoadPlayerPreferences but reads the fixed profile key into
    /// CurrentProfile.
    /// </summary>
    public static bool LoadLoginInformation()
    {
        bool isSuccess = false;
        bool isLoaded = false;
        string serializedString = string.Empty;
        try
        {
            isLoaded = GameEngine.LoadPlayerData("GarviZoDetail", ref serializedString);
            if (IsEncrypt && isLoaded && !serializedString.StartsWith("<?xml"))
            {
                serializedString = Encryption.Decrypt(serializedString, SecurityKey);
            }
            if (isLoaded)
            {
                Profile _DeserializedData = (Profile)GameEngine.Deserialize(typeof(Profile), serializedString, SerializationType.XML);
                if (_DeserializedData != null)
                {
                    CurrentProfile = _DeserializedData;
                    serializedString = string.Empty;
                    isSuccess = true;
                }
                else
                {
                    CurrentProfile = new Profile();
                }
            }
            else
            {
                CurrentProfile = new Profile();
            }
        }
        catch
        {
            isSuccess = false;
        }
        return isSuccess;
    }


    /// <summary>
    /// Saves InAppData with the same serialize, optional encrypt and store steps, under its own
    /// fixed key.
    /// </summary>
    private static bool SaveInAppInformation()
    {
        bool Success = false;
        string serializedString = string.Empty;
        try
        {
            serializedString = GameEngine.Serialize(typeof(InAppInfo), InAppData, SerializationType.XML);
            if (IsEncrypt == true)
            {
                serializedString = Encryption.Encrypt(serializedString, SecurityKey);
            }
            Success = GameEngine.SavePlayerData("ExtraInfo", serializedString);
        }
        catch (Exception err)
        {
            Debug.LogError(err.Message + '\n' + err.Data);
            Success = false;
            Application.Quit();
        }
        return Success;
    }
		
		/// <summary>
		/// Loads InAppData the same way, falling back to a new InAppInfo when nothing is stored or
		/// it deserializes to null.
		/// </summary>
		private static bool LoadInAppInformation()
    {
        bool isSuccess = false;
        bool isLoaded = false;
        string serializedString = string.Empty;
        try
        {
            isLoaded = GameEngine.LoadPlayerData("ExtraInfo", ref serializedString);
            if (IsEncrypt && isLoaded && !serializedString.StartsWith("<?xml"))
            {
                serializedString = Encryption.Decrypt(serializedString, SecurityKey);
            }
            if (isLoaded)
            {
                InAppInfo _DeserializedData = (InAppInfo)GameEngine.Deserialize(typeof(InAppInfo), serializedString, SerializationType.XML);
                if (_DeserializedData != null)
                {
                    InAppData = _DeserializedData;
                    serializedString = string.Empty;
                    isSuccess = true;
                }
                else
                {
                    InAppData = new InAppInfo();
                }
            }
            else
            {
                InAppData = new InAppInfo();
            }
        }
        catch
        {
            isSuccess = false;
        }
        return isSuccess;
    }
#endregion
};
