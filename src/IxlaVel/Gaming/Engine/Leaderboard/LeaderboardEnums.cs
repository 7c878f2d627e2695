using System;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// Type of Leaderboard, Score with Maximum Value as winner or Time with minimum Value as winner
    /// </summary>
    public enum LeaderboardType
    {
        /// <summary>
        /// Score based leaderboard, Maximum value of score will be winner
        /// </summary>
        Score,
        /// <summary>
        /// Time based leaderboard, minimum value of time will be winner
        /// </summary>
        Time
    }
    /// <summary>
    /// Type of Sorting Leaderboard ( Local )
    /// </summary>
    public enum ShortMethod
    {
        /// <summary>
        /// Order by Ascending
        /// </summary>
        Ascending,
        /// <summary>
        /// Order by Descending
        /// </summary>
        Descending
    }
}
