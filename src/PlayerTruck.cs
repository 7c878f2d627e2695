/*
 * Runs the player's truck in a lane-based endless-runner scene. It moves the truck forward each
 * physics step, turns touch and tilt input into jumps, lane changes and steering, and handles
 * pickups and crashes in trigger callbacks. It also runs two kinds of powers: nitro, shield and
 * health are bought with coins, while magnet and coin multiplier are collected. Awake and Start
 * find scene objects by name and cache them, and Update hit-tests cached screen rects against the
 * frame's tap. Run state lives in public static fields that other scripts read, and each power
 * steps through its status enum over successive frames. At zero health the end animation,
 * leaderboard and mission updates and the busted screen follow, and the pause and score buttons
 * reach the handlers through notifications registered in Awake.
 */
using System;
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using Prime31;
using System.Collections;
/// <summary>
/// Update moves nitro from Ready to Running on a tap. After POWER_DURATION seconds it becomes
/// Finished, the next frame FOV, and the frame after that Ready or Deactive depending on whether
/// 100 coins remain.
/// </summary>
public enum NitroStatus
{
    Deactive = 0,
    Ready,
    Running,
    Finished,
    FOV
}
/// <summary>
/// Shield goes Ready to Running on a tap, to Finished after POWER_DURATION, and on the next Update
/// straight to Deactive. The following frame's coin check can make it Ready again.
/// </summary>
public enum ShieldStatus
{
    Deactive = 0,
    Ready,
    Running,
    Finished
}
/// <summary>
/// Update recomputes this every frame from the coin count and Health, so a value set elsewhere
/// lasts at most one frame while gameplay runs.
/// </summary>
public enum HealthStatus
{
    Ready = 0,
    Deactive,
    NotAvailable,
    NotRequried
}
/// <summary>
/// Active lasts while magnetPowerStartTimer is below magnetTime. FOV is held for one Update, which
/// turns the effect off and hides the button, and then the status drops to Deactive.
/// </summary>
public enum MagnetStatus
{
    Deactive = 0,
    Active,
    FOV
}
/// <summary>
/// Awake renames the host GameObject to Player_Truck, and several GameObject.Find paths below
/// ("Player_Truck/RigCar_body/...", "Player_Truck/RigCar_wheel_back/...") depend on that name.
/// </summary>
public class PlayerTruck : MonoBehaviour
{

    #region Instance Variables
    public GameObject Nitro1;
    public GameObject Nitro2;
    public GameObject FXPowerUse;
    public GameObject FXMagnetPower;
    public GameObject TruckShield;

    #region Public Readonly

    /// <summary>
    /// Seconds the truck flickers after a crash it survives. While the flicker runs, OnTriggerEnter
    /// ignores every game-over tag, just as it does under a running shield.
    /// </summary>
    public const float REVOKE_END_TIME = 2.0f;
    /// <summary>
    /// Seconds that nitro and shield last. Each magnet or multiplier pickup also adds this amount
    /// to magnetTime or coinTime, so two magnet pickups give 20 seconds.
    /// </summary>
    public const float POWER_DURATION = 10.0f;
    public const float TRACK_CHANGE_SPEED = 0.5f;
    public const float TRUCK_ROT_ANGLE = 10.0f;

    #endregion
    #region Global
    /// <summary>
    /// Recomputed at the end of every Update as TruckCurrentSpeed times 0.0445; a speed of 80 gives
    /// 3.56, and nitro at 160 gives 7.12.
    /// </summary>
    public static float TrainSpeed;
    /// <summary>
    /// Static, so the value survives scene reloads. Start copies it into the sound button's
    /// selected and disabled flags, and SoundButton flips it.
    /// </summary>
    public static bool IsSound = true;
    /// <summary>
    /// Set to GS.MaxLife in Start. Each crash lowers it by one, a train or mine sets it straight to
    /// 0, and the health power raises it by one.
    /// </summary>
    public static int Health;
    /// <summary>
    /// Forward speed in units per second used by FixedUpdate. GetTruckSpeed sets it from 80 to 140
    /// by difficulty band, and nitro doubles whatever value it holds when nitro starts.
    /// </summary>
    public static int TruckCurrentSpeed;
    public static bool IsStartAnimPlaying;
    public static bool IsEndAnimPlaying;
    public static bool IsFadeIn;
    public static bool IsFadeOut;
    /// <summary>
    /// True while a crash sequence plays. It stops forward motion in FixedUpdate and the input code
    /// in Update, and it makes OnTriggerEnter ignore new contacts until the sequence clears it.
    /// </summary>
    public static bool IsCarCollision;
    public static bool IsDiffChanged;
    public static bool IsGamePaused;
    /// <summary>
    /// Set together with IsGameOver when health reaches zero. Update clears it after filling the
    /// score panel, so that panel work runs only once.
    /// </summary>
    public static bool IsGameOverScreen;
    public static CoinMultiplierStatus CoinXStatusInfo;
    public static MagnetStatus MagnetStatusInfo;
    public static NitroStatus NitroStatusInfo;
    public static ShieldStatus ShieldStatusInfo;
    public static HealthStatus HealthStatusInfo;
    public static bool IsObstacleHelpStarts;
    public static bool IsObstacleTap;
    public static bool IsSpikeHit;
    public static bool IsSpikeActive;
    /// <summary>
    /// Starts at -1 so the first surviving crash increments it to 0. After that it cycles 0, 1, 2
    /// to pick a child camera of goCam.
    /// </summary>
    private int crashCamIndex = -1;
    private TextMesh currPlayerName;
    private Transform bustedScreen;
    private GameObject helpCoin;
    private GameObject helpTapContinue;
    private GameObject helpHealth;
    private GameObject helpShield;
    private GameObject helpNitros;
    private GameObject help2x;
    private GameObject helpMagnet;
    private GameObject helpJump;
    private GameObject helpSwipe;
    private GameObject helpTilt;
    private GameObject helpFinal;
    private GameObject submitScoreToCashplay;
    private GameObject submitButtonGroup;
    private bool isHelpStarts = false;
    /// <summary>
    /// While true, Update waits for any touch to dismiss the power help and returns before all
    /// other gameplay logic.
    /// </summary>
    private bool isCheckTap = false;
    /// <summary>
    /// Distance shown to the player, rounded to two decimals in FixedUpdate. It picks the end
    /// message, is reported to the leaderboard and is added to the lifetime miles.
    /// </summary>
    private float totalRunDistance = 0;
    /// <summary>
    /// Coins gained in this run only, from coin triggers and free-coin powers. It is reported to a
    /// leaderboard only when above zero.
    /// </summary>
    private float collectedCoinIn1Run = 0;
    private int i;
    /// <summary>
    /// Index of the police car's child camera shown on a police hit. It advances after each
    /// survived hit and wraps from 3 back to 0.
    /// </summary>
    private int camPoliceTruck;
    private int turnAngle;
    /// <summary>
    /// Marks "no tap this frame"; posTch is set to it on every frame without a mouse-button press.
    /// </summary>
    private readonly Vector2 vInvalid = new Vector2(0, 0);
    /// <summary>
    /// Keeps the full-screen game-over ad to one showing per run; Start resets it.
    /// </summary>
    private bool isAdDisplayed = false;
    /// <summary>
    /// Only one in-game message shows at a time. While this is true, MessagesText does not replace
    /// goMessageText, and Update hides the message after 2 seconds.
    /// </summary>
    private bool isMessageText = false;
    /// <summary>
    /// True during the post-crash flicker. Update drives the flicker from it and OnTriggerEnter
    /// skips game-over handling while it is set.
    /// </summary>
    private bool isRevoke = false;
    private bool isBGSound, isSFXSound;
    private float fRevokeStartTimer;
    private float flickerReset;
    /// <summary>
    /// Counts seconds only after IsGameOver is set. The score panel appears once it passes 4.
    /// </summary>
    private float gameEndTimer;
    private float fMessageTextTimer;
    private float nitroPowerStartTimer;
    private float shieldPowerStartTimer;
    private float magnetPowerStartTimer;
    private float coinXPowerStartTimer;
    /// <summary>
    /// Half-width of the allowed x range: 8.3 in the "night" scene and 7.2 otherwise. The tilt code
    /// clamps to it and turns more gently outside it.
    /// </summary>
    private float roadBoundary;
    /// <summary>
    /// Delay after starting a night-scene turn animation before the lane move begins.
    /// </summary>
    private float animationWaitTime = 0.125f;
    private float translation;
    private string collidedObjectTag;
    private string collidedObjectName;
    /// <summary>
    /// Multiplier on Time.smoothDeltaTime for the Mathf.Lerp step in TrackChange.
    /// </summary>
    private float swipeSpeed = 6f;
    private Button gameCenterObject;
    private Quaternion target;
    private Vector3 newColliderGoPosCar;
    private Vector3 newColliderGoPosTruck;
    private Transform carTransform;
    private GameObject goBarrelAnim;
    private GameObject goBoxAnim;
    private GameObject goTyreBunchAnim;
    private GameObject goRoadBlockAnim;
    private GameObject camBarrelAnim;
    private GameObject goMainCamera;
    private GameObject goAnimationParent;
    private GameObject gameStartAnim;
    private GameObject goGameEndAnimation;
    private GameObject goMainCamPoliceLight;
    private GameObject goExplosion;
    private GameObject goCam;

    private GameObject goGameCamGUI;
    private GameObject goGamePlayUI;
    private GameObject goBustedScreen;
    private GameObject gameOverBG;
    private GameObject topScore;
    private TextMesh dispScore;
    private TextMesh dispCoin;
    private GameObject follower;

    //Players UI
    private Transform goNitro;
    private Transform goShield;
    private Transform goHealth;
    private Transform goMagnet;
    private Transform go2X;
    private Transform goMiles;
    private Transform goCoins;
    /// <summary>
    /// Screen-space tap areas for the three coin-bought powers, built in GetRects. They stay at
    /// their default value until GetRects runs, so the power buttons cannot be hit before then.
    /// </summary>
    private Rect rectNitro;
    private Rect rectShield;
    private Rect rectHealth;

    private TextMesh textNitro;
    private TextMesh textShield;
    private TextMesh textHealth;
    private GameObject[] arrSounds;

    private GameObject submitScore;

    //GameOver UI
    private Rect rectBufferSmall;
    private TextMesh tmCurrScore;
    private TextMesh tmTotalCoins;
    private TextMesh tmScores;
    private TextMesh tmPlayernames;
    /// <summary>
    /// Tap position with y flipped to a top-left origin, because Input.mousePosition counts y from
    /// the bottom of the screen.
    /// </summary>
    private Vector2 posTch;

    //Messages GO
    private GameObject goMessageText;
    /// <summary>
    /// Shared by nitro and shield. Each fills from 0 toward 1 over POWER_DURATION and is written to
    /// its button's "_CutOff" material float.
    /// </summary>
    private float nitroShieldCutOff;
    private float magnetCutOff;
    private float coinXCutOff;
    private GameObject msg2xCoinCollected;
    private GameObject msgHealthImproved;
    private GameObject msgHealthNotRequired;
    private GameObject msgMagnetCollected;
    private GameObject msgNitroNotAvailable;
    private GameObject msgNotEnoughCoin;
    private GameObject msgShieldNotAvailable;

    //Pause Menu UI
    private Transform soundButton;
    private Transform pauseButton;
    private Rect rectPauseButton;
    private Transform pauseResumeButton;
    private GameObject goPauseMenu;
    private Rect rectPauseResume;
    private Transform pauseRestartButton;
    private Rect rectPauseRestart;
    private Transform pauseMainMenuButton;
    private Rect rectPauseMainMenu;

    private Renderer[] renderers;

    //Check Internet UI
    private TextMesh tmCheckInternetMsg;
    private GameObject goPopupCheckInternet;
    private GameObject helpCar;
    private bool isJumpHelpStarts = false;

    /// <summary>
    /// Total seconds the collected multiplier lasts. Each pickup adds POWER_DURATION, and 0 means
    /// none is running.
    /// </summary>
    private float coinTime = 0.0f;
    /// <summary>
    /// Total seconds the collected magnet lasts. Each pickup adds POWER_DURATION, and 0 means none
    /// is running.
    /// </summary>
    private float magnetTime = 0.0f;

    //Truck Control
    private int totalSounds;
    /// <summary>
    /// Tilt x last used to set the heading. Changes of 0.05 or less from it are ignored unless the
    /// truck is at the road edge.
    /// </summary>
    private float lastYAccValue;
    private float lastTouchY;
    private float lastTouchX;
    private float lastTouchTime;
    /// <summary>
    /// Vertical swipe size as a fraction of screen height, divided by the gesture's duration in
    /// seconds. A result above 0.5 triggers a jump.
    /// </summary>
    private float jumpDiff;
    private float jumpTimeDiff;
    /// <summary>
    /// Horizontal swipe size as a fraction of screen width per second. A result above 0.5 turns
    /// left and below -0.5 turns right in swipe mode.
    /// </summary>
    private float swipeDiff;
    private float swipeTimeDiff;
    /// <summary>
    /// The first power ever granted is drawn from these two values, so GetRandomPower gives the
    /// multiplier or the magnet and never free coins.
    /// </summary>
    private int[] helpPower = new int[] { 2, 4 };
    private bool isTiltHelp = false;
    private bool isFinalHelpText = false;
    /// <summary>
    /// Seconds since the last BackLook animation. In the "night" scene the animation plays once
    /// this reaches 300, if no other action animation is running.
    /// </summary>
    private float backLookTime;
    #endregion

    #region Robber Truck
    public TrailRenderer PlayerTrail;
    public GameObject HeadLightGroup;
    #endregion
    private DateTime lastPosChange;
    /// <summary>
    /// Set by LeftTurn and RightTurn together with trackTo, the target lane x. TrackChange clears
    /// both when the truck arrives within 0.06 of the target.
    /// </summary>
    private bool isTrackChange;
    private float trackTo;
    public static bool IsGameOver;
    /// <summary>
    /// Becomes true on the first damaging hit of the run. After that the 10, 20 and 30 mile
    /// clean-run missions cannot complete in this run.
    /// </summary>
    private bool IsHitSomething = false;
    public static bool IsHitTrain;
    public static bool IsTrainActive = false;
    private float difValue;
    /// <summary>
    /// Seconds since the last difficulty step. ChangeDiffculty does nothing until it exceeds 2, so
    /// a distance that stays on a multiple of 3 for many physics steps raises difficulty only once.
    /// </summary>
    private float fLevelChnageTime = 0.0f;
    /// <summary>
    /// Set when the truck passes the collider placed by AddMediumDiff.
    /// </summary>
    public static bool IsTrainChopper = false;
    #region Obstacles
    private int randPower;
    /// <summary>
    /// Layer saved by InternetConnectionFailed and ShowMsgBox so that ICFailedOk can restore it
    /// when the popup closes.
    /// </summary>
    private string lastLayer;
    #endregion
    #endregion

