/*
 * Reads the configuration once: Resources.Load fetches the TextAsset, XmlSerializer turns its text
 * into Configurations, and that first load also copies the app's name, Android URL, ID, support
 * mail, Android bundle id and the Android id of each in-app product into PGS. Every other property
 * reads through XmlInfo, so whichever is used first triggers the load. The network and media
 * look-ups match by name and return a new object rather than null when nothing matches.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using IxlaVel.Gaming.Engine.Config;

/// <summary>
/// The game's configuration (Resources/Config/Configurations), read on first use; it also sets PGS's app details.
/// </summary>
public static class LoadXML
{
    private static Configurations xmlInfo;

    public static Configurations XmlInfo
    {
        get
        {
            // A missing asset makes Resources.Load give null, so reading its text throws; xmlInfo
            // then stays null and the next read tries again.
            if (xmlInfo == null)
            {
                TextAsset configFile = (TextAsset)Resources.Load("Config/Configurations");
                using (StringReader reader = new StringReader(configFile.text))
                {
                    xmlInfo = (Configurations)new XmlSerializer(typeof(Configurations)).Deserialize(reader);
                }
                // The app's details and product ids that the game reads from PGS.
                PGS.ApplicationName = xmlInfo.AppName;
                PGS.ApplicationURL = xmlInfo.AppURL_Android;
                PGS.ApplicationID = xmlInfo.AppID;
                PGS.SupportEMail = xmlInfo.SupportEMail;
                PGS.BundleIdentifier = xmlInfo.BundleID_Android;
                List<string> inAppIDs = new List<string>();
                // InAppIDS keeps the config's order of InApps, one Android id per product, with
                // duplicates kept.
                foreach (Products product in xmlInfo.InApps)
                {
                    inAppIDs.Add(product.ID_Android);
                }
                PGS.InAppIDS = inAppIDs.ToArray();
            }
            return xmlInfo;
        }
    }

    public static string AdsAppCode
    {
        get { return XmlInfo.Ads.AppCode_Android; }
    }

    public static Network AdMobInfo
    {
        get { return GetNetwork("AdMob"); }
    }

    public static Network ChartboostInfo
    {
        get { return GetNetwork("Chartboost"); }
    }

    public static Network AdColonyInfo
    {
        get { return GetNetwork("AdColony"); }
    }

    public static Media TwitterInfo
    {
        get { return GetMedia("Twitter"); }
    }

    public static List<IxlaVel.Gaming.Engine.Config.Leaderboard> LeaderBoardsInfo
    {
        get { return XmlInfo.GameCenter.Leaderboards; }
    }

    public static List<Achievement> AchievementsInfo
    {
        get { return XmlInfo.GameCenter.Achievements; }
    }

    public static List<Mission> MissionInfo
    {
        get { return XmlInfo.GameCenter.Missions; }
    }

    /// <summary>
    /// The ad network of that name; one with empty ids when the config has none.
    /// </summary>
    private static Network GetNetwork(string name)
    {
        // The name must match exactly, case included, and the first network with that name wins.
        foreach (Network network in XmlInfo.Ads.Networks)
        {
            if (network.Name == name)
            {
                return network;
            }
        }
        return new Network();
    }

    private static Media GetMedia(string plateform)
    {
        foreach (Media media in XmlInfo.Social)
        {
            // As with networks, the first exact, case-sensitive match on Plateform wins.
            if (media.Plateform == plateform)
            {
                return media;
            }
        }
        return new Media();
    }
}
