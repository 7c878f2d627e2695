using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// <para>The player's local leaderboards</para>
/// </summary>
[XmlInclude(typeof(Leaderboard))]
public class Leaderboards
{
    #region declaration

    public List<Leaderboard> MyLeaderboards = new List<Leaderboard>();

    #endregion

    #region contructor

    public Leaderboards(){}

    #endregion

    #region methods

    public bool IsContains(string id)
    {
        return Get(id) != null;
    }

    /// <summary>
    /// Get specific Leaderboard
    /// </summary>
    /// <returns>Leaderboard, or null if it does not exist</returns>
    public Leaderboard Get(string id)
    {
        foreach (Leaderboard lb in MyLeaderboards)
        {
            if (lb.ID == id)
            {
                return lb;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a local leaderboard for each one of the config file (keyed by ID_iOS) that is not there yet.
    /// </summary>
    public void Add(List<IxlaVel.Gaming.Engine.Config.Leaderboard> configLeaderboards)
    {
        foreach (IxlaVel.Gaming.Engine.Config.Leaderboard lb in configLeaderboards)
        {
            if (!IsContains(lb.ID_iOS))
            {
                MyLeaderboards.Add(new Leaderboard(lb.ID_iOS, lb.RefName, lb.MaxScores,
                    (LeaderboardType)Enum.Parse(typeof(LeaderboardType), lb.LeaderboardType, true),
                    (ShortMethod)Enum.Parse(typeof(ShortMethod), lb.ShortMethod, true)));
            }
        }
    }

    /// <summary>
    /// Records a score of the player on the leaderboard
    /// </summary>
    public void Report(string id, string playerName, float score)
    {
        Leaderboard lb = Get(id);
        if (lb == null)
        {
            MyDebug.LogError("Leaderboards::Report => Leaderboard ID: " + id + " does not exsits...");
            return;
        }
        lb.Report(playerName, score);
    }

    #endregion
}

/// <summary>
/// <para>A local leaderboard: its best MaxScores scores (the highest for Score, the lowest for Time),
/// kept in the order of its ShortMethod</para>
/// </summary>
[XmlInclude(typeof(Score))]
public class Leaderboard
{
    public string ID;
    public string Name;
    public int MaxScores;
    public LeaderboardType Type;
    public ShortMethod Method;
    public List<Score> Scores = new List<Score>();

    public Leaderboard(){}

    public Leaderboard(string id, string name, int maxScores, LeaderboardType type, ShortMethod method)
    {
        ID = id;
        Name = name;
        MaxScores = maxScores;
        Type = type;
        Method = method;
    }

    public void Report(string playerName, float score)
    {
        Scores.Add(new Score(playerName, score));
        // Equal values keep the order they were reported in.
        IEnumerable<Score> best = Type == LeaderboardType.Score ? Scores.OrderByDescending(s => s.Value) : Scores.OrderBy(s => s.Value);
        best = best.Take(MaxScores).ToList();
        Scores = (Method == ShortMethod.Descending ? best.OrderByDescending(s => s.Value) : best.OrderBy(s => s.Value)).ToList();
    }
}

public class Score
{
    public string Name;
    public float Value;

    public Score(){}

    public Score(string name, float value)
    {
        Name = name;
        Value = value;
    }
}
}
