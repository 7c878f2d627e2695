using UnityEngine;
using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine.Config;
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine.Leaderboard;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// <para>UserAchievements Class</para>
/// </summary>
[XmlInclude(typeof(Achievement))]
public class Achievements
{
    #region declaration

    public List<Achievement> MyAchivement=new List<Achievement>();

    #endregion

    #region contructor

    /// <summary>
    /// XmlSerializer needs a parameterless constructor.
    /// </summary>
    public Achievements(){}
    /// <summary>
    /// Constructor that contains the Achievement Settings (config file)
    /// </summary>
    /// <param name="configAchivement"></param>
    public Achievements(List<IxlaVel.Gaming.Engine.Config.Achievement> configAchivement)
    {
        Add(configAchivement);
    }
    #endregion
    #region methods

    /* Check if given achivement(unique value) does exsits */
    public bool IsContains(string id) 
    {
        bool IsContains = false;
        // Linear scan with ordinal string equality; the first match wins.
        foreach(Achievement ach in MyAchivement)
        {
            if (ach.ID == id) 
            {
                IsContains = true;
                break;
            }
        }
        return IsContains;
    }
    /// <summary>
    /// Get specific Achievement
    /// </summary>
    /// <returns>Achievement, or null if it does not exist</returns>
    public Achievement Get(string id) 
    {
        Achievement achivement=null;
        // An unknown id is logged and yields null, so callers must check.
        if (!IsContains(id))
        {
			MyDebug.LogError("Achievements::Achievement => Achievement ID: "+id+" not exsits...");          
        }
        else
        {
            foreach(Achievement ach in MyAchivement)
            {
                if (ach.ID == id)
                {
                    achivement = ach;
                    break;
                }
            }
        }
        return achivement;
    }

    /// <summary>
    /// Get all Achievements
    /// </summary>
    /// <returns>Achievement Array</returns>
    public List<Achievement> GetAll()
    {
        List<Achievement> achievements=new List<Achievement>();
        if (MyAchivement.Count <= 0)
        {
			MyDebug.LogError("Achievements::Achievement => There are no achievements");           
        }
        else
        {
            // Returns the stored list itself, not a copy, so caller changes alter this store.
            achievements = MyAchivement;
        }
        return achievements;
    }
    /// <summary>
    /// <para>Add new achivement into system. <br/>
    /// It's must to add all achive ment before picking them </para>
    /// </summary>
    /// <param name="configAchivement">All achievemnet as config file.</param>
    public void Add(List<IxlaVel.Gaming.Engine.Config.Achievement> configAchivement) 
    {
        foreach (IxlaVel.Gaming.Engine.Config.Achievement ach in configAchivement)
        {
            // Entries are keyed by ID_iOS and repeats are skipped silently. Points are read with a
            // dot decimal whatever the device's culture; bad Points throw, leaving earlier entries added.
            if (!IsContains(ach.ID_iOS))
            {
                MyAchivement.Add(new Achievement(ach.ID_iOS,ach.RefName, 
                    float.Parse(ach.Points, System.Globalization.CultureInfo.InvariantCulture),ach.IsAchieveMultiTime,ach.IsLocked, 
                    ach.MasterAchievement, ach.MasterAchievementTime));
            }
        }
    }
    /// <summary>
    /// <para>Add new achivement into system. <br/>
    /// Remember to add array of achivements at one's so, that it become handle all internal achivement if given and can take benifit of MasterAcivement</para>
    /// </summary>
    /// <param name="id">
    /// Ids of Achivements<br/>
    /// Each achivement must have unique id as a string.<br/> Example: MultiPlayerWins <br/>  MyFirstFindingHike
    /// </param>
    /// <param name="name">name of achivement as string</param>
    /// <param name="points">aloted points to this achivement as float</param>
    public void Add(string id, string name, float points) 
    {
        if (!IsContains(id))
        {
            MyAchivement.Add(new Achievement(id, name, points));
        }
        else
        {
            MyDebug.LogError("Achievements::Add => Achievement ID: " + id + " already exsits...");
        }
    }

    /// <summary>
    /// Report achivement
    /// </summary>
    /// <param name="id">ID of achivement</param>
    /// <param name="progress">pass don't achivement/progress(in percent) allowed between 0-100</param>
    public void Report(string id, float progress)
    {
        // Rejects progress outside the range before any lookup, so a bad value changes nothing;
        // the upper bound of 100.01 rather than 100 lets a report of exactly 100 through.
        if (!GameEngine.Between(progress, 0, 100.01f))
        {
			MyDebug.LogWarning("Achievements::Report => Invalid Complete percent for achivement, allowed between [0-100]");
            return;
        }
        if(!IsContains(id))
        {
            MyDebug.LogWarning("Achievements::Report => Achievement ID: " + id + " does not exsits...");
            return;
        }
        Achievement ac = Get(id);

        // Add The Progress To Already Complate
        float currentProgress = ac.Progress + progress;
        currentProgress = Mathf.Clamp(currentProgress,0,100);

        AchieveReturn achieveData = ac.Achived(currentProgress);

        // Report discards the list of unlocked follow-ups; call this directly to get it.
        UnlockSubAchievements(achieveData);

    }

    public List<UnloackAchivements> UnlockSubAchievements(AchieveReturn arData)
    {
        List<UnloackAchivements> unlockedAchievements = new List<UnloackAchivements>();
        foreach (Achievement a in MyAchivement)
        {
            // A follow-up unlocks when its master is the achievement just earned and the returned
            // Time has reached its MasterAchievementTime, for example 3 against 3.
            if (a.MasterAchievement == arData.ID && arData.Time >= a.MasterAchievementTime)
            {
                a.IsLocked = false;
                unlockedAchievements.Add(new UnloackAchivements(a.ID,a.Name));
				MyDebug.Log("Achievements::UnlockSubAchievements => Achievement: "+a.ID+" is Unlocked....");
            }
        }
        return unlockedAchievements;
    }
    
    #endregion
}
}
