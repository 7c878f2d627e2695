using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The score screen's buttons and the message box's OK. Sound, restart and main menu sit on the game-over background,
        /// shown from game over on, the high-score view included; high scores and submit in the score's button group. All
        /// right of the middle, clear of the power buttons' tap rects, which PlayerTruck still reads after game over.
        /// </summary>
        static partial void AddLevelCrash()
        {
            GameObject background = GameObject.Find("UIGamePlay/00_BG");
            UIButton("B_Sound", background, 1.5f, -5.5f, "HighScore", "SoundButton");
            UIButton("B_Restart", background, 3f, -5.5f, "HighScore", "Restart");
            UIButton("B_MainMenu", background, 4.5f, -5.5f, "HighScore", "MainMenu");
            GameObject group = GameObject.Find("Gameplay_ScoreUI/_submitScore/09_ButtoonGroup");
            UIButton("B_HighScore", group, 1f, 0f, "HighScore", "HighScore");
            UIButton("B_Submit", group, 2f, 0f, "HighScore", "Submit2CashPlay");
            UIButton("01_OK", GameObject.Find("_popupCheckInternet"), 0f, -1f, "Base", "ICFailedOk");
        }

        /// <summary>The loading scene between a level and the next scene: its script and its sound.</summary>
        static void BuildDummyScene()
        {
            GameObject go = new GameObject("DummyScene");
            go.AddComponent<Camera>();
            go.AddComponent<AudioSource>().clip = new AudioClip { name = "Loading" };
            go.AddComponent<dummyScene>();
        }
    }
}
