/*
 * Tests the local leaderboards, achievements and missions held in PGS.PlayerProgress. The first
 * test enters the main menu as the guest and expects the progress lists to match LoadXML's config
 * lists in order. It then saves, resets the host and re-enters, expecting the reported values back
 * with no config entry added twice. The remaining tests build Leaderboards and Achievements
 * directly and trace sorting, the MaxScores cut, progress limits, completion counts and the
 * unlocking of follow-up achievements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxlaVel.Gaming.Engine.Leaderboard;
using UnityEngine;
using Xunit;
using Config = IxlaVel.Gaming.Engine.Config;

namespace Game.Tests
{
    /// <summary>The player's local leaderboards, achievements and missions: from the config, through EnterTheGame, saved with the progress.</summary>
    public class LeaderboardTests : GameTest
    {
        /// <summary>Starts the game with no network: the profile scene enters the game as the guest (EnterTheGame).</summary>
        static void EnterAsGuest()
        {
            Host.InternetReachable = false;
            Application.LoadLevel(Example.Scenes.First);
            // The scene name is the assertion's message, so a start that stalls shows which scene
            // it stopped in.
            Assert.True(RunUntil(() => Application.loadedLevelName == "mainmenu"), "scene " + Application.loadedLevelName);
        }

        /// <summary>
        /// Type and method are passed as strings; the tests below expect Add to turn them into
        /// LeaderboardType and ShortMethod values.
        /// </summary>
        static Config.Leaderboard Board(string id, int maxScores, string type, string method)
        {
            return new Config.Leaderboard { ID_iOS = id, MaxScores = maxScores, LeaderboardType = type, ShortMethod = method };
        }

        /// <summary>
        /// Console.Out is put back in finally, so an action that throws cannot leave later output
        /// going into this buffer.
        /// </summary>
        static string Captured(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { action(); } finally { Console.SetOut(console); }
            return log.ToString();
        }

        [Fact]
        public void EnteringTheGameAddsTheConfigOnceAndKeepsWhatWasReportedAcrossAReload()
        {
            EnterAsGuest();
            PlayerPreferance progress = PGS.PlayerProgress;
            // Sequence equality compares order as well as ids, so the progress lists must keep the
            // config's order.
            Assert.Equal(LoadXML.LeaderBoardsInfo.Select(b => b.ID_iOS), progress.LocalLeaderboards.MyLeaderboards.Select(b => b.ID));
            Assert.Equal(LoadXML.AchievementsInfo.Select(a => a.ID_iOS), progress.LocalAchievements.MyAchivement.Select(a => a.ID));
            Assert.Equal(LoadXML.MissionInfo.Select(m => m.ID), progress.LocalMissions.MyMissions.Select(m => m.ID));
            Assert.Contains(progress.LocalMissions.MyMissions, m => m.ID == "A_100Miles" && m.Description == "Run for 100 miles.");
            Leaderboard high = progress.LocalLeaderboards.Get("cmt2highscores");
            // Boxing the three values into arrays checks them in one assertion: MaxScores 10, and
            // both strings parsed into enum values.
            Assert.Equal(new object[] { 10, LeaderboardType.Score, ShortMethod.Descending }, new object[] { high.MaxScores, high.Type, high.Method });
            Assert.Equal(20f, progress.LocalAchievements.Get("cmt2Run200Miles").Points);

            // Two boards and one achievement get values, and cmt2CollectedCoins gets none, so the
            // reload can show that a board with no reports comes back empty.
            progress.LocalLeaderboards.Report("cmt2highscores", "Guest", 12.5f);
            progress.LocalLeaderboards.Report("cmt2CoinsInOneRun", "Guest", 40f);
            progress.LocalAchievements.Report("cmt2Run100Miles", 40f);
            // The save must succeed before the reset, or the second start would have nothing to
            // load.
            Assert.True(PGS.SavePlayerPreferences());

            // The next start loads the progress for the profile and adds the config again: nothing twice.
            Host.Reset();
            // A fresh PlayerPreferance means every value checked after re-entering must come from
            // the saved progress, not from the object left in memory.
            PGS.PlayerProgress = new PlayerPreferance();
            EnterAsGuest();
            progress = PGS.PlayerProgress;
            // Three is the number of boards this config has; a higher count would mean Add
            // appended ids that were already loaded.
            Assert.Equal(3, progress.LocalLeaderboards.MyLeaderboards.Count);
            Assert.Equal(LoadXML.AchievementsInfo.Count, progress.LocalAchievements.MyAchivement.Count);
            Assert.Equal(LoadXML.MissionInfo.Count, progress.LocalMissions.MyMissions.Count);
            // Single shows that the one saved score was neither lost nor duplicated by the reload.
            Score score = Assert.Single(progress.LocalLeaderboards.Get("cmt2highscores").Scores);
            Assert.Equal(("Guest", 12.5f), (score.Name, score.Value));
            Assert.Equal(40f, progress.LocalLeaderboards.Get("cmt2CoinsInOneRun").Scores[0].Value);
            Assert.Empty(progress.LocalLeaderboards.Get("cmt2CollectedCoins").Scores);
            Assert.Equal(40f, progress.LocalAchievements.Get("cmt2Run100Miles").Progress);
            // A progress of 40 out of 100 does not complete cmt2Run100Miles, so its follow-up
            // stays locked.
            Assert.True(progress.LocalAchievements.Get("cmt2Run200Miles").IsLocked);
        }

        [Fact]
        public void DisplayHighScoreWritesNamesAndScoresOneLineEachInRankOrder()
        {
            EnterAsGuest();
            Leaderboards boards = PGS.PlayerProgress.LocalLeaderboards;
            boards.Report("cmt2highscores", "Ann Lee", 3.5f);
            boards.Report("cmt2highscores", "Bob Ray", 12.25f);
            boards.Report("cmt2highscores", "Cy Doe", 7f);
            TextMesh names = new GameObject("names").AddComponent<TextMesh>();
            TextMesh scores = new GameObject("scores").AddComponent<TextMesh>();
            names.text = "old";

            // Before the call, names holds the text "old", so the result shows the text is
            // replaced, not appended.
            GS.DisplayHighScore(names, scores, "cmt2highscores");
            // On a descending board the reports 3.5, 12.25 and 7 come out ranked 12.25, 7, 3.5,
            // joined by newlines with none after the last line.
            Assert.Equal("Bob Ray\nCy Doe\nAnn Lee", names.text);
            // Values print in their shortest form, so 7 appears as "7" and not with decimals.
            Assert.Equal("12.25\n7\n3.5", scores.text);
            GS.DisplayHighScore(names, scores, "cmt2CollectedCoins");
            // A board with no scores sets both meshes to empty strings.
            Assert.Equal(("", ""), (names.text, scores.text));
        }

        [Fact]
        public void BoardsKeepTheBestScoresOfTheirTypeInTheirOrderCutToMaxScores()
        {
            Leaderboards boards = new Leaderboards();
            boards.Add(new List<Config.Leaderboard>
            {
                Board("sd", 3, "Score", "Descending"), Board("sa", 3, "Score", "Ascending"),
                Board("ta", 3, "Time", "Ascending"), Board("td", 3, "Time", "Descending"),
            });
            // A second config entry for "sd" with other settings is expected to be ignored: the
            // count stays at four and "sd" still behaves as a three-entry descending Score board.
            boards.Add(new List<Config.Leaderboard> { Board("sd", 1, "Time", "Ascending") });
            Assert.Equal(4, boards.MyLeaderboards.Count);
            foreach (Leaderboard board in boards.MyLeaderboards)
            {
                // Each board receives 5, 1, 9, 3, 7. The type decides which entries are best:
                // Score keeps the highest three (9, 7, 5) and Time the lowest three (1, 3, 5). The
                // method then decides the order, which is why "sa" reads 5, 7, 9 and "td" reads 5,
                // 3, 1.
                foreach (float value in new[] { 5f, 1f, 9f, 3f, 7f })
                {
                    boards.Report(board.ID, "p" + value, value);
                }
            }
            float[] Values(string id) => boards.Get(id).Scores.Select(s => s.Value).ToArray();
            Assert.Equal(new[] { 9f, 7f, 5f }, Values("sd"));
            Assert.Equal(new[] { 5f, 7f, 9f }, Values("sa"));
            Assert.Equal(new[] { 1f, 3f, 5f }, Values("ta"));
            Assert.Equal(new[] { 5f, 3f, 1f }, Values("td"));
            // The player name travels with its value through the sort.
            Assert.Equal("p9", boards.Get("sd").Scores[0].Name);

            // A report to an unknown id is expected to write that id to the console and leave
            // every board unchanged.
            string log = Captured(() => boards.Report("nope", "p", 100f));
            Assert.Contains("nope", log);
            Assert.Equal(new[] { 9f, 7f, 5f }, Values("sd"));
            Assert.Null(boards.Get("nope"));
        }

        [Fact]
        public void ProgressAddsUpInRangeAndCompletionUnlocksTheFollowUps()
        {
            // The constructor loads the config and Add is then given the same list again; the
            // unchanged count shows that ids already present are skipped.
            Achievements achievements = new Achievements(LoadXML.AchievementsInfo);
            achievements.Add(LoadXML.AchievementsInfo);
            Assert.Equal(LoadXML.AchievementsInfo.Count, achievements.MyAchivement.Count);
            Achievement run100 = achievements.Get("cmt2Run100Miles");

            // Reports add up: 60 is kept, while -1 and 101 are rejected outright and leave
            // progress at 60 and Time at 0.
            achievements.Report("cmt2Run100Miles", 60f);
            achievements.Report("cmt2Run100Miles", -1f);
            achievements.Report("cmt2Run100Miles", 101f);
            Assert.Equal((60f, 0), (run100.Progress, run100.Time));
            Assert.True(achievements.Get("cmt2Run200Miles").IsLocked);

            // 60 + 60 would give 120, but progress stops at 100, and reaching 100 counts one
            // completion and unlocks the achievement whose master it is.
            achievements.Report("cmt2Run100Miles", 60f);
            Assert.Equal((100f, 1), (run100.Progress, run100.Time));
            Assert.False(achievements.Get("cmt2Run200Miles").IsLocked);
            // The 300-mile achievement depends on the 200-mile one, so completing the 100-mile one
            // leaves it locked.
            Assert.True(achievements.Get("cmt2Run300Miles").IsLocked);
            // A single-time achievement that is already complete does not count again.
            achievements.Report("cmt2Run100Miles", 100f);
            Assert.Equal(1, run100.Time);

            // A multi-time achievement counts each completion and starts over; Achived returns its id and count.
            achievements.Add(new List<Config.Achievement>
            {
                new Config.Achievement { ID_iOS = "multi", Points = "5", IsAchieveMultiTime = true },
                new Config.Achievement { ID_iOS = "next", RefName = "Next", IsLocked = true, MasterAchievement = "multi", MasterAchievementTime = 1 },
                new Config.Achievement { ID_iOS = "third", IsLocked = true, MasterAchievement = "multi", MasterAchievementTime = 3 },
            });
            // The report of 100 completes "multi" (Time 1) and resets its progress; the report of
            // 50 then leaves progress at 50.
            achievements.Report("multi", 100f);
            achievements.Report("multi", 50f);
            Achievement multi = achievements.Get("multi");
            Assert.Equal((50f, 1), (multi.Progress, multi.Time));
            // "next" needs one completion of its master and unlocks; "third" needs three and stays
            // locked.
            Assert.False(achievements.Get("next").IsLocked);
            Assert.True(achievements.Get("third").IsLocked);
            // Calling Achived directly adds the second completion and resets progress, but it
            // unlocks nothing; the Report on the next line brings Time to 3 and unlocks "third".
            AchieveReturn done = multi.Achived(100f);
            Assert.Equal(("multi", 2, 0f), (done.ID, done.Time, multi.Progress));
            achievements.Report("multi", 100f);
            Assert.False(achievements.Get("third").IsLocked);

            // Points are read with a dot decimal on a device whose culture writes a comma.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so Points "2.5" can only come out as 2.5 if it
            // is parsed independently of the culture. The culture is restored in finally even if
            // Add throws.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { achievements.Add(new List<Config.Achievement> { new Config.Achievement { ID_iOS = "half", Points = "2.5" } }); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(2.5f, achievements.Get("half").Points);
            // Given the 200-mile achievement's first completion, exactly one follow-up comes back,
            // named by its description text from the config.
            UnloackAchivements unlocked = Assert.Single(achievements.UnlockSubAchievements(new AchieveReturn("cmt2Run200Miles", 1)));
            Assert.Equal(("cmt2Run300Miles", "Run for 300 miles."), (unlocked.ID, unlocked.Name));
            Assert.Null(achievements.Get("unknown"));
        }
    }
}
