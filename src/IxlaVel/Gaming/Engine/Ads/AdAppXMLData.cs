/*
 * Describes one app's ad setup as an object graph mapped for XmlSerializer: identity strings, an
 * Ads block holding a banner name and two per-screen tables, and a flat list of placements. The
 * two tables, FullScreenAdSetting and MoreGamesInfo, use the same eight screen element names but
 * different defaults. Every class fills its fields from its parameterless constructor through
 * SetDefaults, and XmlSerializer builds objects through that constructor. So XML that omits an
 * element keeps the default ("None", "FullScreen", an empty string or an empty list) instead of
 * null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Lists the related types for XmlSerializer so they are known when a serializer is built for
    /// this root type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AdsServicesProvider))]
    [XmlInclude(typeof(AdAppXMLData.Ads))]
    [XmlInclude(typeof(AdAppXMLData.FullScreenAdSetting))]
    [XmlInclude(typeof(AdAppXMLData.MoreGamesInfo))]
    [XmlInclude(typeof(AdAppXMLData.Placement))]
    [XmlInclude(typeof(AdsSubType))]
    public class AdAppXMLData
    { 
        [XmlElement("id", typeof(string))]
        public string ID;
        [XmlElement("appname", typeof(string))]
        public string AppName;
        [XmlElement("appcode", typeof(string))]
        public string AppCode;
        [XmlElement("os", typeof(string))]
        public string OS;
        [XmlElement("Ads")]
        public Ads AdsElement;
        /// <summary>
        /// With XmlElement on a list, each Placement is written as its own repeated &lt;XMLAds&gt;
        /// element directly under the root, without a wrapper element.
        /// </summary>
        [XmlElement("XMLAds")]
        public List<Placement> XMLAdsElement; 

        public AdAppXMLData()
        {
            this.SetDefaults();
        }

        /// <summary>
        /// Replaces the nested Ads and the placement list with new instances rather than clearing
        /// them, so references taken earlier to the old ones stop reflecting this object.
        /// </summary>
        public void SetDefaults()
        {
            this.ID = string.Empty;
            this.AppName = string.Empty;
            this.AppCode = string.Empty;
            this.OS = string.Empty;
            this.AdsElement = new Ads();
            this.XMLAdsElement = new List<Placement>();            
        }


        /// <summary>
        /// Has no XML attributes, so its fields are read and written under their own names;
        /// MoreGames starts false, the bool default.
        /// </summary>
        [Serializable]
        public class Placement
        {
            public string Name = string.Empty;
            public string Type = string.Empty;
            public bool IsBanner = false;
            public bool MoreGames;
        }

        [Serializable]
        [XmlInclude(typeof(AdsServicesProvider))]
        [XmlInclude(typeof(AdsSubType))]
        public class Ads
        {
            [XmlElement("bannerad")]
            public string BannerAd;
            [XmlElement("fullscreenad")]
            public FullScreenAdSetting FullScreenAds;
            /// <summary>
            /// Stored under &lt;fullscreenadtype&gt;; its per-screen values default to
            /// "FullScreen", whereas the FullScreenAds values default to "None".
            /// </summary>
            [XmlElement("fullscreenadtype")]
            public MoreGamesInfo FullScreenAdType;

            public Ads()
            {
                this.SetDefaults();
            }

            /// <summary>
            /// Private, unlike the other SetDefaults methods, so an existing Ads block is only
            /// reset by AdAppXMLData.SetDefaults replacing it whole.
            /// </summary>
            private void SetDefaults()
            {
                this.BannerAd = string.Empty;
                this.FullScreenAds = new FullScreenAdSetting();
                this.FullScreenAdType = new MoreGamesInfo();
            }
        }

        [Serializable]
        public class FullScreenAdSetting
        {
            [XmlElement("mainmenu", typeof(string))]
            public string MainMenu;
            [XmlElement("settingmenu", typeof(string))]
            public string SettingMenu;
            [XmlElement("recordsmenu", typeof(string))]
            public string RecordMenu;
            [XmlElement("helpmenu", typeof(string))]
            public string HelpMenu;
            [XmlElement("pausemenu", typeof(string))]
            public string PauseMenu;
            [XmlElement("gameover", typeof(string))]
            public string GameOver;
            [XmlElement("levelselection", typeof(string))]
            public string LevelSelection;
            [XmlElement("storemenu", typeof(string))]
            public string StoreMenu;


            public FullScreenAdSetting()
            {
                this.SetDefaults();
            }

            /// <summary>
            /// Sets every screen to "None" for a fresh or reset instance.
            /// </summary>
            public void SetDefaults()
            {
                this.MainMenu = "None";
                this.SettingMenu = "None";
                this.RecordMenu = "None";
                this.HelpMenu = "None";
                this.PauseMenu = "None";
                this.GameOver = "None";
                this.LevelSelection = "None";
                this.StoreMenu = "None";
            }
        }

        [XmlInclude(typeof(AdsSubType))]
        public class MoreGamesInfo
        {
            [XmlElement("mainmenu", typeof(string))]
            public string MainMenu;
            [XmlElement("settingmenu", typeof(string))]
            public string SettingMenu;
            [XmlElement("recordsmenu", typeof(string))]
            public string RecordMenu;
            [XmlElement("helpmenu", typeof(string))]
            public string HelpMenu;
            [XmlElement("pausemenu", typeof(string))]
            public string PauseMenu;
            [XmlElement("gameover", typeof(string))]
            public string GameOver;
            [XmlElement("levelselection", typeof(string))]
            public string LevelSelection;
            [XmlElement("storemenu", typeof(string))]
            public string StoreMenu;

            public MoreGamesInfo()
            {
                this.SetDefaults();
            }

            /// <summary>
            /// Sets every screen to "FullScreen".
            /// </summary>
            public void SetDefaults() 
            {
                this.MainMenu = "FullScreen";
                this.SettingMenu = "FullScreen";
                this.RecordMenu = "FullScreen";
                this.HelpMenu = "FullScreen";
                this.PauseMenu = "FullScreen";
                this.GameOver = "FullScreen";
                this.LevelSelection = "FullScreen";
                this.StoreMenu = "FullScreen";
            }
        }
    }
}
