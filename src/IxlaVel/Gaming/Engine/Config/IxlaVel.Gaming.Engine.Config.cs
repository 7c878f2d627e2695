/*
 * Defines the object tree that XmlSerializer fills from the app's configuration XML. The root
 * holds app identity, store keys, analytics, ad, social, in-app product and game-center data.
 * Constructors or field initializers give the fields empty strings and new lists, so a freshly
 * built tree has no null branches under these fields. Ad settings nest as AdNetwork, then a
 * Network per provider with an iOS and an Android Plateform block, each holding a Placenment of
 * per-screen ad ids. A Placenment can flatten those ids into an array, with or without blanks and
 * repeats.
 */
#pragma warning disable 1591

namespace IxlaVel.Gaming.Engine.Config
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	

	/// <summary>
	/// XmlInclude registers these types with XmlSerializer in addition to the ones it reaches
	/// through the fields.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Mission))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AdNetwork))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Network))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AdType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Media))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Products))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GameCenterData))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Leaderboard))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Achievement))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalyticsData))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
	[System.SerializableAttribute()]
	public class Configurations
	{
		/// <summary>
		/// The element names equal the field names, so these attributes pin the XML names rather
		/// than change them; fields without an attribute use their own name too.
		/// </summary>
		[XmlElement("AppName")]
		public string AppName;

        [XmlElement("AppURL_iOS")]
		public string AppURL_iOS;
       
        [XmlElement("AppURL_Android")]
		public string AppURL_Android;
	
		public string SupportEMail;

		public string AppID;

        [XmlElement("BundleID_iOS")]
		public string BundleID_iOS;

        [XmlElement("BundleID_Android")]
		public string BundleID_Android;

		public string OS;

		public string GoogleIABKey;

		public AnalyticsData Analytics;
		
		public AdNetwork Ads;
		
		public List<Media> Social;
		
		public List<Products> InApps;
		
		public GameCenterData GameCenter;
		
		/// <summary>
		/// XmlSerializer builds the object through this parameterless constructor before reading
		/// elements, so any element absent from the XML keeps the default set here.
		/// </summary>
		public Configurations()
		{
			SetDefult();
		}
		
		/// <summary>
		/// Can also reset an existing instance; nested objects and lists are replaced with new ones
		/// rather than cleared.
		/// </summary>
		public void SetDefult()
		{
			AppName = string.Empty;
			AppURL_iOS = string.Empty;
			AppURL_Android = string.Empty;
			AppID = string.Empty;
			BundleID_iOS = string.Empty;
			OS = string.Empty;
			GoogleIABKey = string.Empty;
			Ads = new AdNetwork();
			Social = new List<Media>();
			InApps = new List<Products>();
			GameCenter = new GameCenterData();
			Analytics = new AnalyticsData();
		}
	}
}