    #region Game Awake
    /// <summary>
    /// Prepares the scene before Start. It registers for button notifications and caches animation,
    /// HUD and help objects. It parks the power help panels off screen so ShowHelp can tween them
    /// in, and it starts the intro animation that Update watches.
    /// </summary>
    void Awake()
    {
        MyDebug.Log("Player Truk Awake Call");
        //Notification Observer's
        NotificationCentre.AddObserver(this, "MainMenu");
        NotificationCentre.AddObserver(this, "Restart");
        NotificationCentre.AddObserver(this, "HighScore");
        NotificationCentre.AddObserver(this, "SoundButton");
        NotificationCentre.AddObserver(this, "ICFailedOk");
        NotificationCentre.AddObserver(this, "Submit2CashPlay");

        // The Find paths used later, such as "Player_Truck/RigCar_wheel_back/skidmarks", rely on
        // this name.
        name = "Player_Truck";
        GS.MainTruck = this.gameObject;

        goAnimationParent = GameObject.Find("ObstaclesAnimation");
        // GameObject.Find returns only active objects, so the obstacle animation children must be
        // switched on before the Find calls below can locate them.
        for (int i = 0; i < goAnimationParent.transform.childCount; i++)
        {
            goAnimationParent.transform.GetChild(i).gameObject.active = true;
        }
        MyDebug.Log("Finiding Animation Objects");
        goBarrelAnim = GameObject.Find("0_Barrel_Anim");
        goBoxAnim = GameObject.Find("1_CartoonBox_Anim");
        goTyreBunchAnim = GameObject.Find("0_TyreBunch_Anim");
        goRoadBlockAnim = GameObject.Find("1_RoadBlock_Anim");

        goGameEndAnimation = GameObject.Find("EndAnimation");
        goMainCamPoliceLight = GameObject.Find("00_MainCame_Police_Light");

        MyDebug.Log("Finidng Gameplay UI Objects");
        goGamePlayUI = GameObject.Find("GamePlay_UI");
        goGameCamGUI = GameObject.Find("GUICam");
        goHealth = GameObject.Find("GamePlay_UI/01_Health").transform;
        goShield = GameObject.Find("GamePlay_UI/02_Shield").transform;
        goNitro = GameObject.Find("GamePlay_UI/03_Nitro").transform;
        go2X = GameObject.Find("GamePlay_UI/04_2x").transform;
        goMagnet = GameObject.Find("GamePlay_UI/05_Magnet").transform;
        goMiles = GameObject.Find("GamePlay_UI/10_Distance").transform;
        goCoins = GameObject.Find("GamePlay_UI/09_Coins").transform;

        helpCoin = GameObject.Find("HelpUI/01_Coin");
        helpHealth = GameObject.Find("HelpUI/02_Health");
        helpShield = GameObject.Find("HelpUI/03_Shield");
        helpNitros = GameObject.Find("HelpUI/04_Nitro");
        help2x = GameObject.Find("HelpUI/05_2x");
        helpMagnet = GameObject.Find("HelpUI/06_Magnet");
        helpTapContinue = GameObject.Find("HelpUI/08_TapContinue");
        helpJump = GameObject.Find("HelpUI/09_JumpHelp");
        helpSwipe = GameObject.Find("HelpUI/10_SwipeHelp");
        helpTilt = GameObject.Find("HelpUI/10_TiltHelp");
        helpFinal = GameObject.Find("HelpUI/12_FinalHelp");
        // The tap prompt starts at zero scale, and ContinueAnimation scales it up to 1. The power
        // help panels sit at y -5 and the coin help at +5 until ShowHelp moves them into view.
        helpTapContinue.transform.localScale = new Vector3(0f, 0f, 0f);
        helpHealth.transform.localPosition = new Vector3(helpHealth.transform.localPosition.x, -5f, 0f);
        helpShield.transform.localPosition = new Vector3(helpShield.transform.localPosition.x, -5f, 0f);
        helpNitros.transform.localPosition = new Vector3(helpNitros.transform.localPosition.x, -5f, 0f);
        help2x.transform.localPosition = new Vector3(help2x.transform.localPosition.x, -5f, 0f);
        helpMagnet.transform.localPosition = new Vector3(helpMagnet.transform.localPosition.x, -5f, 0f);
        helpCoin.transform.localPosition = new Vector3(helpCoin.transform.localPosition.x, 5f, 0f);
        helpTapContinue.SetActiveRecursively(true);
        helpHealth.SetActiveRecursively(true);
        helpShield.SetActiveRecursively(true);
        helpNitros.SetActiveRecursively(true);
        help2x.SetActiveRecursively(true);
        helpMagnet.SetActiveRecursively(true);
        helpCoin.SetActiveRecursively(true);
        // The jump, swipe, tilt and final help stay hidden. The jump-help branch in Update,
        // ShowSwipeControlHelp and ShowFinalHelpText each switch theirs on when needed.
        helpJump.SetActiveRecursively(false);
        helpSwipe.SetActiveRecursively(false);
        helpTilt.SetActiveRecursively(false);
        helpFinal.SetActiveRecursively(false);
        goMainCamera = GameObject.Find("Main Camera");
        follower = GameObject.Find("Follower");

        MyDebug.Log("Finding start animation object");
        gameStartAnim = GameObject.Find("Police_Start_Anim");

        GameEngine.UnPauseGame();
        gameStartAnim.animation.Play("Take 001");
        // Update waits for the intro clip to stop playing. It then attaches the camera to
        // Follower, starts the fade and the banner ad, and destroys the intro object.
        IsStartAnimPlaying = true;
    }
    #endregion
    #region Game Start
    /// <summary>
    /// Caches the remaining UI and sound objects, applies the sound settings and resets all run
    /// state and power statuses. It also makes nitro and shield Ready when the saved coin count
    /// already covers their cost.
    /// </summary>
    void Start()
    {
        IsHitSomething = false;
        carTransform = transform;
        // SoundController is moved under Follower so it travels with the camera rig. Restart and
        // MainMenu move it back under 00_ScriptObject_SS before leaving the scene.
        GameObject.Find("SoundController").transform.parent = GameObject.Find("Follower").transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0, 0, 0);
        isAdDisplayed = false;
        Screen.sleepTimeout = 0;
        // The truck travels toward negative z, so the collider lands 1000 units ahead. Passing it
        // sets IsTrainChopper in OnTriggerEnter.
        AddMediumDiff(1000);
        IsDiffChanged = false;

        MyDebug.Log("Setting Power effect as normal status");
        NitroStatusInfo = NitroStatus.Deactive;
        ShieldStatusInfo = ShieldStatus.Deactive;
        HealthStatusInfo = HealthStatus.NotRequried;
        MagnetStatusInfo = MagnetStatus.Deactive;
        CoinXStatusInfo = CoinMultiplierStatus.X1;

        MyDebug.Log("Geting Score and coin Textes");
        dispScore = GameObject.Find("GamePlay_UI/10_Distance/Text").GetComponent<TextMesh>();
        dispCoin = GameObject.Find("GamePlay_UI/09_Coins/Text").GetComponent<TextMesh>();
        dispCoin.text = PGS.PlayerProgress.Coins.ToString("f0");
        dispScore.text = "0.0";

        MyDebug.Log("Truck Effect object finding");
        Nitro1 = GameObject.Find("NOsFlame1");
        Nitro2 = GameObject.Find("NOsFlame2");
        FXPowerUse = GameObject.Find("FXPowerIn");
        FXMagnetPower = GameObject.Find("FXMagnet");

        MyDebug.Log("Finding Sounds for the game");
        // Every lookup uses arrSounds[(int)Sounds.X], so each slot index below must equal that
        // Sounds value. Slots 3/4 and 14/15 are assigned out of textual order but still by index.
        totalSounds = System.Enum.GetNames(typeof(Sounds)).Length;
        arrSounds = new GameObject[totalSounds];
        arrSounds[ 0] = GameObject.Find("sounds/Barrel_Collision");
        arrSounds[ 1] = GameObject.Find("sounds/Box_Collision");
        arrSounds[ 2] = GameObject.Find("sounds/Busted_Speech");
        arrSounds[ 4] = GameObject.Find("sounds/Car_Horn");
        arrSounds[ 3] = GameObject.Find("sounds/Car_Crash_Burn");
        arrSounds[ 5] = GameObject.Find("sounds/Mine_Activation");
        arrSounds[ 6] = GameObject.Find("sounds/Mine_Blast_Burn");
        arrSounds[ 7] = GameObject.Find("sounds/Nitros_Activation");
        arrSounds[ 8] = GameObject.Find("sounds/Police_Siren_Loop");
        arrSounds[ 9] = GameObject.Find("sounds/Power_Collect");
        arrSounds[10] = GameObject.Find("sounds/Robber_Arrest");
        arrSounds[11] = GameObject.Find("sounds/Shield_Activation");
        arrSounds[12] = GameObject.Find("sounds/Skid");
        arrSounds[13] = GameObject.Find("sounds/Spikes");
        arrSounds[15] = GameObject.Find("sounds/Truck_Jump");
        arrSounds[14] = GameObject.Find("sounds/Truck_Loop");

        isBGSound = PGS.PlayerProgress.IsMusic;
        isSFXSound = PGS.PlayerProgress.IsSFX;
        SetSoundVolumes();
        GameEngine._BGSoundController.ChangeBGSound();
        // Slot 14 is the looping engine sound. Crashes pause it through Sounds.TruckLoop, and
        // Update stops it at game over.
        GS.PlaySound(arrSounds[14].audio);
        animation.Play("wheel");

        MyDebug.Log("Setting tuck poistions");
        GS.DifficultyLevel = GS.Difficulty.One;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Negative padding passed to GetBoundingRect for the pause menu buttons; 480-pixel-wide
        // screens get the smaller inset.
        if (Screen.width == 480)
        {
            rectBufferSmall = new Rect(-5f,-8f, -5f, -8f);
        }
        else
        {
            rectBufferSmall = new Rect(-20f,-20f, -20f, -20f);
        }

