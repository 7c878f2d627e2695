using UnityEngine;
using IxlaVel.Gaming.Engine.Leaderboard;

/// <summary>
/// Game state shared by the run's scripts: the player's truck, its lane, the difficulty level, the
/// run's milestone, and small helpers for sounds, end messages and the high-score board.
/// </summary>
public static class GS
{
    /// <summary>
    /// Lanes from x 6.6 (Left) down to -6.6 (Extream); CarPos holds one of them as an int.
    /// </summary>
    public enum CarPostion
    {
        Left,
        Middle,
        Right,
        Extream
    }

    /// <summary>
    /// The run starts at One and goes up one level every 3 miles, to Fourteen at most.
    /// </summary>
    public enum Difficulty
    {
        One = 1,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Eleven,
        Twelve,
        Thirteen,
        Fourteen
    }

    /// <summary>
    /// Lives at the start of a run; a repair gives one back up to this.
    /// </summary>
    public const int MaxLife = 3;

    public static GameObject MainTruck;
    public static int CarPos;
    public static Difficulty DifficultyLevel = Difficulty.One;
    /// <summary>
    /// The milestone sphere ahead; falsy once it is reached and destroyed.
    /// </summary>
    public static GameObject MileStone;
    /// <summary>
    /// Counts 5-to-10-mile runs towards the review prompt.
    /// </summary>
    public static int GamePlayed;

    /// <summary>
    /// The score screen's message for runs of up to 5, 10, 20 and over 20 miles.
    /// </summary>
    public static readonly string[] GameEndMessage = new string[]
    {
        "Busted already?\nYou can run further than that!",
        "Nice run!\nThe cops had to work for this one.",
        "Great escape!\nYou gave the cops a real chase.",
        "Legendary run!\nYou drove the cops crazy."
    };

    public static int IDifficulty
    {
        get { return (int)DifficultyLevel; }
    }

    public static void PlaySound(AudioSource sound)
    {
        sound.Play();
    }

    public static void StopSound(AudioSource sound)
    {
        sound.Stop();
    }

    public static void PauseSound(AudioSource sound)
    {
        sound.Pause();
    }

    /// <summary>
    /// Shuffles the array in place.
    /// </summary>
    public static void ShuffleArray<T>(T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T item = array[i];
            array[i] = array[j];
            array[j] = item;
        }
    }

    /// <summary>
    /// Speed of a traffic car in the lane at x: a share of the truck's speed band for the current
    /// difficulty (80 at levels 0-2 up to 140 above 12), half of it in the inner lanes and 0.6 in the
    /// outer ones, so the truck always closes in on the cars ahead.
    /// </summary>
    public static float TrafficVehicleSpeed(float x)
    {
        float bandSpeed = 70f + 10f * Mathf.Clamp((IDifficulty + 1) / 2, 1, 7);
        return bandSpeed * (Mathf.Abs(x) < 4f ? 0.5f : 0.6f);
    }

    /// <summary>
    /// True once every package is bought: no ads and the three environments, which is the combo.
    /// </summary>
    public static bool CheckAllPackage()
    {
        return !PGS.PlayerProgress.IsShowAds && PGS.PlayerProgress.AnnaPurchased
            && PGS.PlayerProgress.BrukePurchased && PGS.PlayerProgress.LilyPurchased;
    }

    /// <summary>
    /// Writes the player's local leaderboard, one entry a line in the board's rank order: the names
    /// into one text mesh, the scores into the other. Both are left empty when there is no such board.
    /// </summary>
    public static void DisplayHighScore(TextMesh names, TextMesh scores, string leaderboardID)
    {
        names.text = string.Empty;
        scores.text = string.Empty;
        Leaderboard board = PGS.PlayerProgress.LocalLeaderboards.Get(leaderboardID);
        if (board == null)
            return;
        string separator = string.Empty;
        foreach (Score score in board.Scores)
        {
            names.text += separator + score.Name;
            scores.text += separator + score.Value;
            separator = "\n";
        }
    }
}