namespace IxlaVel.Gaming.Engine.Config
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Network))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AdType))]
	[System.SerializableAttribute()]
	public class AdNetwork
	{		
		public string AppCode_iOS;
		
		public string AppCode_Android;
		
		/// <summary>
		/// Holds one entry per ad provider; the constructor replaces this list with a new empty one
		/// through SetDefult.
		/// </summary>
		public List<Network> Networks = new List<Network>();
		
		public AdNetwork()
		{
			SetDefult();
		}
		
		public void SetDefult()
		{
			AppCode_iOS = string.Empty;
			AppCode_Android = string.Empty;
			Networks = new List<Network>();
		}
	}
	
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Plateform))]
	[System.SerializableAttribute()]
	public class Network
	{
		[System.Xml.Serialization.XmlElementAttribute("Name", typeof(string))]
		public string Name;
				
		/// <summary>
		/// Each platform block carries that provider's ids and keys for one store build.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("iOS")]
		public Plateform iOS;
		
		[System.Xml.Serialization.XmlElementAttribute("Android")]
		public Plateform Android;
		
		public Network()
		{
			SetDefault();
		}
		
		public void SetDefault()
		{
			Name = string.Empty;
			iOS = new Plateform();
			Android = new Plateform();
		}
	}
	
	
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Placenment))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AdType))]
	[System.SerializableAttribute()]
	public class Plateform
	{
		[System.Xml.Serialization.XmlElementAttribute("BannerAdID", typeof(string))]
		public string BannerADID;
				
		public Placenment Placenments;
		
		[System.Xml.Serialization.XmlElementAttribute("AppID", typeof(string))]
		public string AppID;
		
		[System.Xml.Serialization.XmlElementAttribute("GameID", typeof(string))]
		public string GameID;
		
		[System.Xml.Serialization.XmlElementAttribute("AppToken", typeof(string))]
		public string AppToken;
		
		[System.Xml.Serialization.XmlElementAttribute("AppSignature", typeof(string))]
		public string AppSignature;
		
		[System.Xml.Serialization.XmlElementAttribute("Secret", typeof(string))]
		public string Secret;
		
		/// <summary>
		/// The GUIID element is parsed into a System.Guid, so its text must be a valid Guid string
		/// or deserialization fails.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("GUIID", typeof(System.Guid))]
		public System.Guid AppGUIID;
		
		[System.Xml.Serialization.XmlElementAttribute("CampaignID", typeof(string))]
		public string CampaignID;
		
		[System.Xml.Serialization.XmlElementAttribute("Version", typeof(string))]
        public string Version;

        [System.Xml.Serialization.XmlElementAttribute("V4VCZone", typeof(string))]
        public string V4VCZone;
		
		/// <summary>
		/// Optional list of SectionID/Type pairs for this provider on this platform; it is empty
		/// when the XML has none.
		/// </summary>
		public List<AdType> AdTypes = new List<AdType>();
		
		public Plateform()
		{
			SetDefult();
		}
		
		public void SetDefult()
		{
			BannerADID = string.Empty;
			Placenments = new Placenment();
			AppID = string.Empty;
			GameID = string.Empty;
			AppToken = string.Empty;
			AppSignature = string.Empty;
			Secret = string.Empty;
			AppGUIID = System.Guid.Empty;
			CampaignID = string.Empty;
			Version = string.Empty;
            V4VCZone = string.Empty;
			AdTypes = new List<AdType>();
		}
	}
	

	public class AdType
	{
		public string SectionID;
		
		public string Type;
		
		public AdType()
		{
			SetDefult();
		}
		
		public void SetDefult()
		{
			SectionID = string.Empty;
			Type = string.Empty;
		}
	}

	/// <summary>
	/// Holds one ad id per screen of the game; a screen left empty has no id of its own.
	/// </summary>
	public class Placenment
	{
		public string General;
		
		public string MainMenu;
		
		public string PauseMenu;
		
		public string GameOver;

		public string LevelSelection;
		
		public string HelpMenu;
				
		public string RecordsMenu;
		
		public string Missions;
		
		public string Achievements;

		public string SettingMenu;
		
		public string StoreMenu;

		public string Profile;

		public string DailyBonus;

		public string FreeCoins;

		
		public Placenment()
		{
			SetDefult();
		}
		
		public void SetDefult()
		{
			General = string.Empty;
			MainMenu = string.Empty;
			PauseMenu = string.Empty;
			GameOver = string.Empty;
			LevelSelection = string.Empty;
			HelpMenu = string.Empty;
			RecordsMenu = string.Empty;
			Missions = string.Empty;
			Achievements = string.Empty;
			SettingMenu = string.Empty;
			StoreMenu = string.Empty;
			Profile = string.Empty;
			DailyBonus = string.Empty;
			FreeCoins = string.Empty;
		}

        /// <summary>
        /// Returns the non-empty ids with repeats removed, keeping the last occurrence of each
        /// value, in original order. For example, a, b, a, a gives b, a: marking removes indexes 2
        /// and 0.
        /// </summary>
        public string[] ToUniqueStringArray()
        {
            List<int> indexToRemove = new List<int>();
            List<string> ids = new List<string>();
            ids.AddRange(ToStringArray());

            // Walks backwards so RemoveAt does not shift the indexes still to be visited.
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(ids[i]))
                {
                    ids.RemoveAt(i);
                }
            }
            // For each position, every earlier position holding the same value is marked, so only
            // the last copy survives; Contains keeps a marked index from being added twice.
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (ids[i] == ids[j] && !indexToRemove.Contains(j))
                    {
                        indexToRemove.Add(j);
                    }
                }
            }
            // Removing from the highest marked index down keeps the lower indexes valid during
            // removal.
            indexToRemove.Sort();
            for (int i = indexToRemove.Count - 1; i >= 0; i--)
            {
                ids.RemoveAt(indexToRemove[i]);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Always returns the 14 fields in this fixed order, including empty ones.
        /// </summary>
        public string[] ToStringArray()
        {
            return new List<string>()
            {
                General,
                MainMenu,
                PauseMenu,
                GameOver,
                LevelSelection,
                HelpMenu,
                RecordsMenu,
                Missions,
                Achievements,
                SettingMenu,
                StoreMenu,
				Profile,
				DailyBonus,
				FreeCoins
            }.ToArray();
        }
	}
	
	/// <summary>
	/// Holds the id, key and secret strings for one social platform entry.
	/// </summary>
	[System.SerializableAttribute()]
	public class Media
	{
		public string Plateform;
		
		public string DisplayName;
				
		public string AppID;
		
		public string AppSecret;
		
		public string ConsumerKey;
		
		public string ConsumerSecret;
		
		public Media()
		{
			SetDefult();
		}
		
		public void SetDefult()
		{
			Plateform = string.Empty;
			DisplayName = string.Empty;
			AppID = string.Empty;
			AppSecret = string.Empty;
			ConsumerKey = string.Empty;
			ConsumerSecret = string.Empty;
		}
	}
	
	/// <summary>
	/// One in-app product, with separate store ids for iOS and Android and a free-text Type.
	/// </summary>
	[System.SerializableAttribute()]
	public class Products
	{
		public string RefName;
		
		public string ID_iOS;
		
		public string ID_Android;
		
		public string Type;
		
		public string AppID;
		
		public Products()
		{
			SetDefaults();
		}
		
		public void SetDefaults()
		{
			RefName = string.Empty;
			ID_iOS = string.Empty;
			ID_Android = string.Empty;
			Type = string.Empty;
			AppID = string.Empty;
		}
	}
}

namespace IxlaVel.Gaming.Engine.Config
{
	using System.Xml.Serialization;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// Has no constructor; the field initializers give it three empty lists.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Achievement))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Leaderboard))]
	[System.SerializableAttribute()]
	public class GameCenterData
	{
		public List<Leaderboard> Leaderboards = new List<Leaderboard>();
		
		public List<Achievement> Achievements = new List<Achievement>();

		public List<Mission> Missions = new List<Mission>();
	}

	[System.SerializableAttribute()]
	public class Leaderboard
	{
		public string RefName;
		
		public string ID_iOS;
		        
        public string ID_Android;

		public int MaxScores;

        public string LeaderboardType;

        public string ShortMethod;

		public Leaderboard()
		{
			SetDefaults();
		}
		
		/// <summary>
		/// When the XML omits these elements, a leaderboard keeps 10 scores, type Score and sort
		/// Descending.
		/// </summary>
		public void SetDefaults()
		{
			RefName = string.Empty;
			ID_iOS = string.Empty;
            ID_Android = string.Empty;
			MaxScores = 10;
			LeaderboardType = "Score";
			ShortMethod = "Descending";
		}
	}
}

#pragma warning restore 1591
