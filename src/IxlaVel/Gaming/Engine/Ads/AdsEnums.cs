using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    #region Ad Type
    /// <summary>
    /// ad display type should be.
    /// </summary>
    public enum AdsType
    {
        /// <summary>
        /// full screne advertise
        /// </summary>
        FullScreen,
        /// <summary>
        /// Banner advertise
        /// </summary>
        Banner
    }

    #endregion

    #region Ad Place Area
    /// <summary>
    /// Provide name where ad shouId be placed
    /// </summary>
    public enum AdsPlaceArea
    {
        /// <summary>
        /// General is -1, so MainMenu starts at 0. The other areas count up from 0 in listed order,
        /// and General falls outside any zero-based index.
        /// </summary>
        General = -1,
        MainMenu,
        PauseMenu,
        GameOver,
        LevelSelection,
        HelpMenu,
        RecordsMenu,
        SettingMenu,
        StoreMenu,
        Profile,
        DailyBonus,
        FreeCoins,
        Achivements,
        Missions
    }
    #endregion

    #region AdServices
	/// <summary>
	/// Provide list of supported ad providers
	/// </summary>
	public enum AdsServicesProvider
	{
		/// <summary>
		/// Values are explicit, so None is 0 even though it is listed last. The default value of
		/// this enum is therefore None, and providers keep their numbers if the list is reordered.
		/// </summary>
		AdMob = 1,
		RevMob = 2,
		Mobclix = 3,
		Chartboost = 4,
		FuseBoxx = 5,
		AdColony = 6,
		InMobi = 7,
		EveryPlay = 8,
		TrialPay = 9,
		None = 0
	}
    /// <summary>
    /// Provide information about which ad service u want to display advertise on fullScreen
    /// </summary>
    public enum AdsSubType
    {
        /// <summary>
        /// display Full screen ad using MoreGames service
        /// </summary>
        MoreGames,
        /// <summary>
        /// display Full screen ad using FullScreen service
        /// </summary>
        FullScreen
    }
    #endregion

    #region Ad service to use
    /// <summary>
    /// Provide information, on which type of service u want to use, App will get advertise infromation according to that
    /// </summary>
    public enum AdServiceType
    {
        JSonBasedXMLString,
    }

    /// <summary>
    /// Each provider has a pair of flags, IsX and IsXInits, so a new provider needs both. A new
    /// instance starts with every flag false.
    /// </summary>
    public struct AdServiceUsed
    {
        public bool IsChartboost;
        public bool IsRevMob;
        public bool IsAdMob;
        public bool IsTrialPay;
        public bool IsMobclix;
        public bool IsFuseBoxx;
        public bool IsAdColony;
        public bool IsInMobi;
        public bool IsEveryPlay;
        public bool IsChartboostInits;
        public bool IsRevMobInits;
        public bool IsAdMobInits;
        public bool IsTrialPayInits;
        public bool IsMobclixInits;
        public bool IsFuseBoxxInits;
        public bool IsAdColonyInits;
        public bool IsInMobiInits;
        public bool IsEveryPlayInits;
    }

    #endregion

    #region Ad Status
    /// <summary>
    /// game can be in live, developement and off mode
    /// </summary>
    public enum AdsStatus
    {
        /// <summary>
        /// Game status is in Off mode, we will not display any ad
        /// </summary>
        Off,
        /// <summary>
        /// Game status is in Development mode
        /// </summary>
        Development,
        /// <summary>
        /// Game status is in Live mode
        /// </summary>
        Live
    }
    #endregion
}
