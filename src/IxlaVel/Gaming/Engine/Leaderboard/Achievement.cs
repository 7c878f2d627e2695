using System;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// <para>One achievement of the player, with its progress (in percent) and how many times it has been achieved.</para>
/// </summary>
public class Achievement
{
    #region declaration

    public string ID;
    public string Name;
    public float Points;
    public float Progress;
    /// <summary>
    /// How many times it has been achieved.
    /// </summary>
    public int Time;
    public bool IsAchieveMultiTime;
    public bool IsLocked;
    public string MasterAchievement = string.Empty;
    public int MasterAchievementTime;

    #endregion

    #region contructor

    public Achievement(){}

    public Achievement(string id, string name, float points)
        : this(id, name, points, false, false, string.Empty, 0)
    {
    }

    public Achievement(string id, string name, float points, bool isAchieveMultiTime, bool isLocked,
        string masterAchievement, int masterAchievementTime)
    {
        ID = id;
        Name = name;
        Points = points;
        IsAchieveMultiTime = isAchieveMultiTime;
        IsLocked = isLocked;
        MasterAchievement = masterAchievement ?? string.Empty;
        MasterAchievementTime = masterAchievementTime;
    }

    #endregion

    #region methods

    /// <summary>
    /// Sets the progress; at 100 the achievement is achieved (once, or again each time when IsAchieveMultiTime,
    /// its progress then starting over).
    /// </summary>
    /// <returns>ID and Time when achieved now, else an empty AchieveReturn</returns>
    public AchieveReturn Achived(float progress)
    {
        if (Time > 0 && !IsAchieveMultiTime)
        {
            return new AchieveReturn();
        }
        Progress = progress;
        if (Progress < 100)
        {
            return new AchieveReturn();
        }
        Time++;
        if (IsAchieveMultiTime)
        {
            Progress = 0;
        }
        MyDebug.Log("Achievement::Achived => Achievement: " + ID + " is achieved " + Time + " time(s)");
        return new AchieveReturn(ID, Time);
    }

    #endregion
}

/// <summary>
/// What Achievement.Achived returns: the achievement achieved now (ID is null when none) and how many times.
/// </summary>
public class AchieveReturn
{
    public string ID;
    public int Time;

    public AchieveReturn(){}

    public AchieveReturn(string id, int time)
    {
        ID = id;
        Time = time;
    }
}

/// <summary>
/// A follow-up achievement that has been unlocked.
/// </summary>
public class UnloackAchivements
{
    public string ID;
    public string Name;

    public UnloackAchivements(){}

    public UnloackAchivements(string id, string name)
    {
        ID = id;
        Name = name;
    }
}
}