        MyDebug.Log("Finding In-Game Pause Menu objects");
        // The pause menu, busted screen, score panels and internet popup below are each activated
        // briefly so Find and GetChild can reach their children, then deactivated until needed.
        goPauseMenu = GameObject.Find("GamePlay_UI/08_PauseMenu");
        goPauseMenu.SetActiveRecursively(true);
        pauseButton = GameObject.Find("07_PauseButton").transform;
        rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera);
        soundButton = GameObject.Find("11_Sound").transform;
        soundButton.GetComponent<Button>().IsSelected = !IsSound;
        soundButton.GetComponent<Button>().IsDisabled = !IsSound;
        pauseResumeButton = GameObject.Find("01_Resume").transform;
        pauseRestartButton = GameObject.Find("02_Restart").transform;
        pauseMainMenuButton = GameObject.Find("03_MainMenu").transform;
        goPauseMenu.SetActiveRecursively(false);

        MyDebug.Log("Getting busted screen");
        goBustedScreen = GameObject.Find("Gameplay_BustedScreen");
        goBustedScreen.SetActiveRecursively(true);
        bustedScreen = goBustedScreen.transform.GetChild(0).transform;
        goBustedScreen.SetActiveRecursively(false);

        MyDebug.Log("Getting GameOver window objects");
        gameOverBG = GameObject.Find("UIGamePlay/00_BG");
        gameOverBG.active = false;
        submitScore = GameObject.Find("Gameplay_ScoreUI/_submitScore");
        submitScore.SetActiveRecursively(true);
        currPlayerName = GameObject.Find("Gameplay_ScoreUI/_submitScore/01_PlayerName").gameObject.GetComponent<TextMesh>();
        tmCurrScore = GameObject.Find("Gameplay_ScoreUI/_submitScore/03_Score").GetComponent<TextMesh>();
        tmTotalCoins = GameObject.Find("Gameplay_ScoreUI/_submitScore/05_Coins").GetComponent<TextMesh>();
        submitScoreToCashplay = GameObject.Find("Gameplay_ScoreUI/_submitScore/10_Submit2CashPlay");
        submitButtonGroup = GameObject.Find("Gameplay_ScoreUI/_submitScore/09_ButtoonGroup");
        submitScore.SetActiveRecursively(false);

        MyDebug.Log("Find the Gameover Highscore objects");
        topScore = GameObject.Find("Gameplay_ScoreUI/_topScore");
        topScore.SetActiveRecursively(true);
        gameCenterObject = GameObject.Find("04_GameCenter").GetComponent<Button>();
        // The Game Center button is usable only when the profile status reads "login", compared
        // case-insensitively.
        if (PGS.CurrentProfile.Status.ToLower() == "login")
        {
            gameCenterObject.IsDisabled = false;
        }
        else
        {
            gameCenterObject.IsDisabled = true;
        }
        tmPlayernames = GameObject.Find("Gameplay_ScoreUI/_topScore/02_PlayerName").GetComponent<TextMesh>();
        tmScores = GameObject.Find("Gameplay_ScoreUI/_topScore/03_Score").GetComponent<TextMesh>();
        topScore.SetActiveRecursively(false);
        GS.DisplayHighScore(tmPlayernames, tmScores, "cmt2highscores");

        Nitro1.SetActiveRecursively(false);
        Nitro2.SetActiveRecursively(false);

        MyDebug.Log("Getting In-Game Messages");
        msg2xCoinCollected = GameObject.Find("Gameplay_Message/_2xCoinCollected");
        msgHealthImproved = GameObject.Find("Gameplay_Message/_healthImproved");
        msgHealthNotRequired = GameObject.Find("Gameplay_Message/_healthNotRequire");
        msgMagnetCollected = GameObject.Find("Gameplay_Message/_magnetCollected");
        msgNitroNotAvailable = GameObject.Find("Gameplay_Message/_nitroNotAvailable");
        msgNotEnoughCoin = GameObject.Find("Gameplay_Message/_notEnoughCoin");
        msgShieldNotAvailable = GameObject.Find("Gameplay_Message/_shieldNotAvailable");

        MyDebug.Log("Adjusting Gameplay UI Objects position");
        renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (!textHealth)
        {
            textHealth = GameObject.Find("GamePlay_UI/01_Health/CostText").GetComponent<TextMesh>();
        }

        if (!textShield)
        {
            textShield = GameObject.Find("GamePlay_UI/02_Shield/CostText").GetComponent<TextMesh>();
        }

        if (!textNitro)
        {
            textNitro = GameObject.Find("GamePlay_UI/03_Nitro/CostText").GetComponent<TextMesh>();
        }

        textNitro.text = string.Empty;
        textShield.text = string.Empty;
        textHealth.text = string.Empty;
        // These costs match the coin checks in Update: 100 for nitro, 200 for shield and 300 for
        // health.
        textNitro.text = 100.ToString();
        textShield.text = 200.ToString();
        textHealth.text = 300.ToString();

        SetHealth();

        MyDebug.Log("Getting Internet Error windows");
        goPopupCheckInternet = GameObject.Find("_popupCheckInternet");
        goPopupCheckInternet.SetActiveRecursively(true);
        tmCheckInternetMsg = GameObject.Find("_checkInternetPopupMsg").GetComponent<TextMesh>();
        goPopupCheckInternet.SetActiveRecursively(false);
        goGameCamGUI.SetActiveRecursively(false);

        // The "night" scene gets a wider road: 8.3 against 7.2.
        if (Application.loadedLevelName == "night")
        {
            roadBoundary = 8.3f;
        }
        else
        {
            roadBoundary = 7.2f;
        }

        GS.CarPos = (int)GS.CarPostion.Middle;
        gameEndTimer = 0.0f;
        Health = GS.MaxLife;
        IsFadeIn = false;
        IsFadeOut = false;
        IsGameOverScreen = false;
        IsGameOver = false;
        IsGamePaused = false;
        IsDiffChanged = false;
        IsCarCollision = false;
        IsEndAnimPlaying = false;
        TruckCurrentSpeed = 80;
        CoinXStatusInfo = CoinMultiplierStatus.X1;
        NitroStatusInfo = NitroStatus.Deactive;
        if (PlayerTrail)
        {
            PlayerTrail.gameObject.active = false;
        }
        if (HeadLightGroup)
        {
            HeadLightGroup.SetActiveRecursively(true);
        }

        // Throughout this class, a "_CutOff" of 0 goes with the Ready state and 1.01 with the
        // unavailable state.
        if (PGS.PlayerProgress.Coins >= 100)
        {
            NitroStatusInfo = NitroStatus.Ready;
            goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0.0f);
        }
        else
        {
            goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
        }

        MagnetStatusInfo = MagnetStatus.Deactive;
        ShieldStatusInfo = ShieldStatus.Deactive;
        FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
        GameEngine._MagnetEffect.MagnetEffect("Off");
        if (PGS.PlayerProgress.Coins >= 200)
        {
            ShieldStatusInfo = ShieldStatus.Ready;
            goShield.gameObject.renderer.material.SetFloat("_CutOff", 0.0f);
        }
        else
        {
            goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
        }

        HealthStatusInfo = HealthStatus.NotRequried;
        SetHealth();
        coinTime = 0;
        magnetTime = 0;
        // Taps on the pause button count only on the "Base" layer, which GetRects sets. Until then
        // pausing is off.
        GameEngine.CurrentLayer = "GamePlay";
    }
    #endregion

    #region Game Update
    // Update is called once per frame
    void Update()
    {
        // Reads input, then runs the game's per-frame stages in order. When an earlier stage
        // returns, the later stages do not run: help overlay, pause menu, the paused or crashed
        // guard, gesture input, tutorial prompts, game-over panel, power state machines and
        // steering.
        if (Input.GetMouseButtonDown(0))
        {
            // A tap counts only on the frame the button goes down. Every other frame resets posTch
            // to vInvalid, so each rect test below fires at most once per press.
            posTch.x = Input.mousePosition.x;
            posTch.y = Screen.height - Input.mousePosition.y;
        }
        else
        {
            posTch = vInvalid;
        }

        if (isMessageText)
        {
            // Each message hides after 2 seconds of smoothed frame time, and the timer is reset
            // for the next one.
            fMessageTextTimer += Time.smoothDeltaTime;
            if (fMessageTextTimer > 2.0f)
            {
                goMessageText.SetActiveRecursively(false);
                fMessageTextTimer = 0.0f;
                isMessageText = false;
            }
        }

        #region GameStart
        // Runs once, because the branch sets IsStartAnimPlaying false and destroys the intro
        // object.
        if (IsStartAnimPlaying && !gameStartAnim.animation.isPlaying)
        {
            MyDebug.Log("Game Starting Animatio is over");
            IsStartAnimPlaying = false;
            gameStartAnim.active = false;
            goMainCamera.transform.parent = follower.transform;
            goMainCamera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            goMainCamera.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            goMainCamera.GetComponent<FadeInFadeOut>().enabled = true;
            FadeInFadeOut.alpha = 1;
            // Without the power help, the magnet and 2x buttons are moved to y 5.5, the same place
            // HidePowerButton sends them. Their help panels are hidden.
            if (!PGS.PlayerProgress.IsShowHelp)
            {
                goMagnet.localPosition = new Vector3(goMagnet.localPosition.x, 5.5f, goMagnet.localPosition.z);
                go2X.localPosition = new Vector3(go2X.localPosition.x, 5.5f, go2X.localPosition.z);
                help2x.SetActiveRecursively(false);
                helpMagnet.SetActiveRecursively(false);
            }
            IsFadeIn = true;
            goGameCamGUI.active = true;
            // After 1 second this clears IsFadeIn, and if power help is still pending it starts
            // ShowHelp.
            StartCoroutine(WaitForCamFadeIn());
            ShowAds();
            Destroy(gameStartAnim);

            // When the final help text is still to be shown, GetRects is deferred until
            // ShowFinalHelpText ends. Until then the pause and power buttons stay unusable.
            if (!PGS.PlayerProgress.IsFinalHelpText)
            {
                MyDebug.Log("Gettign Rects");
                GetRects();
            }
        }
        #endregion
        #region Show Help
        // ContinueAnimation sets isCheckTap once the tap prompt is up. Any touch then hides every
        // power help panel, parks the magnet and 2x buttons and unpauses. The return skips the
        // rest of Update for every frame the overlay is up, including the frame of the tap.
        if (isCheckTap)
        {
            if (Input.touchCount > 0 || _IxlaVelInput.IsTouchDown)
            {
                isCheckTap = false;
                helpTapContinue.SetActiveRecursively(false);
                helpHealth.SetActiveRecursively(false);
                help2x.SetActiveRecursively(false);
                helpShield.SetActiveRecursively(false);
                helpMagnet.SetActiveRecursively(false);
                helpNitros.SetActiveRecursively(false);
                helpCoin.SetActiveRecursively(false);
                goMagnet.localPosition = new Vector3(goMagnet.localPosition.x, 5.5f, goMagnet.localPosition.z);
                go2X.localPosition = new Vector3(go2X.localPosition.x, 5.5f, go2X.localPosition.z);
                GameEngine.UnPauseGame();
            }
            return;
        }
        #endregion
        #region Obstacle Help
        // While obstacle help is open, a touch posts CloseObstacleHelp for whichever component
        // listens for it.
        if (IsObstacleHelpStarts && !IsObstacleTap)
        {
            if (Input.touchCount > 0 || _IxlaVelInput.IsTouchDown)
            {
                MyDebug.Log("Obstacle Help Tap Found");
                NotificationCentre.PostNotification(this, "CloseObstacleHelp");
            }
        }
        #endregion
        #region Jump Help
        // The jump tutorial tracks the first spawned car clone. It compares absolute z values
        // because the truck moves toward negative z. When the gap is under 25, for example 20, the
        // game slows down and shows the jump prompt. OffJumpHelp clears it after the jump sound or
        // a crash.
        if (PGS.PlayerProgress.IsJumpHelp)
        {
            if (!helpCar)
            {
                helpCar = GameObject.Find("Vehicle_Car1(Clone)");
            }
            else if ((Mathf.Abs(helpCar.transform.position.z) - Mathf.Abs(transform.position.z)) < 25)
            {
                GameEngine.SlowMo();
                isJumpHelpStarts = true;
                helpJump.SetActiveRecursively(true);
            }
            else if ((Mathf.Abs(helpCar.transform.position.z) - Mathf.Abs(transform.position.z)) < -5)
            {
                OffJumpHelp();
            }
        }
        #endregion
        #region PAUSE
        //Pause Button
        if (!goPauseMenu.active && rectPauseButton.Contains(posTch) && GameEngine.CurrentLayer == "Base")
        {
            MyDebug.Log("Pause Menu calling");
            // The banner ad is removed and progress saved before pausing. Resume calls ShowAds to
            // bring the banner back.
            AdsManager.Instance.DestroyBannerAd();
            PGS.SavePlayerPreferences();
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(true);
            GameEngine.PauseGame();
            goPauseMenu.SetActiveRecursively(true);
            GameEngine.CurrentLayer = "PauseMenu";
            if (isTiltHelp)
            {
                helpSwipe.SetActiveRecursively(false);
                helpTilt.SetActiveRecursively(false);
            }
            rectPauseRestart = GameEngine.GetBoundingRect(pauseRestartButton, goGameCamGUI.camera, rectBufferSmall);
            rectPauseResume = GameEngine.GetBoundingRect(pauseResumeButton, goGameCamGUI.camera, rectBufferSmall);
            rectPauseMainMenu = GameEngine.GetBoundingRect(pauseMainMenuButton, goGameCamGUI.camera, rectBufferSmall);
        }
        //Main Menu
        else if (pauseMainMenuButton.gameObject.active && rectPauseMainMenu.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(false);
            GameEngine.UnPauseGame();
            // The pause menu calls the same handlers the notification system uses, passing a fresh
            // ButtonEventArgs.
            MainMenu(new ButtonEventArgs());
        }
        //Restart
        else if (pauseRestartButton.gameObject.active && rectPauseRestart.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(false);
            GameEngine.UnPauseGame();
            Restart(new ButtonEventArgs());
        }
        //Resume
        else if (pauseResumeButton.gameObject.active && rectPauseResume.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            _SFXController.AudioPlaySFX(0);
            GameEngine.CurrentLayer = "Base";
            GameEngine.UnPauseGame();
            PlayPauseSounds(false);    
            ShowAds();
            if (isTiltHelp)
            {
                if (PGS.PlayerProgress.Controls == ControlStyle.Swipe)
                {
                    helpSwipe.SetActiveRecursively(true);
                }
                else if (PGS.PlayerProgress.Controls == ControlStyle.Accelerometer)
                {
                    helpTilt.SetActiveRecursively(true);
                }
            }
            goPauseMenu.SetActiveRecursively(false);
        }
        #endregion

        // Everything below this point stops while the pause menu is open, the engine is paused or
        // a crash sequence plays.
        if (IsGamePaused || GameEngine.IsPaused || IsCarCollision)
            return;
        backLookTime += Time.smoothDeltaTime;
        if (backLookTime >= 300f && Application.loadedLevelName == "night")
        {
            backLookTime = 0f;
            // BackLook plays only when none of the listed action animations is running, so it
            // never cuts into a jump, skid, crash or turn.
            if (!animation.IsPlaying("jump") && !animation.IsPlaying("mineblast") && !animation.IsPlaying("skid_1") && !animation.IsPlaying("skid_2") && !animation.IsPlaying("carCollision") && !animation.IsPlaying("fallDown") && !animation.IsPlaying("roadBlockCollide") && !animation.IsPlaying("LTurn") && !animation.IsPlaying("RTurn"))
            {
                MyDebug.Log("Back Look Animation");
                animation.Play("BackLook");
                animation.PlayQueued("wheel");
            }
        }
        if (_IxlaVelInput.IsTouchDown)
        {
            lastTouchY = _IxlaVelInput.TouchDown.y;
            lastTouchX = _IxlaVelInput.TouchDown.x;
            lastTouchTime = Time.time;
        }
        // Worked example: a touch from y 800 to y 300 on a 1000-pixel screen over 0.25 s gives 0.5
        // / 0.25 = 2.0, which is above 0.5, so the truck jumps. A horizontal swipe counts only
        // when the vertical fraction is under 0.25, so one gesture never both jumps and changes
        // lane.
        if (!goPauseMenu.active && !IsGameOver && !IsCarCollision && !IsGamePaused && _IxlaVelInput.IsTouchUp)
        {
            jumpDiff = (lastTouchY - _IxlaVelInput.TouchUp.y) / Screen.height;
            if (jumpDiff < 0.25f)
            {
                // For example, from x 600 to x 200 on an 800-pixel screen over 0.5 s gives 0.5 /
                // 0.5 = 1.0. That is above 0.5, so LeftTurn runs in swipe mode.
                swipeDiff = (lastTouchX - _IxlaVelInput.TouchUp.x) / Screen.width;
            }
            else
            {
                swipeDiff = 0;
            }
            jumpTimeDiff = Time.time - lastTouchTime;
            jumpDiff = jumpDiff / jumpTimeDiff;
            swipeTimeDiff = Time.time - lastTouchTime;
            swipeDiff = swipeDiff / swipeTimeDiff;
        }
        else
        {
            jumpDiff = 0;
            swipeDiff = 0;
        }
        if (jumpDiff > 0.5f)
        {
            TruckJump();
        }
        // During power help or jump help, the truck can jump but none of the later stages run.
        if (PGS.PlayerProgress.IsShowHelp || PGS.PlayerProgress.IsJumpHelp)
            return;
        // ShowSwipeControlHelp clears IsControlHelp before its first yield. It therefore starts
        // once, and the return below does not fire on that same frame.
        if (!PGS.PlayerProgress.IsJumpHelp && PGS.PlayerProgress.IsControlHelp)
        {
            StartCoroutine(ShowSwipeControlHelp());
        }
        if (PGS.PlayerProgress.IsControlHelp)
            return;
        // A new ShowFinalHelpText can start each frame until one of them sets isFinalHelpText.
        // Each rechecks the saved flag after its 2 second wait, so only the first one to get there
        // shows the text.
        if (!PGS.PlayerProgress.IsObstacleHelp && PGS.PlayerProgress.IsFinalHelpText && !isFinalHelpText)
        {
            StartCoroutine(ShowFinalHelpText());
        }
        #region Game Over
        // Once the end animation starts, music and the engine loop are stopped and any open
        // message is hidden. The panel work below waits until 4 seconds after IsGameOver.
        if (IsEndAnimPlaying || IsGameOver)
        {
            GameEngine._BGSoundController.StopBGMusic();
            GS.StopSound(arrSounds[(int)Sounds.TruckLoop].audio);
            if (goMessageText)
            {
                goMessageText.SetActiveRecursively(false);
            }
            if (IsGameOver)
            {
                gameEndTimer += Time.smoothDeltaTime;
            }
            if (gameEndTimer > 4.0f && IsGameOverScreen && IsGameOver)
            {
                //Ad_GameoverScreen
                if (!isAdDisplayed)
                {
                    isAdDisplayed = true;
                    AdsManager.Instance.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
                }
                goBustedScreen.SetActiveRecursively(false);
                goBustedScreen.active = true;
                if (IsGameOverScreen)
                {
                    submitScore.SetActiveRecursively(true);
                    submitButtonGroup.SetActiveRecursively(true);
                    submitScoreToCashplay.SetActiveRecursively(false);
                    GameEngine.CurrentLayer = "HighScore";
                    // The end message is chosen by distance band. For example, 7.5 miles selects
                    // message 1. Only runs ending between 5.01 and 10 miles add to GamePlayed, and
                    // only while the player has not rated. Once GamePlayed passes 3, the review
                    // prompt is shown and the count starts again.
                    if (GameEngine.Between(totalRunDistance, 0f, 5f))
                    {
                        currPlayerName.text = GS.GameEndMessage[0];
                    }
                    else if (GameEngine.Between(totalRunDistance, 5.01d, 10d))
                    {
                        if (!PGS.PlayerProgress.IsAleradyRated)
                        {
                            GS.GamePlayed += 1;
                        }
                        currPlayerName.text = GS.GameEndMessage[1];
                    }
                    else if (GameEngine.Between(totalRunDistance, 10.01d, 20d))
                    {
                        currPlayerName.text = GS.GameEndMessage[2];
                    }
                    else if (totalRunDistance > 20.0f)
                    {
                        currPlayerName.text = GS.GameEndMessage[3];
                    }
                    if (GS.GamePlayed > 3)
                    {
                        PGS.AskForReview("You broke out like a daredevil, my friend!\nShare your reviews and tell us now!!");
                        GS.GamePlayed = 0;//re-assign by counter
                        PGS.IsInReview = true;
                    }
                    tmCurrScore.text = totalRunDistance.ToString() + " miles";
                    tmTotalCoins.text = PGS.PlayerProgress.Coins + " coins";
                    // Clearing the flag keeps the panel, ad and message from being rebuilt on
                    // later frames.
                    IsGameOverScreen = false;           //No need to next call            
                    gameEndTimer = 0.0f;
                }
                return; //If game Over then no need to next code;
            }
        }
        #endregion
        #region Revoke Animation
        // Flicker rule: a renderer is hidden while flickerReset modulo 0.5 is below 0.125. At 0.6
        // s, 0.1 - 0.125 floors to -1, so it is hidden; at 0.8 s, 0.3 - 0.125 floors to 0, so it
        // is shown. The magnet effect's renderer stays off throughout.
        if (isRevoke)
        {
            flickerReset += Time.smoothDeltaTime;
            foreach (Renderer r in renderers)
            {
                if (r.gameObject.name == "FXMagnet")
                {
                    r.enabled = false;
                }
                else
                {
                    r.enabled = (Mathf.Floor(flickerReset % 0.5f - 0.125f) < 0.0f) ? false : true;
                }
            }
            fRevokeStartTimer += Time.smoothDeltaTime;
        }
        // After REVOKE_END_TIME seconds the timers reset and StopRevokeAnimation turns every
        // renderer except FXMagnet back on.
        if (fRevokeStartTimer >= REVOKE_END_TIME)
        {
            flickerReset = 0;
            fRevokeStartTimer = 0;
            isRevoke = false;
            StopRevokeAnimation();
        }
        #endregion
        #region Check_Coin_Availablility
        //Nitro
        if (NitroStatusInfo == NitroStatus.Deactive)
        {
            if (PGS.PlayerProgress.Coins >= 100)
            {
                NitroStatusInfo = NitroStatus.Ready;
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0.0f);
            }
            else
            {
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
            }
        }
        //Nitro
        if (!goPauseMenu.active && rectNitro.Contains(posTch))
        {
            if (NitroStatusInfo == NitroStatus.Ready && ShieldStatusInfo != ShieldStatus.Running && PGS.PlayerProgress.Coins >= 100)
            {
                NitroStatusInfo = NitroStatus.Running;
                PGS.PlayerProgress.Coins -= 100;
                PGS.SavePlayerPreferences();
                nitroPowerStartTimer = 0.0f;
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Spent", "Nitros");
                FuseAPI.RegisterEvent("Coins", PGS.FuseAPIData);
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Used", "Nitors");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);

                PGS.PlayerProgress.A_NitrosUsed += 1;
                if (PGS.PlayerProgress.A_NitrosUsed >= 10)
                {
                    PGS.PlayerProgress.A_10Nitros = true;
                    if (PGS.PlayerProgress.A_NitrosUsed == 10)
                    {
                        GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                        MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[3], "Use Nitro power 10 times.");
                    }
                }
                FXPowerUse.GetComponent<FXAnimation>().Flag = true;
                GS.PlaySound(arrSounds[(int)Sounds.NitrosActivation].audio);
                TruckCurrentSpeed *= 2;
            }
            else if (PGS.PlayerProgress.Coins < 100)
                MessagesText(msgNotEnoughCoin);
            else
                MessagesText(msgNitroNotAvailable);
        }
        // While nitro is Running, its button fills at timer / POWER_DURATION; 2.5 s gives 0.25.
        // Finished stops the camera shake and moves to FOV. FOV hides the flames and returns to
        // Ready or Deactive depending on coins.
        switch (NitroStatusInfo)
        {
            case NitroStatus.Running:
                Nitro1.SetActiveRecursively(true);
                Nitro2.SetActiveRecursively(true);
                nitroPowerStartTimer += Time.smoothDeltaTime;
                goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = true;
                nitroShieldCutOff = (nitroPowerStartTimer / POWER_DURATION);
                nitroShieldCutOff = Mathf.Clamp(nitroShieldCutOff, 0.0f, 1.01f);
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", nitroShieldCutOff);
                break;
            case NitroStatus.Finished:
                MyDebug.Log("Nitros Finsihed");
                NitroStatusInfo = NitroStatus.FOV;   //Setting FOV         
                goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = false;
                break;
            case NitroStatus.FOV:
                MyDebug.Log("Nitros FOV");
                Nitro1.SetActiveRecursively(false);
                Nitro2.SetActiveRecursively(false);
                if (PGS.PlayerProgress.Coins >= 100)
                {
                    NitroStatusInfo = NitroStatus.Ready;
                    goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0.0f);
                    MyDebug.Log("Nitros Ready");
                }
                else
                {
                    goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
                    NitroStatusInfo = NitroStatus.Deactive;
                    MyDebug.Log("Nitros Deactived");
                }
                break;
            default:
                break;
        }
        // After 10 seconds nitro is marked Finished, and GetTruckSpeed restores the speed for the
        // current difficulty band.
        if (nitroPowerStartTimer >= POWER_DURATION)
        {
            nitroPowerStartTimer = 0.0f;
            NitroStatusInfo = NitroStatus.Finished;
            GetTruckSpeed();
        }
        //Shield
        if (ShieldStatusInfo == ShieldStatus.Deactive)
        {
            if (PGS.PlayerProgress.Coins >= 200)
            {
                ShieldStatusInfo = ShieldStatus.Ready;
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 0.0f);
            }
            else
            {
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
            }
        }
        //Shield
        if (!goPauseMenu.active && rectShield.Contains(posTch))
        {
            // The shield needs Ready status, no running nitro and 200 coins, so the two paid
            // powers never run together. Its timer also advances once on the activation frame.
            if (ShieldStatusInfo == ShieldStatus.Ready && NitroStatusInfo != NitroStatus.Running && PGS.PlayerProgress.Coins >= 200)
            {
                ShieldStatusInfo = ShieldStatus.Running;
                shieldPowerStartTimer += Time.smoothDeltaTime;
                PGS.PlayerProgress.Coins -= 200;
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Spent", "Shield");
                FuseAPI.RegisterEvent("Coins", PGS.FuseAPIData);
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Used", "Shield");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);

                PGS.PlayerProgress.A_ShieldsUsed += 1;
                if (PGS.PlayerProgress.A_ShieldsUsed >= 10)
                {
                    PGS.PlayerProgress.A_10Shields = true;
                    if (PGS.PlayerProgress.A_ShieldsUsed == 10)
                    {
                        GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                        MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[3], "Use Shield power 10 times.");
                    }
                }

                PGS.SavePlayerPreferences();
                FXPowerUse.GetComponent<FXAnimation>().Flag = true;
                GS.PlaySound(arrSounds[(int)Sounds.ShieldActivation].audio);
                TruckShield.SetActiveRecursively(true);
            }
            else if (PGS.PlayerProgress.Coins < 200)
                MessagesText(msgNotEnoughCoin);
            else
                MessagesText(msgShieldNotAvailable);
        }
        // Finished hides the shield and drops straight to Deactive. The Deactive check above makes
        // it Ready again on a later frame if 200 coins remain.
        switch (ShieldStatusInfo)
        {
            case ShieldStatus.Running:
                shieldPowerStartTimer += Time.smoothDeltaTime;
                nitroShieldCutOff = (shieldPowerStartTimer / POWER_DURATION);
                nitroShieldCutOff = Mathf.Clamp(nitroShieldCutOff, 0.0f, 1.01f);
                goShield.gameObject.renderer.material.SetFloat("_CutOff", nitroShieldCutOff);
                break;
            case ShieldStatus.Finished:
                TruckShield.SetActiveRecursively(false);
                ShieldStatusInfo = ShieldStatus.Deactive;
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
                break;
            default:
                break;
        }
        if (shieldPowerStartTimer >= POWER_DURATION)
        {
            shieldPowerStartTimer = 0.0f;
            ShieldStatusInfo = ShieldStatus.Finished;
            GameObject.Find("Player_Truck/RigCar_body/Shield0/Shield").active = false;
        }
        // Health is offered only at 300 coins with Health above 0 and below the maximum. Full
        // health gives the "not required" message, and anything else gives "not enough coin".
        if (PGS.PlayerProgress.Coins >= 300 && Health > 0 && Health < GS.MaxLife)
        {
            HealthStatusInfo = HealthStatus.Ready;
        }
        else if (Health >= GS.MaxLife)
        {
            HealthStatusInfo = HealthStatus.NotRequried;
        }
        else
        {
            HealthStatusInfo = HealthStatus.NotAvailable;
        }
        if (!goPauseMenu.active && rectHealth.Contains(posTch))
        {
            if (HealthStatusInfo == HealthStatus.Ready)
            {
                GS.PlaySound(arrSounds[(int)Sounds.PowerCollect].audio);
                Health += 1;
                SetHealth();
                PGS.PlayerProgress.Coins -= 300;
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Spent", "Health Boost");
                FuseAPI.RegisterEvent("Coins", PGS.FuseAPIData);
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Used", "Helth Boost");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);

                PGS.PlayerProgress.A_RepairsUsed += 1;
                if (PGS.PlayerProgress.A_RepairsUsed >= 10)
                {
                    PGS.PlayerProgress.A_10Repairs = true;
                    if (PGS.PlayerProgress.A_RepairsUsed == 10)
                    {
                        GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                        MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[3], "Use Health power 10 times.");
                    }
                }

                PGS.SavePlayerPreferences();
                MessagesText(msgHealthImproved);
            }
            else if (HealthStatusInfo == HealthStatus.NotAvailable)
            {
                MessagesText(msgNotEnoughCoin);
            }
            else if (HealthStatusInfo == HealthStatus.NotRequried)
            {
                MessagesText(msgHealthNotRequired);
            }
        }
        //Magnet
        if (magnetPowerStartTimer >= magnetTime && magnetTime > 0f)
        {
            MagnetStatusInfo = MagnetStatus.FOV;
        }
        switch (MagnetStatusInfo)
        {
            case MagnetStatus.Active:
                magnetPowerStartTimer += Time.smoothDeltaTime;
                // The button fills at elapsed / magnetTime. After two pickups magnetTime is 20, so
                // at 5 s the value is 0.25.
                magnetCutOff = (magnetPowerStartTimer / magnetTime);
                magnetCutOff = Mathf.Clamp(magnetCutOff, 0f, 1.01f);
                goMagnet.gameObject.renderer.material.SetFloat("_CutOff", magnetCutOff);
                break;
            case MagnetStatus.FOV:
                magnetPowerStartTimer = 0.0f;
                magnetTime = 0f;
                FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
                GameEngine._MagnetEffect.MagnetEffect("Off");
                StartCoroutine(HidePowerButton(goMagnet.gameObject));
                MagnetStatusInfo = MagnetStatus.Deactive;
                break;
        }
        //2x Coin
        if (coinXPowerStartTimer >= coinTime && coinTime > 0f)
        {
            CoinXStatusInfo = CoinMultiplierStatus.FOV;
        }
        switch (CoinXStatusInfo)
        {
            case CoinMultiplierStatus.FOV:
                coinXPowerStartTimer = 0.0f;
                coinTime = 0f;
                StartCoroutine(HidePowerButton(go2X.gameObject));
                CoinXStatusInfo = CoinMultiplierStatus.Deactive;
                break;
            case CoinMultiplierStatus.Deactive:
                CoinXStatusInfo = CoinMultiplierStatus.X1;
                break;
            case CoinMultiplierStatus.X2:
            case CoinMultiplierStatus.X3:
                coinXPowerStartTimer += Time.smoothDeltaTime;
                coinXCutOff = (coinXPowerStartTimer / coinTime);
                coinXCutOff = Mathf.Clamp(coinXCutOff, 0f, 1.01f);
                go2X.gameObject.renderer.material.SetFloat("_CutOff", coinXCutOff);
                break;
        }
        #endregion

        // Outside the road bounds the tilt steering uses 20 degrees per unit of tilt instead of
        // 40.
        if (!GameEngine.Between(transform.position.x, -roadBoundary, roadBoundary))
        {
            turnAngle = 20;
        }
        else
        {
            turnAngle = 40;
        }
        if (!IsGamePaused || !IsGameOver || !GameEngine.IsPaused)
        {
            switch (PGS.PlayerProgress.Controls)
            {
                case ControlStyle.Swipe:
                    if (swipeDiff > 0.5f)
                    {
                        StartCoroutine(LeftTurn());
                    }
                    else if (swipeDiff < -0.5f)
                    {
                        StartCoroutine(RightTurn());
                    }
                    break;
                case ControlStyle.Accelerometer:
                    // At the edge zone, within 0.8 of roadBoundary (beyond 6.4 on a 7.2 road),
                    // tilting further outward sets sign to 0. The heading then becomes straight
                    // ahead, so the truck stops drifting off the road.
                    int sign = 1;
                    if (transform.position.x < -(roadBoundary - 0.8f))
                    {
                        if (Input.acceleration.normalized.x > 0.0f)
                        {
                            sign = 0;
                        }
                    }
                    else if (transform.position.x > (roadBoundary - 0.8f))
                    {
                        if (Input.acceleration.normalized.x < 0.0f)
                        {
                            sign = 0;
                        }
                    }
                    else
                    {
                        sign = 1;
                    }

                    // The heading is tilt x times turnAngle times sign, so a tilt of 0.3 on the
                    // road gives 12 degrees. Transform.Translate in FixedUpdate works in local
                    // space, so this yaw turns forward motion into sideways drift.
                    if (!GameEngine.Between(Input.acceleration.normalized.x - lastYAccValue, -0.05, 0.05) || sign == 0)
                    {
                        transform.eulerAngles = new Vector3(0.0f, Input.acceleration.normalized.x * turnAngle * sign, 0.0f);
                        lastYAccValue = Input.acceleration.normalized.x;
                    }

                    // A hard clamp keeps the truck inside the road whatever heading the tilt
                    // produced.
                    float Pos = Mathf.Clamp(transform.position.x, -roadBoundary, roadBoundary);
                    transform.position = new Vector3(Pos, transform.position.y, transform.position.z);
                    // Dead zones: a tilt at or beyond 0.6 in either direction, or one strictly
                    // between zero and 0.05, resets the heading to straight.
                    if (Input.acceleration.normalized.x * 100 >= 60 || ((Input.acceleration.normalized.x * 100) > 0 && (Input.acceleration.normalized.x * 100) < 5))
                    {
                        transform.eulerAngles = new Vector3(0.0f, 0, 0.0f);
                    }

                    if (Input.acceleration.normalized.x * 100 <= -60 || ((Input.acceleration.normalized.x * 100) < 0 && (Input.acceleration.normalized.x * 100) > -5))
                    {
                        transform.eulerAngles = new Vector3(0.0f, 0, 0.0f);
                    }
                    break;
            }
        }
        // The lane move is stepped once per frame until TrackChange finds the truck within 0.06 of
        // the target.
        if (isTrackChange)
        {
            TrackChange();
        }
        TrainSpeed = TruckCurrentSpeed * 0.0445f;
    }
    #endregion

    #region Game Fixed Update
    /// <summary>
    /// Moves the truck each physics step while no crash, end animation or zero health blocks it. It
    /// also updates the distance, checks the clean-run missions, refreshes the HUD text and gives
    /// ChangeDiffculty a chance to step difficulty.
    /// </summary>
    void FixedUpdate()
    {
        if (!IsCarCollision && !IsEndAnimPlaying && Health > 0)
        {
            // Any sinking below y -0.01 is snapped back to the ground height 0.
            if (carTransform.position.y < -0.01f)
            {
                Vector3 vNewPos = carTransform.position;
                vNewPos.y = 0;
                carTransform.position = vNewPos;
            }
            translation = Time.smoothDeltaTime * TruckCurrentSpeed;
            // The truck always moves toward negative z in local space; at speed 80 and a 0.02 s
            // step that is 1.6 units.
            carTransform.Translate(0, 0, -translation);
            // The distance counter is scaled and rounded to two decimals through a string. A
            // TotalDist of 10000 gives 5.39957, stored as 5.4.
            totalRunDistance = float.Parse((SphereAdd.TotalDist * 0.000539956788998d).ToString("f2"));

            // The clean-run missions unlock in order 10, 20, 30, and only the next locked tier is
            // checked. Each needs IsHitSomething to be false for the current run.
            if (!PGS.PlayerProgress.A_30Clear && !PGS.PlayerProgress.A_20Clear && !PGS.PlayerProgress.A_10Clear)
            {
                if (totalRunDistance >= 10.0f && IsHitSomething == false)
                {
                    PGS.PlayerProgress.A_10Clear = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[4], "Clean run for 10 miles.");
                }
            }
            else if (!PGS.PlayerProgress.A_30Clear && !PGS.PlayerProgress.A_20Clear && PGS.PlayerProgress.A_10Clear)
            {
                if (totalRunDistance >= 20.0f && IsHitSomething == false)
                {
                    PGS.PlayerProgress.A_20Clear = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[4], "Clean run for 20 miles.");
                }
            }
            else if (!PGS.PlayerProgress.A_30Clear && PGS.PlayerProgress.A_20Clear && PGS.PlayerProgress.A_10Clear)
            {
                if (totalRunDistance >= 30.0f && IsHitSomething == false)
                {
                    PGS.PlayerProgress.A_30Clear = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[4], "Clean run for 30 miles.");
                }
            }
            dispScore.text = totalRunDistance.ToString();
            dispCoin.text = PGS.PlayerProgress.Coins.ToString("f0");
            ChangeDiffculty();
        }
    }
    #endregion

    #region Game Triggers
    /// <summary>
    /// A coroutine, so crash handling can wait for cameras and animations. First it applies pickups
    /// and destructible obstacles. Then, unless the shield runs or the truck is flickering, it
    /// filters for damaging tags, cancels running powers, applies per-obstacle damage, and either
    /// recovers the truck or starts the game-over sequence.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider collision)
    {
        // Contacts during a crash sequence, the end animation or at zero health are ignored
        // completely.
        if (IsCarCollision || IsEndAnimPlaying || Health == 0)
            yield break;
        collidedObjectTag = collision.gameObject.tag;
        collidedObjectName = collision.gameObject.name;
        #region GAME_PLAY
        switch (collidedObjectTag)
        {
            case "tagMediumDiff":
                IsTrainChopper = true;
                break;

            case "tagCurrencyOneDollor":
                // Coins, lifetime collected coins and the per-run count all grow by the current
                // multiplier value.
                PGS.PlayerProgress.Coins += (1 * (int)CoinXStatusInfo);
                PGS.PlayerProgress.CollectedCoins += (1*(int)CoinXStatusInfo);
                collectedCoinIn1Run += (1*(int)CoinXStatusInfo);
                _SFXController.AudioPlaySFX(2);
                Destroy(collision.gameObject);
                break;

            #region Animation_Gameplay
            case "tagAnimBarrel":
                GS.PlaySound(arrSounds[(int)Sounds.BarrelCollision].audio);
                // Obstacles named "_Obstacles" announce their removal through the ObstacleRemove
                // notification before being destroyed.
                if (collidedObjectName == "_Obstacles")
                {
                    NotificationCentre.PostNotification(this, "ObstacleRemove");
                }
                Destroy(collision.gameObject);
                goBarrelAnim.SetActiveRecursively(true);
                // The shared barrel animation object is moved to where the hit barrel stood and
                // replayed, so only one barrel animation exists at a time.
                goBarrelAnim.transform.position = collision.gameObject.transform.position;
                goBarrelAnim.animation.Play();
                Instantiate(Resources.Load("Prefabs/Explosion/Barrel_Explosion"), new Vector3(goBarrelAnim.transform.position.x, 1f, goBarrelAnim.transform.position.z), Quaternion.identity);
                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                    animation.PlayQueued("wheel", QueueMode.CompleteOthers);
                }
                GetRandomPower();
                break;

            case "tagAnimBox":
                GS.PlaySound(arrSounds[(int)Sounds.BoxCollision].audio);
                Instantiate(Resources.Load("Prefabs/Explosion/dustSpark"), new Vector3(collision.transform.position.x, (collision.transform.position.y + 2), collision.transform.position.z + (-3)), Quaternion.identity);
                Destroy(collision.gameObject);
                if (collidedObjectName == "_Obstacles")
                {
                    NotificationCentre.PostNotification(this, "ObstacleRemove");
                }
                goBoxAnim.SetActiveRecursively(true);
                goBoxAnim.transform.position = collision.gameObject.transform.position;
                goBoxAnim.animation.Play();
                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                    animation.PlayQueued("wheel", QueueMode.CompleteOthers);
                }
                GetRandomPower();
                break;

            case "tagAnimTyreBunch":
                GS.PlaySound(arrSounds[(int)Sounds.BoxCollision].audio);
                Instantiate(Resources.Load("Prefabs/Explosion/dustSpark"), new Vector3(collision.transform.position.x, (collision.transform.position.y + 2), collision.transform.position.z + (-3)), Quaternion.identity);
                Destroy(collision.gameObject);
                if (collidedObjectName == "_Obstacles")
                {
                    NotificationCentre.PostNotification(this, "ObstacleRemove");
                }
                goTyreBunchAnim.SetActiveRecursively(true);
                goTyreBunchAnim.transform.position = collision.gameObject.transform.position;
                Vector3 newPos = goTyreBunchAnim.transform.position;
                newPos.y = 1;
                goTyreBunchAnim.transform.position = newPos;
                goTyreBunchAnim.animation.Play();
                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                }
                else if (Application.loadedLevelName != "night")
                {
                    // Random.Range with int bounds excludes the upper bound, so this plays
                    // balance_1 or balance_2.
                    animation.Play("balance_" + UnityEngine.Random.Range(1, 3));
                }
                animation.PlayQueued("wheel", QueueMode.CompleteOthers);
                GetRandomPower();
                break;

            case "tagAnimRoadBlock":
                goRoadBlockAnim.SetActiveRecursively(true);
                goRoadBlockAnim.transform.position = collision.gameObject.transform.position;
                Destroy(collision.gameObject);
                goRoadBlockAnim.animation.Play();
                if (collidedObjectName == "_Obstacles")
                {
                    NotificationCentre.PostNotification(this, "ObstacleRemove");
                }
                // Outside the "night" scene a road block behaves like a box: it gives a power and
                // exits before any damage handling.
                if (Application.loadedLevelName != "night")
                {
                    GS.PlaySound(arrSounds[(int)Sounds.BoxCollision].audio);
                    animation.Play("balance_" + UnityEngine.Random.Range(1, 3));
                    animation.PlayQueued("wheel", QueueMode.CompleteOthers);
                    GetRandomPower();
                    yield break;
                }
                break;

            case "tagCF":
                GameObject.Find("Crossing_front").animation.Play();
                GetRandomPower();
                break;

            case "tagCB":
                GameObject.Find("Crossing_back").animation.Play();
                GetRandomPower();
                break;
            #endregion
        }
        #endregion
        #region GAMEOVER
        // A running shield or an active flicker skips all damage; only the pickups and obstacle
        // effects above apply.
        if (ShieldStatusInfo == ShieldStatus.Running || isRevoke)
        {
            //if Shield Power is Running, no need to remove other gameObject
        }
        else
        {
            switch (collidedObjectTag)
            {
                case "tagGameOverPolice":
                case "tagGameOverTruck":
                case "tagGameOverCar":
                case "tagGameOverTrain":
                case "tagGameOverMine":
                case "tagSpikeStrip":
                case "tagAnimRoadBlock":
                    // Road blocks cause damage only in the "night" scene.
                    if (Application.loadedLevelName.ToLower() != "night" && collidedObjectTag == "tagAnimRoadBlock")
                        break;//Road Block Only For New Road(Need Revoke)
                    // Removing the obstacle's rigidbody keeps physics from acting on it while the
                    // crash plays.
                    if (collision.rigidbody)
                        Destroy(collision.rigidbody);
                    // A damaging hit ends nitro at once and cancels any magnet or multiplier,
                    // resetting their timers and hiding their buttons.
                    if (NitroStatusInfo == NitroStatus.Running)
                    {
                        goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = false;
                        NitroStatusInfo = NitroStatus.Finished;
                    }
                    if (MagnetStatusInfo == MagnetStatus.Active)
                    {
                        magnetPowerStartTimer = 0.0f;
                        magnetTime = 0f;
                        FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
                        GameEngine._MagnetEffect.MagnetEffect("Off");
                        StartCoroutine(HidePowerButton(goMagnet.gameObject));
                        MagnetStatusInfo = MagnetStatus.Deactive;
                    }
                    if (PGS.PlayerProgress.IsJumpHelp && isJumpHelpStarts)
                    {
                        OffJumpHelp();
                    }
                    switch (CoinXStatusInfo)
                    {
                        case CoinMultiplierStatus.FOV:
                        case CoinMultiplierStatus.Deactive:
                        case CoinMultiplierStatus.X1:
                            break;
                        default:
                            coinXPowerStartTimer = 0.0f;
                            coinTime = 0f;
                            StartCoroutine(HidePowerButton(go2X.gameObject));
                            CoinXStatusInfo = CoinMultiplierStatus.Deactive;
                            break;
                    }
                    break;
                default:
                    // Every other tag stops here, so coins and destructible obstacles never reach
                    // the damage code.
                    yield break;
            }
            #region GAMEOVER
            switch (collidedObjectTag)
            {
                case "tagAnimRoadBlock":
                    if (Application.loadedLevelName == "night")
                    {
                        IsCarCollision = true;
                        GS.PlaySound(arrSounds[(int)Sounds.CollideSound].audio);
                        Health -= 1;
                        IsHitSomething = true;
                        SetHealth();
                        if (Health > 0)
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(0.34f));
                        }
                        else
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(0.34f));
                        }
                        GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    }
                    break;
                // A spike strip costs one health. It does not set IsCarCollision, so the truck
                // keeps moving while stopSkid plays the skid, and no flicker follows it.
                case "tagSpikeStrip":
                    Health -= 1;
                    SetHealth();
                    IsSpikeHit = true;
                    IsHitSomething = true;
                    GS.PlaySound(arrSounds[(int)Sounds.Skid].audio);
                    GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks").SetActiveRecursively(true);
                    StartCoroutine(stopSkid());
                    // At zero health a short wait lets the skid show before the end sequence
                    // below.
                    if (Health == 0)
                    {
                        yield return StartCoroutine(GameEngine.Wait(0.4f));
                    }
                    break;
                case "tagGameOverPolice":
                    if (Application.loadedLevelName == "night")
                    {
                        IsCarCollision = true;
                    }
                    if (camPoliceTruck == 3)
                    {
                        camPoliceTruck = 0;
                    }
                    // The police vehicle's second child holds three cameras; camPoliceTruck picks
                    // one and is advanced after the hit if the truck survives.
                    collision.gameObject.transform.parent.GetChild(1).transform.GetChild(camPoliceTruck).gameObject.active = true;
                    GS.PlaySound(arrSounds[(int)Sounds.CollideSound].audio);
                    IsHitSomething = true;
                    Health -= 1;
                    GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    SetHealth();
                    Instantiate(Resources.Load("Prefabs/Explosion/PoliceTruck_Particle"), new Vector3(transform.position.x, 1f, transform.position.z - 1f), Quaternion.identity);
                    GameObject.Find(collidedObjectName + "/PoliceTruck_Particle").renderer.enabled = true;
                    GameEngine.SlowMo();
                    if ((Application.loadedLevelName != "night") || (Health == 0))
                    {
                        if (Application.loadedLevelName == "night")
                        {

                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(0.34f));
                        }
                        else
                        {
                            collision.transform.parent.animation.Play("hit");
                        }
                    }
                    else if (Application.loadedLevelName == "night")
                    {
                        animation.Play("fallDown");
                        StartCoroutine(StartOnBackTrail(0.34f));
                    }
                    if (Health != 0)
                    {
                        yield return StartCoroutine(GameEngine.Wait(0.3f));
                        collision.gameObject.transform.parent.GetChild(1).transform.GetChild(camPoliceTruck).gameObject.active = false;
                        camPoliceTruck = camPoliceTruck + 1;
                    }
                    GameEngine.UnPauseGame();
                    break;

                case "tagGameOverCar":
                    IsCarCollision = true;
                    GS.PlaySound(arrSounds[(int)Sounds.CollideSound].audio);
                    Health -= 1;
                    IsHitSomething = true;
                    GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    SetHealth();
                    // The traffic car becomes a solid collider and is placed 4 units ahead of the
                    // truck along its direction of travel; a truck is placed 8.2 units ahead.
                    // goCam keeps the last crash camera found, so it stays null until a car or
                    // truck crash.
                    collision.GetComponent<BoxCollider>().isTrigger = false;
                    newColliderGoPosCar = collision.transform.position;
                    newColliderGoPosCar.z = transform.position.z - 4;
                    collision.transform.position = newColliderGoPosCar;
                    if (Application.loadedLevelName != "night" || Health == 0)
                    {
                        // Outside the night scene, or on a fatal hit, the wrecked vehicle's second
                        // material copies the first's texture and colour.
                        TextureSwaping(collision.gameObject);
                        goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/Explosion/TrafficCarVehicle_Particle"), new Vector3(base.transform.position.x, 1f, base.transform.position.z - 1f), Quaternion.identity);
                        goCam = GameObject.Find("ExplosionCameraCar");
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(0.34f));
                        }
                    }
                    else if (Application.loadedLevelName == "night")
                    {
                        animation.Play("fallDown");
                        StartCoroutine(StartOnBackTrail(0.34f));
                    }
                    break;
                case "tagGameOverTruck":
                    IsCarCollision = true;
                    Health -= 1;
                    IsHitSomething = true;
                    GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    SetHealth();
                    GS.PlaySound(arrSounds[(int)Sounds.CollideSound].audio);
                    collision.GetComponent<BoxCollider>().isTrigger = false;
                    newColliderGoPosTruck = collision.transform.position;
                    newColliderGoPosTruck.z = transform.position.z - 8.2f;
                    collision.transform.position = newColliderGoPosTruck;
                    if (Application.loadedLevelName != "night" || Health == 0)
                    {
                        TextureSwaping(collision.gameObject);
                        goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/Explosion/TrafficTruckVehicle_Particle"), new Vector3(base.transform.position.x, 1f, base.transform.position.z), Quaternion.identity);
                        goCam = GameObject.Find("ExplosionCameraTruck");
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(0.34f));
                        }
                    }
                    else if (Application.loadedLevelName == "night")
                    {
                        animation.Play("carCollision");
                    }
                    break;

                case "tagGameOverTrain":
                    GS.PlaySound(arrSounds[(int)Sounds.CollideSound].audio);
                    // A train or mine is fatal regardless of remaining health. The truck's body
                    // and wheel materials are swapped for burned ones loaded by the selected
                    // truck's name.
                    Health = 0;
                    GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    IsHitSomething = true;
                    IsHitTrain = true;
                    SetHealth();
                    // The truck is pushed 4 units back along +z, against its direction of travel.
                    transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.z + 4));
                    GameObject.Find(name + "/RigCar_body/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_body") as Material;
                    GameObject.Find(name + "/RigCar_wheel_back/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    GameObject.Find(name + "/RigCar_wheel_front/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    animation.Play("mineblast");
                    goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/Explosion/Train_Particle"), new Vector3(base.transform.position.x, 1f, base.transform.position.z - 1f), Quaternion.identity);
                    break;

                case "tagGameOverMine":
                    Health = 0;
                    GS.PauseSound(arrSounds[(int)Sounds.TruckLoop].audio);
                    IsHitSomething = true;
                    SetHealth();
                    Destroy(collision.gameObject);
                    GS.PlaySound(arrSounds[(int)Sounds.MineBlastBurn].audio);
                    animation.Play("mineblast");
                    GameObject.Find(name + "/RigCar_body/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_body") as Material;
                    GameObject.Find(name + "/RigCar_wheel_back/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    GameObject.Find(name + "/RigCar_wheel_front/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/Explosion/MineExplosion"), new Vector3(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y - 1, collision.gameObject.transform.position.z + 2), Quaternion.identity);
                    break;
            }
            if (Health > 0)
            {
                // Surviving crashes rotate through the three crash cameras under goCam: 0, 1, 2,
                // then 0 again.
                crashCamIndex++;
                if (crashCamIndex >= 3)
                    crashCamIndex = 0;
                if (goCam)
                {
                    goCam.transform.GetChild(crashCamIndex).gameObject.active = true;
                    goMainCamera.active = false;
                }
                animation.Stop("wheel");
                goMainCamPoliceLight.SetActiveRecursively(false);
                // The crash view holds for 1.5 s. Then the main camera, police lights and wheel
                // animation come back, and the obstacle and explosion are destroyed.
                yield return new WaitForSeconds(1.5f);
                StartCoroutine(WaitForCamFadeIn());
                FadeInFadeOut.alpha = 1;
                if (goCam)
                {
                    goCam.transform.GetChild(crashCamIndex).gameObject.active = false;
                    goMainCamera.active = true;
                }
                goMainCamPoliceLight.SetActiveRecursively(true);
                animation.Play("wheel");
                if (goCam)
                {
                    goCam.transform.GetChild(crashCamIndex).GetComponent<GrayscaleEffect>().enabled = false;
                }
                if (collision)
                {
                    Destroy(collision.gameObject);
                }
                Destroy(goExplosion);
            }
            else if (Health <= 0)
            {
                animation.Stop("wheel");
                goMainCamPoliceLight.SetActiveRecursively(false);
                Vector3 vNewPos = goGameEndAnimation.transform.position;
                // The end animation is placed 19 units behind the truck, on its +z side, level
                // with its x.
                vNewPos.z = (base.transform.position.z) + 19f;
                vNewPos.x = base.transform.position.x;
                goGameEndAnimation.transform.position = vNewPos;
                goGameEndAnimation.SetActiveRecursively(true);
                SmoothFollow sf = GameObject.Find("Follower").GetComponent<SmoothFollow>();
                sf.CamDistance = new Vector3(0, 7, 20);
                LookTo lt = GameObject.Find("LookTo").GetComponent<LookTo>();
                lt.CamDistance = new Vector3(0, 7, 20);
                GameEngine.SlowMo();
                IsEndAnimPlaying = true;
                // Positions are rounded before comparing with 2. In the middle lane x is 2.3,
                // which rounds to 2, so both police cars stay. At 6.6 it rounds to 7 and police
                // car_2 is hidden; below -2 police car_3 is hidden.
                if (Mathf.RoundToInt(base.transform.position.x) > Mathf.RoundToInt(2.3f))
                {
                    GameObject.Find("EndAnimation/Police_End_Anim/police car_2").SetActiveRecursively(false);
                }
                else if (Mathf.RoundToInt(base.transform.position.x) < Mathf.RoundToInt(-2.3f))
                {
                    GameObject.Find("EndAnimation/Police_End_Anim/police car_3").SetActiveRecursively(false);
                }
                goGameEndAnimation.transform.GetChild(0).animation.Play();
                AdsManager.Instance.DestroyBannerAd();
                PGS.SavePlayerPreferences();

                #region GamerFire API
                IsGameOverScreen = true;
                IsGameOver = true;
                // Logged-in players report distance, and when any coins were collected this run,
                // also the per-run and lifetime coin totals. Guests report nothing.
                if (PGS.CurrentProfile.Status.ToLower() == "login")
                {
                    string playerName = GameEngine.Left(PGS.CurrentProfile.FirstName + " " + PGS.CurrentProfile.LastName, 30);
                    PGS.PlayerProgress.LocalLeaderboards.Report("cmt2highscores", playerName, totalRunDistance);
                    if (collectedCoinIn1Run > 0)
                    {
                        PGS.PlayerProgress.LocalLeaderboards.Report("cmt2CoinsInOneRun", playerName, collectedCoinIn1Run);
                        PGS.PlayerProgress.LocalLeaderboards.Report("cmt2CollectedCoins", playerName, PGS.PlayerProgress.CollectedCoins);
                    }
                }
                #endregion

                #region Mission
                PGS.PlayerProgress.A_MilesRan += totalRunDistance;
                UnityEngine.Debug.Log(totalRunDistance + "   " + PGS.PlayerProgress.A_MilesRan);
                //Missions
                if (PGS.PlayerProgress.A_MilesRan >= 300 && !PGS.PlayerProgress.A_300Miles)
                {
                    PGS.PlayerProgress.A_100Miles = true;
                    PGS.PlayerProgress.A_200Miles = true;
                    PGS.PlayerProgress.A_300Miles = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[0], "Run for 300 miles.");
                    PGS.SavePlayerPreferences();
                }
                else if (PGS.PlayerProgress.A_MilesRan >= 200 && !PGS.PlayerProgress.A_200Miles)
                {
                    PGS.PlayerProgress.A_100Miles = true;
                    PGS.PlayerProgress.A_200Miles = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[0], "Run for 200 miles.");
                    PGS.SavePlayerPreferences();
                }
                else if (PGS.PlayerProgress.A_MilesRan >= 100 && !PGS.PlayerProgress.A_100Miles)
                {
                    PGS.PlayerProgress.A_100Miles = true;
                    GameObject MissionPop = (GameObject)Instantiate(Resources.Load("Prefabs/MissionPopUp"));
                    MissionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[0], "Run for 100 miles.");
                    PGS.SavePlayerPreferences();
                }
                PGS.SavePlayerPreferences();
                #endregion
                // Mine deaths wait 1.5 s before the busted screen, and every other death waits 1
                // s.
                if (collidedObjectTag == "tagGameOverMine")
                {
                    yield return new WaitForSeconds(1.5f);
                }
                else
                {
                    yield return new WaitForSeconds(1.0f);
                }
                goBustedScreen.SetActiveRecursively(true);
                gameOverBG.SetActiveRecursively(true);
                goGamePlayUI.SetActiveRecursively(false);
                goGameCamGUI.active = true;
                bustedScreen.animation.Play();
                goMainCamPoliceLight.SetActiveRecursively(false);
                GS.PlaySound(arrSounds[(int)Sounds.BustedSpeech].audio);
                GS.PlaySound(arrSounds[(int)Sounds.RobberArrested].audio);
                GameEngine.UnPauseGame();
            }
            // Both outcomes end here: the crash flag is cleared and speed returns to the current
            // difficulty band. Update then handles the game over if health reached zero.
            IsCarCollision = false;
            GetTruckSpeed();
            if (!IsGameOver)
            {
                isRevoke = false;
                // A surviving crash starts the flicker. Spike strips never start it; neither do
                // road blocks outside the night scene. The engine loop, trail and headlights are
                // restored.
                if (Application.loadedLevelName.ToLower() == "night" && collidedObjectTag != "tagSpikeStrip")
                    isRevoke = true;
                else if (Application.loadedLevelName.ToLower() != "night" && collidedObjectTag != "tagSpikeStrip" && collidedObjectTag != "tagAnimRoadBlock")
                    isRevoke = true;
                GS.PlaySound(arrSounds[(int)Sounds.TruckLoop].audio);
                if (PlayerTrail)
                {
                    PlayerTrail.gameObject.active = false;
                }
                if (HeadLightGroup)
                {
                    HeadLightGroup.SetActiveRecursively(true);
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Progress is saved when the app goes to the background, so coins and mission flags from the
    /// current run persist.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PGS.SavePlayerPreferences();
        }
    }

    #region Start Trail
    /// <summary>
    /// Headlights turn off at once and the trail appears after the delay; callers pass 0.34 s. The
    /// recovery branch of OnTriggerEnter reverses both when the truck survives.
    /// </summary>
    IEnumerator StartOnBackTrail(float time)
    {
        if (HeadLightGroup)
        {
            HeadLightGroup.SetActiveRecursively(false);
        }

        yield return new WaitForSeconds(time);

        if (PlayerTrail)
        {
            PlayerTrail.gameObject.active = true;
        }

    }
    #endregion
    #region GetRect
    /// <summary>
    /// Builds the tap rects for the pause button and the three paid powers, padded by screen size.
    /// 480 and 960 pixel widths use the smallest pads. 1136 pixels or a 16:9 aspect, matched by the
    /// string "1.777778", use the middle set. Setting the "Base" layer then enables the pause
    /// button.
    /// </summary>
    void GetRects()
    {
        if (Screen.width == 480 || Screen.width == 960)
        {
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera, new Rect(20f, 10f, 20f, 10f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera, new Rect(30f, 10f, 30f, 10f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera, new Rect(30f, 10f, 30f, 10f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera, new Rect(30f, 10f, 30f, 10f));
        }
        else if (Screen.width == 1136 || (goGameCamGUI.camera.aspect.ToString("G7") == "1.777778"))
        {
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera, new Rect(20f, 20f, 40f, 20f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera, new Rect(40f, 20f, 30f, 20f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera, new Rect(40f, 20f, 30f, 20f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera, new Rect(40f, 20f, 30f, 20f));
        }
        else
        {
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera, new Rect(40f, 20f, 40f, 20f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera, new Rect(60f, 20f, 30f, 20f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera, new Rect(60f, 20f, 30f, 20f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera, new Rect(60f, 20f, 30f, 20f));
        }
        GameEngine.CurrentLayer = "Base";
    }
    #endregion

    #region ShowAds()
    //Functions
    void ShowAds()
    {
        AdsManager.Instance.ShowAds(AdsType.Banner);
    }
    #endregion

    #region Help
    /// <summary>
    /// The game is paused, so the help panels tween with ignoreTimeScale. The 5.04 s wait covers
    /// the 1 s tweens plus reading time. Clearing and saving IsShowHelp keeps the help from showing
    /// again on later runs.
    /// </summary>
    IEnumerator ShowHelp()
    {
        GameEngine.PauseGame(false, true);
        iTween.MoveTo(helpCoin, iTween.Hash("name", "help", "y", 3.25f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        iTween.MoveTo(help2x, iTween.Hash("name", "help", "y", 0.55f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        iTween.MoveTo(helpHealth, iTween.Hash("name", "help", "y", 0.55f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        iTween.MoveTo(helpShield, iTween.Hash("name", "help", "y", -0.9f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        iTween.MoveTo(helpMagnet, iTween.Hash("name", "help", "y", -0.9f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        iTween.MoveTo(helpNitros, iTween.Hash("name", "help", "y", -2.35f, "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        yield return StartCoroutine(GameEngine.Wait(5.04f));
        StartCoroutine(ContinueAnimation());
        PGS.PlayerProgress.IsShowHelp = false;
        PGS.SavePlayerPreferences();
    }
    /// <summary>
    /// The tap prompt scales in, then pulses between 0.9 and 1.0 every 0.54 s. Update clears
    /// isCheckTap on a touch, and the loop ends at its next check after that.
    /// </summary>
    IEnumerator ContinueAnimation()
    {
        iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 1.0f, "ignoreTimeScale", true, "isLocal", true));
        yield return StartCoroutine(GameEngine.Wait(1.04f));
        isCheckTap = true;
        while (true)
        {
            iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(0.9f, 0.9f, 1.0f), "time", 0.50f, "ignoreTimeScale", true, "isLocal", true));
            yield return StartCoroutine(GameEngine.Wait(0.54f));
            iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.50f, "ignoreTimeScale", true, "isLocal", true));
            yield return StartCoroutine(GameEngine.Wait(0.54f));
            if (!isCheckTap)
            {
                break;
            }
        }
    }
    /// <summary>
    /// The jump sound is delayed to match the animation: 0.5 s normally, 1 s in the night scene,
    /// where no balance clip is queued. The wheel clip is queued so it resumes once the jump clips
    /// end.
    /// </summary>
    void TruckJump()
    {
        animation.Play("jump");
        if (Application.loadedLevelName != "night")
        {
            animation.PlayQueued("balance_1", QueueMode.CompleteOthers);
            StartCoroutine(JumpSound(0.5f));
        }
        else
        {
            StartCoroutine(JumpSound(1f));
        }
        if (!IsCarCollision || !IsEndAnimPlaying)
        {
            animation.PlayQueued("wheel", QueueMode.CompleteOthers);
        }
    }

    private IEnumerator JumpSound(float time)
    {
        yield return new WaitForSeconds(time);
        GS.PlaySound(arrSounds[(int)Sounds.TruckJump].audio);
        // When the jump prompt is showing, the jump itself completes the tutorial.
        if (PGS.PlayerProgress.IsJumpHelp && isJumpHelpStarts)
        {
            OffJumpHelp();
        }
    }

    /// <summary>
    /// Clears the saved jump-help flag and undoes the slow motion started when the prompt appeared.
    /// </summary>
    private void OffJumpHelp()
    {
        PGS.PlayerProgress.IsJumpHelp = false;
        helpJump.SetActiveRecursively(false);
        helpCar = null;
        isJumpHelpStarts = false;
        GameEngine.UnPauseGame();
    }

    /// <summary>
    /// The flag is cleared and saved before anything is shown, so the prompt runs once even if
    /// Update calls this again. The prompt matching the control style scales in over 1 s, stays
    /// until 3 s, and scales out over about 1 s.
    /// </summary>
    IEnumerator ShowSwipeControlHelp()
    {
        PGS.PlayerProgress.IsControlHelp = false;
        PGS.SavePlayerPreferences();
        if (PGS.PlayerProgress.Controls == ControlStyle.Swipe)
        {
            helpSwipe.transform.localScale = new Vector3(0f, 0f, 0f);
            helpSwipe.SetActiveRecursively(true);
            iTween.ScaleTo(helpSwipe, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1.0f, "isLocal", true));
            yield return new WaitForSeconds(3f);
            iTween.ScaleTo(helpSwipe, iTween.Hash("name", "help", "x", 0, "y", 0, "z", 0, "time", 1.0f, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpSwipe.SetActiveRecursively(false);
        }
        else if (PGS.PlayerProgress.Controls == ControlStyle.Accelerometer)
        {
            helpTilt.transform.localScale = new Vector3(0f, 0f, 0f);
            helpTilt.SetActiveRecursively(true);
            iTween.ScaleTo(helpTilt, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1.0f, "isLocal", true));
            helpTilt.animation.Play("helpTilt");
            yield return new WaitForSeconds(3f);
            iTween.ScaleTo(helpTilt, iTween.Hash("name", "help", "x", 0, "y", 0, "z", 0, "time", 1.0f, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpTilt.animation.Stop();
            helpTilt.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// After the 2 s wait the text appears only if the saved flag is still set. It fades in, stays
    /// 5 s and fades out, and the final GetRects call then turns on the pause and power buttons
    /// that were held back during the tutorial.
    /// </summary>
    private IEnumerator ShowFinalHelpText()
    {
        yield return new WaitForSeconds(2f);
        if (PGS.PlayerProgress.IsFinalHelpText)
        {
            isFinalHelpText = true;
            PGS.PlayerProgress.IsFinalHelpText = false;
            PGS.SavePlayerPreferences();
            helpFinal.transform.localScale = new Vector3(0f, 0f, 0f);
            iTween.ColorTo(helpFinal, iTween.Hash("name", "help", "a", 1, "time", 0.01f, "isLocal", true));
            helpFinal.SetActiveRecursively(true);
            iTween.ScaleTo(helpFinal, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1.0f, "isLocal", true));
            yield return new WaitForSeconds(5f);
            iTween.ColorTo(helpFinal, iTween.Hash("name", "help", "a", 0, "time", 1.0f, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpFinal.SetActiveRecursively(false);
            GetRects();
        }
    }
    #endregion

    IEnumerator WaitForTest()
    {
        yield return new WaitForSeconds(0.6f);
        base.transform.eulerAngles = Vector3.zero;
    }

    //Wait for specified amount of seconds
    IEnumerator doWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    /// <summary>
    /// Lanes by x: Left 6.6, Middle 2.3, Right -2.3, Extream -6.6. Turning right moves one lane
    /// toward negative x, and Extream stays put. The new lane is stored before the night-scene
    /// animation wait, so a second swipe during that wait already sees it.
    /// </summary>
    IEnumerator RightTurn()
    {
        switch ((GS.CarPostion)GS.CarPos)
        {
            case GS.CarPostion.Left:
                GS.CarPos = (int)GS.CarPostion.Middle;
                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2f;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = 2.3f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case GS.CarPostion.Middle:
                GS.CarPos = (int)GS.CarPostion.Right;
                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2f;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = -2.3f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case GS.CarPostion.Right:
                GS.CarPos = (int)GS.CarPostion.Extream;          
                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2f;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = -6.6f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case GS.CarPostion.Extream:
                break;
        }
    }

    /// <summary>
    /// The mirror of RightTurn: each step moves one lane toward positive x, and Left stays put.
    /// </summary>
    IEnumerator LeftTurn()
    {
        switch ((GS.CarPostion)GS.CarPos)
        {
            case GS.CarPostion.Left:
                break;

            case GS.CarPostion.Middle:
                GS.CarPos = (int)GS.CarPostion.Left;
                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2f;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = 6.6f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case GS.CarPostion.Right:
                GS.CarPos = (int)GS.CarPostion.Middle;
                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2f;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = 2.3f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;              
                break;

            case GS.CarPostion.Extream:
                GS.CarPos = (int)GS.CarPostion.Right;
                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2f;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = -2.3f;
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;
        }
    }

    /// <summary>
    /// Each frame moves a fraction of the remaining gap, smoothDeltaTime times swipeSpeed. At 1/60
    /// s that fraction is 0.1, so a move from 2.3 to -2.3 covers 0.46 on its first frame. The move
    /// stops within 0.06 of the target.
    /// </summary>
    void TrackChange()
    {
        if (isTrackChange)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, trackTo, Time.smoothDeltaTime * swipeSpeed), transform.position.y, transform.position.z);
            if (GameEngine.Between(transform.position.x, trackTo - 0.06f, trackTo + 0.06f))
            {
                isTrackChange = false;
                trackTo = 0f;
            }
        }
    }

    /// <summary>
    /// Places the collider at the given distance toward negative z, ahead of the truck.
    /// </summary>
    void AddMediumDiff(int distance)
    {
        Instantiate(Resources.Load("Prefabs/Setup/MediumDiffCollider"), new Vector3(0, 0, transform.position.z - distance), Quaternion.identity);
    }

    /// <summary>
    /// Reads the displayed distance back as a number. Difficulty steps up when it is an exact
    /// multiple of 3 (3, 6, 9 ...) and the difficulty value is 13 or less, and at most once per 2
    /// seconds. Speed is re-banded unless nitro runs, and DifficultyChange is posted to listeners.
    /// </summary>
    void ChangeDiffculty()
    {
        fLevelChnageTime += Time.smoothDeltaTime;
        if (fLevelChnageTime <= 2f)
        {
            return;
        }
        difValue = Convert.ToSingle(dispScore.text) % 3;
        if (difValue == 0 && GS.IDifficulty <= 13)
        {
            GS.DifficultyLevel = GS.DifficultyLevel + 1;
            IsDiffChanged = true;
            fLevelChnageTime = 0f;
            if (NitroStatusInfo != NitroStatus.Running)
            {
                GetTruckSpeed();
            }
            NotificationCentre.PostNotification(this, "DifficultyChange");
        }
        else
        {
            IsDiffChanged = false;
        }
    }

    /// <summary>
    /// The health bar cutoff is the missing fraction of life. Health 2 of 3 gives 0.333, full
    /// health 0, and none 1.
    /// </summary>
    void SetHealth()
    {
        goHealth.gameObject.renderer.material.SetFloat("_CutOff", 1.0f - (float)Health / GS.MaxLife);     
    }

    #region Sound
    /// <summary>
    /// With sound on, the music and SFX flags captured in Start are restored; with it off both are
    /// forced false. Then every sound slot is muted or given the saved SFX volume.
    /// </summary>
    void SetSoundVolumes()
    {
        if (IsSound)
        {
            PGS.PlayerProgress.IsMusic = isBGSound;
            PGS.PlayerProgress.IsSFX = isSFXSound;
        }
        else
        {
            PGS.PlayerProgress.IsMusic = false;
            PGS.PlayerProgress.IsSFX = false;
        }

        for (i = 0; i < totalSounds; i++)
        {
            if (IsSound)
            {
                arrSounds[i].audio.mute = !PGS.PlayerProgress.IsSFX;
                arrSounds[i].audio.volume = PGS.PlayerProgress.SFXVolume;
            }
            else
            {
                arrSounds[i].audio.mute = true;
            }
        }
    }

    /// <summary>
    /// Flips the global sound switch, mirrors it on the pressed button, and reapplies the same flag
    /// and mute logic as SetSoundVolumes.
    /// </summary>
    void SoundButton(ButtonEventArgs args)
    {
        IsSound = !IsSound;
        ((Button)args.Sender).IsSelected = !IsSound;
        if (IsSound)
        {
            PGS.PlayerProgress.IsMusic = isBGSound;
            PGS.PlayerProgress.IsSFX = isSFXSound;
        }
        else
        {
            PGS.PlayerProgress.IsMusic = false;
            PGS.PlayerProgress.IsSFX = false;
        }

        for (i = 0; i < totalSounds; i++)
        {
            if (IsSound)
            {
                arrSounds[i].audio.mute = !PGS.PlayerProgress.IsSFX;
                arrSounds[i].audio.volume = PGS.PlayerProgress.SFXVolume;
            }
            else
            {
                arrSounds[i].audio.mute = true;
            }
        }
    }

    /// <summary>
    /// Only sets IsGamePaused, which makes Update return after the pause-menu handling; audio is
    /// untouched.
    /// </summary>
    void PlayPauseSounds(bool pause)
    {
        if (pause)
        {
            IsGamePaused = true;
        }
        else
        {
            IsGamePaused = false;
        }
    }
    #endregion

    /// <summary>
    /// Maps difficulty to speed in bands of two levels. For example, 5 gives 100 and 13 gives 140.
    /// Nothing changes while a crash sequence is playing.
    /// </summary>
    void GetTruckSpeed()
    {
        #region normal
        if (GameEngine.Between(GS.IDifficulty, 0f, 2f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 80;
            }
        }
        else if (GameEngine.Between(GS.IDifficulty, 2.01f, 4f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 90;
            }
        }
        else if (GameEngine.Between(GS.IDifficulty, 4.01f, 6f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 100;
            }
        }
        else if (GameEngine.Between(GS.IDifficulty, 6.01f, 8f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 110;
            }
        }
        else if (GameEngine.Between(GS.IDifficulty, 8.01f, 10f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 120;
            }
        }
        else if (GameEngine.Between(GS.IDifficulty, 10.01f, 12f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 130;
            }
        }
        else if (GS.IDifficulty > 12.0f)
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = 140;
            }
        }
        #endregion
    }

    /// <summary>
    /// The button shrinks to zero over 1 s and is then moved to y 5.5. Its scale is restored
    /// afterwards, so the next pickup only needs to move it back into view.
    /// </summary>
    IEnumerator HidePowerButton(GameObject objectToHide)
    {
        iTween.ScaleTo(objectToHide, iTween.Hash("x", 0f, "y", 0, "isLocal", true, "time", 1));
        yield return new WaitForSeconds(1.04f);
        iTween.MoveTo(objectToHide, iTween.Hash("y", 5.5f, "isLocal", true, "time", 0.01));
        yield return new WaitForSeconds(0.05f);
        // To Restore Power Buttons Scale
        objectToHide.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Nothing happens after game over. The 2x button slides in only when no multiplier is already
    /// running. Each pickup then adds POWER_DURATION to coinTime, so a second pickup extends the
    /// timer rather than restarting it. If the game ends during the slide-in, the status is sent to
    /// FOV for cleanup.
    /// </summary>
    IEnumerator ActiveCoinXPower(int x)
    {
        if (IsGameOver)
        { yield break; }
        goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/LifePower/CollectEffect"), new Vector3(base.transform.position.x, (base.transform.position.y + 1), base.transform.position.z - 3), Quaternion.identity);
        goExplosion.renderer.material.SetColor("_EmisColor", new Color(72, 255, 0));
        CollectEffect.blnCollect = true;
        MessagesText(msg2xCoinCollected);
        if (CoinXStatusInfo <= CoinMultiplierStatus.X1)
        {
            iTween.MoveTo(go2X.gameObject, iTween.Hash("y", 0.5599976f, "isLocal", true, "time", 1.0f, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(1.04f);
            go2X.gameObject.renderer.material.SetFloat("_CuttOff", 0f); //Make it Transparent
        }
        if (!IsGameOver)
        {
            coinTime += POWER_DURATION;
            switch (x)
            {
                case 2:
                    CoinXStatusInfo = CoinMultiplierStatus.X2;
                    break;
                case 3:
                    CoinXStatusInfo = CoinMultiplierStatus.X3;
                    break;
            }
        }
        else
        {
            CoinXStatusInfo = CoinMultiplierStatus.FOV;
        }
    }

    /// <summary>
    /// Same pattern as ActiveCoinXPower. The accumulated magnetTime is also passed to the magnet
    /// effect's PowerDuration, so the effect and the button timer cover the same total.
    /// </summary>
    IEnumerator ActiveMagnetPower()
    {
        if (IsGameOver)
        { yield break; }
        goExplosion = (GameObject)Instantiate(Resources.Load("Prefabs/LifePower/CollectEffect"), new Vector3(base.transform.position.x, (base.transform.position.y + 1), base.transform.position.z - 3), Quaternion.identity);
        goExplosion.renderer.material.SetColor("_EmisColor", new Color(72, 255, 0));
        CollectEffect.blnCollect = true;
        MessagesText(msgMagnetCollected);
        if (MagnetStatusInfo != MagnetStatus.Active)
        {
            iTween.MoveTo(goMagnet.gameObject, iTween.Hash("y", -0.8112411f, "isLocal", true, "time", 1.0f, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(1.04f);
            goMagnet.gameObject.renderer.material.SetFloat("_CuttOff", 0f); //Make it Transparent
        }
        if (!IsGameOver)
        {
            magnetTime += POWER_DURATION;
            MagnetStatusInfo = MagnetStatus.Active;
            FXMagnetPower.GetComponent<FXAnimation>().PowerDuration = magnetTime;
            FXMagnetPower.GetComponent<FXAnimation>().Flag = true;
            GameEngine._MagnetEffect.MagnetEffect(name + "/RigCar_body");
        }
        else
        {
            MagnetStatusInfo = MagnetStatus.FOV;
        }
    }

    /// <summary>
    /// The first call ever, tracked by a saved flag, gives the multiplier or the magnet. Later
    /// calls draw 0 to 4, so each of free coins, multiplier and magnet has a one-in-five chance,
    /// and 1 or 3 grants nothing.
    /// </summary>
    void GetRandomPower()
    {
        if (!PGS.PlayerProgress.IsHelpPowerGiven)
        {
            randPower = UnityEngine.Random.Range(0, 2);
            randPower = helpPower[randPower];
            PGS.PlayerProgress.IsHelpPowerGiven = true;
        }
        else
        {
            randPower = UnityEngine.Random.Range(0, 5);
        }
        MyDebug.Log("Randmo Power: " + randPower);
        switch (randPower)
        {
            case 0:
                MyDebug.Log("Got 10 Free Coins");
                PGS.PlayerProgress.Coins += 10;
                PGS.PlayerProgress.CollectedCoins += 10;
                collectedCoinIn1Run += 10;
                PGS.SavePlayerPreferences();
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Get", "10 Free Coins");
                FuseAPI.RegisterEvent("Coins", PGS.FuseAPIData);
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Get", "10 Free Coins");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);
                break;

            case 2:
                MyDebug.Log("Got Coin Multiplier Power");
                StartCoroutine(ActiveCoinXPower(2));
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Get", "Coin 2x Multiplier");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);
                break;

            case 4:
                MyDebug.Log("Got Coin Magnet Power");
                StartCoroutine(ActiveMagnetPower());
                PGS.FuseAPIData.Clear();
                PGS.FuseAPIData.Add("Get", "Coin Magnet");
                FuseAPI.RegisterEvent("Power Ups", PGS.FuseAPIData);
                break;
        }
    }

    //Texture Swaping
    public void TextureSwaping(GameObject goSwapTexture)
    {
        goSwapTexture.renderer.materials[1].mainTexture = goSwapTexture.renderer.materials[0].mainTexture;
        goSwapTexture.renderer.materials[1].color = goSwapTexture.renderer.materials[0].color;
    }

    /// <summary>
    /// IsFadeIn clears after 1 s. isHelpStarts keeps ShowHelp from starting twice, since this also
    /// runs after every survived crash.
    /// </summary>
    IEnumerator WaitForCamFadeIn()
    {
        yield return new WaitForSeconds(1.0f);
        IsFadeIn = false;
        if (PGS.PlayerProgress.IsShowHelp && !isHelpStarts)
        {
            StartCoroutine(ShowHelp());
            isHelpStarts = true;
        }
    }

    IEnumerator waitForFadeOut()
    {
        yield return new WaitForSeconds(1.00f);
        IsFadeOut = false;
    }

    IEnumerator removeSpark(string carName)
    {
        yield return new WaitForSeconds(0.25f);
        if (GameObject.Find(carName + "/DummyCarCollision"))
        {
            GameObject.Find(carName + "/DummyCarCollision").SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Picks skid_1 or skid_2 at random but always waits skid_1's length before hiding the
    /// skidmarks1 child. It then queues the recovery clips; on a fatal hit it stops after starting
    /// the skid.
    /// </summary>
    IEnumerator stopSkid()
    {
        animation.Play("skid_" + UnityEngine.Random.Range(1, 3));
        if (Health != 0)
        {
            yield return new WaitForSeconds(animation.GetClip("skid_1").length);
            if (GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks"))
            {
                GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks/skidmarks1").SetActiveRecursively(false);
            }
            if (Application.loadedLevelName != "night")
            {
                animation.Play("balance_2", AnimationPlayMode.Queue);
            }
            animation.Play("wheel", AnimationPlayMode.Queue);
        }
    }

    #region Event
    /// <summary>
    /// Guests, whose status reads "logout", get a message box instead of the leaderboard. Otherwise
    /// the top scores are refreshed, the submit panel and HUD are hidden, and the layer becomes
    /// "HighScore".
    /// </summary>
    void HighScore(ButtonEventArgs args)
    {
        if (PGS.CurrentProfile.Status.ToLower() == "logout")
        {
            ShowMsgBox("Oops...!\n\nGuest user can't have access\nto High Score and Leaderboard");
            return;
        }

        GS.DisplayHighScore(tmPlayernames, tmScores, "cmt2highscores");
        topScore.SetActiveRecursively(true);
        PGS.SavePlayerPreferences();
        submitScore.SetActiveRecursively(false);
        goGamePlayUI.SetActiveRecursively(false);
        goGameCamGUI.active = true;
        GameEngine.CurrentLayer = "HighScore";
    }

    /// <summary>
    /// Reached through the notification registered in Awake. After a 2 s wait it shows the button
    /// group and hides the submit object.
    /// </summary>
    IEnumerator Submit2CashPlay(ButtonEventArgs args)
    {
        yield return StartCoroutine(GameEngine.Wait(2f));
        submitButtonGroup.SetActiveRecursively(true);
        submitScoreToCashplay.SetActiveRecursively(false);
    }

    /// <summary>
    /// The sound controller is moved back out of the gameplay rig and the music and SFX preferences
    /// are restored before loading DummyScene. The current scene's name is handed over so that
    /// scene loads it again.
    /// </summary>
    void Restart(ButtonEventArgs args)
    {
        GameEngine.CurrentLayer = "Base";
        GameObject.Find("SoundController").transform.parent = GameObject.Find("00_ScriptObject_SS").transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0, 0, 0);
        PGS.PlayerProgress.IsMusic = isBGSound;
        PGS.PlayerProgress.IsSFX = isSFXSound;
        Resources.UnloadUnusedAssets();
        MainMenuUI.IsDummyScene = true;
        MainMenuUI.NextSceneName = Application.loadedLevelName;
        Application.LoadLevel("DummyScene");
    }

    /// <summary>
    /// Like Restart, but with IsDummyScene false and no scene name handed over, and it shows a
    /// full-screen main-menu ad first.
    /// </summary>
    void MainMenu(ButtonEventArgs args)
    {
        GameObject.Find("SoundController").transform.parent = GameObject.Find("00_ScriptObject_SS").transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0, 0, 0);
        PGS.PlayerProgress.IsMusic = isBGSound;
        PGS.PlayerProgress.IsSFX = isSFXSound;
        AdsManager.Instance.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen);
        GameEngine.CurrentLayer = "Base";
        MainMenuUI.IsDummyScene = false;
        Application.LoadLevel("DummyScene");
    }
    #endregion

    //Explanation Text(Type : Message)
    void MessagesText(GameObject goMessage)
    {
        goMessage.GetComponent<Zoom_Fade>().alpha = 1;
        goMessage.GetComponent<Zoom_Fade>().blnZoom = true;
        goMessage.transform.localScale = new Vector3(2f, 2f, 0.0f);
        Zoom_Fade.IsCheckScaleTime = false;
        if (!isMessageText)
        {
            isMessageText = true;
            goMessage.SetActiveRecursively(true);
            goMessageText = goMessage;
        }
    }

    //Gameplay Transform
    Vector3 gamePlayTransformLocalPos(Transform trObjectPos, float xPos)
    {
        Vector3 vTransPos = trObjectPos.localPosition;
        vTransPos.x = xPos;
        trObjectPos.localPosition = vTransPos;
        return trObjectPos.localPosition;
    }

    Vector3 gamePlayTransformLocalPos(Transform trObjectPos, float xPos, float yPos)
    {
        Vector3 vTransPos = trObjectPos.localPosition;
        vTransPos.x = xPos;
        vTransPos.y = yPos;
        trObjectPos.localPosition = vTransPos;
        return trObjectPos.localPosition;
    }

    Vector3 gamePlayTransformPos(Transform trObjectPos, float xPos)
    {
        Vector3 vTransPos = trObjectPos.position;
        vTransPos.x = xPos;
        trObjectPos.position = vTransPos;
        return trObjectPos.position;
    }

    Vector3 gamePlayTransformPos(Transform trObjectPos, float xPos, float yPos)
    {
        Vector3 vTransPos = trObjectPos.position;
        vTransPos.x = xPos;
        vTransPos.y = yPos;
        trObjectPos.position = vTransPos;
        return trObjectPos.position;
    }
    /// <summary>
    /// Ends the flicker by enabling every cached renderer except the magnet effect's, which stays
    /// hidden.
    /// </summary>
    void StopRevokeAnimation()
    {
        foreach (Renderer r in renderers)
        {
            if (r.gameObject.name == "FXMagnet")
            {
                r.enabled = false;
            }
            else
            {
                r.enabled = true;
            }
        }
    }

    /// <summary>
    /// The popup takes input on the "Base" layer. The previous layer is saved first so that
    /// ICFailedOk can return to it.
    /// </summary>
    void InternetConnectionFailed()
    {
        goPopupCheckInternet.SetActiveRecursively(true);
        tmCheckInternetMsg.text = "Oops!\nInternet connection is not available";
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Base";
    }

    /// <summary>
    /// Reuses the internet popup's text for any message, with the same layer save and restore as
    /// InternetConnectionFailed.
    /// </summary>
    void ShowMsgBox(string message)
    {
        MyDebug.Log("ShowMessagbox");
        tmCheckInternetMsg.text = message;
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Base";
        goPopupCheckInternet.SetActiveRecursively(true);
    }

    /// <summary>
    /// Closes the popup and restores the layer saved when it opened.
    /// </summary>
    void ICFailedOk(ButtonEventArgs args)
    {
        goPopupCheckInternet.SetActiveRecursively(false);
        GameEngine.CurrentLayer = lastLayer;
    }
}
