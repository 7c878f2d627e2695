/*
 * Holds the player's saved state as public fields for XML serialization: coins, purchases,
 * unlocks, selections, audio and help settings, local leaderboards and achievement progress. The
 * XmlInclude attributes let XmlSerializer handle the leaderboard and achievement types stored
 * here. ResetSttings and ResetLeaderbords each reset one subset, and SetDefaults calls both before
 * resetting everything else.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using IxlaVel.Gaming.Engine.Leaderboard;

/// <summary>
/// The PlayerPreferances clas.
/// </summary>
[Serializable]
[XmlInclude(typeof(Leaderboard))]
[XmlInclude(typeof(Score))]
[XmlInclude(typeof(Achievements))]
[XmlInclude(typeof(Achievement))]
[XmlInclude(typeof(Leaderboards))]
public class PlayerPreferance
{
    #region Genral data...

    public float AppVersion;
    public float Coins;
    public float CollectedCoins;
    public bool IsFirstTimeLogin;
    public bool IsAleradyRated;

    #region Help...

    public bool IsShowHelp;
    public bool IsObstacleHelp;
    public bool IsHelpPowerGiven;
    public bool IsJumpHelp;
    public bool IsControlHelp;
    public bool IsFinalHelpText;

    #endregion

    #region InApps

    public bool IsShowAds;
    public bool AnnaPurchased;
    public bool BrukePurchased;
    public bool LilyPurchased;
    public bool PurchasedCombo;

    #endregion

    public string PlayerName;

    #region Enviornments

    public bool ChangUnlocked;
    public bool AnnaUnlocked;
    public bool BrukeUnlocked;
    public bool LilyUnlocked;
    public bool NatashaUnlocked;

    #endregion

    #region Players

    public int PlayerNumber;
    public bool BlueFireUnlocked;
    public bool ZonkerUnlocked;
    public bool DragonSwordUnlocked;
    public bool BullDogUnlocked;
    public bool RedOptimusUnlocked;

    #endregion

    #region Trucks

    public int TruckNumber;
    public int LastTruckNumber;

    #endregion

    #region Settings
    public bool IsSFX;
    public bool IsMusic;
    public float SFXVolume;
    public float MusicVolume;

    public Leaderboards LocalLeaderboards;
    public Achievements LocalAchievements;
    public Missions LocalMissions;

    public ControlStyle Controls;

    #endregion

    #endregion

    #region Achievements
    /// <summary>
    /// Private, so XmlSerializer does not store it and it is false on every load.
    /// </summary>
    private bool isReset;
    /// <summary>
    /// SetDefaults sets these counters to zero and all the A_ bool flags below to false.
    /// </summary>
    public float A_MilesRan;
    public int A_SpikesAvoided;
    public int A_TrainsJumped;
    public int A_NitrosUsed;
    public int A_ShieldsUsed;
    public int A_RepairsUsed;
    public bool A_100Miles;
    public bool A_5Spikes;
    public bool A_10Trains;
    public bool A_10Nitros;
    public bool A_10Clear;
    public bool A_200Miles;
    public bool A_10Spikes;
    public bool A_15Trains;
    public bool A_10Shields;
    public bool A_20Clear;
    public bool A_300Miles;
    public bool A_20Spikes;
    public bool A_25Trains;
    public bool A_10Repairs;
    public bool A_30Clear;
    #endregion

    #region Constructor

    /// <summary>
    /// XmlSerializer uses this parameterless constructor when loading, so defaults are set first
    /// and then overwritten by stored values; any field missing from the stored data keeps its
    /// default.
    /// </summary>
    public PlayerPreferance()
    {
        SetDefaults();
    }

    #endregion

    #region Methods...

    /// <summary>
    /// Resets the sttings.
    /// </summary>
    public void ResetSttings()
    {
        // Resets only audio, help prompts, player and truck selection and the control style;
        // coins, purchases, unlocks and achievements are left untouched.
        IsSFX = true;
        SFXVolume = 0.4f;
        IsMusic = true;
        MusicVolume = 0.3f;
        IsShowHelp = true;
        IsObstacleHelp = true;
        IsJumpHelp = true;
        IsHelpPowerGiven = false;
        IsControlHelp = true;
        IsFinalHelpText = true;
        PlayerNumber = 0;
        TruckNumber = 0;
        LastTruckNumber = 0;
        Controls = ControlStyle.Accelerometer;
    }

    public void ResetLeaderbords()
    {
        // Replaces the local leaderboard, achievement and mission objects with new instances,
        // discarding their contents.
        LocalLeaderboards = new Leaderboards();
        LocalAchievements = new Achievements();
        LocalMissions = new Missions();
    }

    /// <summary>
    /// Sets the defaults.
    /// </summary>
    public void SetDefaults()
    {
        // These two resets run first, and the assignments after them cover the remaining fields,
        // setting PlayerNumber a second time.
        ResetSttings();
        ResetLeaderbords();

        AppVersion = 3.6f;
        IsFirstTimeLogin = true;
        IsAleradyRated = false;
        // A fresh profile starts with 500 coins, ads on and nothing purchased; among the unlock
        // flags, only ChangUnlocked and BlueFireUnlocked start true.
        Coins = 500;
        CollectedCoins = 0;

        IsShowAds = true;
        AnnaPurchased = false;
        BrukePurchased = false;
        LilyPurchased = false;
        PurchasedCombo = false;

        ChangUnlocked = true;
        AnnaUnlocked =  false;
        BrukeUnlocked = false;
        LilyUnlocked = false;
        NatashaUnlocked = false;

        PlayerNumber = 0;
        BlueFireUnlocked = true;
        ZonkerUnlocked = false;
        DragonSwordUnlocked = false;
        BullDogUnlocked = false;
        RedOptimusUnlocked = false;

        A_MilesRan = 0;
        A_SpikesAvoided = 0;
        A_TrainsJumped = 0;
        A_NitrosUsed = 0;
        A_ShieldsUsed = 0;
        A_RepairsUsed = 0;

        A_100Miles = false;
        A_5Spikes = false;
        A_10Trains = false;
        A_10Nitros = false;
        A_10Clear = false;

        A_200Miles = false;
        A_10Spikes = false;
        A_15Trains = false;
        A_10Shields = false;
        A_20Clear = false;

        A_300Miles = false;
        A_20Spikes = false;
        A_25Trains = false;
        A_10Repairs = false;
        A_30Clear = false;

        if (isReset)
        {
        }
    }

    #endregion
}
