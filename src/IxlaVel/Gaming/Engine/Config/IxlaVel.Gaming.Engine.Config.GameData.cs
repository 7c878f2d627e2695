/*
 * Configuration records read and written with XmlSerializer: analytics settings with their list of
 * events, achievements and missions. Each parameterless constructor sets the string fields to
 * empty, so an element missing from the XML leaves an empty string rather than null. Warning 1591
 * (missing XML comments on public members) stays off until the end of the file.
 */
#pragma warning disable 1591

namespace IxlaVel.Gaming.Engine.Config
{
	using System.Collections.Generic;

	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
	[System.SerializableAttribute()]
	public class AnalyticsData
	{
		public string AppID_Android;

		public List<Event> Events = new List<Event>();

		public AnalyticsData()
		{
			AppID_Android = string.Empty;
		}
	}

	[System.SerializableAttribute()]
	public class Event
	{
		public string Name;

		public Event()
		{
			Name = string.Empty;
		}
	}

	/// <summary>
	/// Points is text; the local Achievements parse it as a float.
	/// </summary>
	[System.SerializableAttribute()]
	public class Achievement
	{
		public string RefName;

		public string ID_iOS;

		public string Points;

		public bool IsAchieveMultiTime;

		public bool IsLocked;

		public string MasterAchievement;

		public int MasterAchievementTime;

		public Achievement()
		{
			SetDefaults();
		}

		/// <summary>
		/// Resets an existing instance to the state the constructor gives; Points starts as the
		/// text "0" so that it can still be read as a number.
		/// </summary>
		public void SetDefaults()
		{
			RefName = string.Empty;
			ID_iOS = string.Empty;
			Points = "0";
			IsAchieveMultiTime = false;
			IsLocked = false;
			MasterAchievement = string.Empty;
			MasterAchievementTime = 0;
		}
	}

	[System.SerializableAttribute()]
	public class Mission
	{
		public string ID;

		public string Description;

		public Mission()
		{
			ID = string.Empty;
			Description = string.Empty;
		}
	}
}

#pragma warning restore 1591
