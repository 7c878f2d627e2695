/*
 * The player's mission list, stored through XML serialization. Add merges in the config file's
 * missions by ID, so running it again after the config grows adds only the new ones. Missions
 * already on the list, and their Descriptions, are left as they were. IDs are compared exactly,
 * with case.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// <para>The player's missions</para>
/// </summary>
[XmlInclude(typeof(Mission))]
public class Missions
{
    public List<Mission> MyMissions = new List<Mission>();

    public Missions(){}

    public bool IsContains(string id)
    {
        foreach (Mission m in MyMissions)
        {
            if (m.ID == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds each mission of the config file that is not there yet.
    /// </summary>
    public void Add(List<IxlaVel.Gaming.Engine.Config.Mission> configMissions)
    {
        foreach (IxlaVel.Gaming.Engine.Config.Mission m in configMissions)
        {
            // When the config lists an ID twice, only the first copy is added, because once it is
            // added IsContains is true for the second.
            if (!IsContains(m.ID))
            {
                MyMissions.Add(new Mission(m.ID, m.Description));
            }
        }
    }
}

public class Mission
{
    public string ID;
    public string Description;

    public Mission(){}

    public Mission(string id, string description)
    {
        ID = id;
        Description = description;
    }
}
}
