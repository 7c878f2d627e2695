using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The score screen's buttons (the group: sound, restart, main menu, high scores, submit) and the message box's OK.</summary>
        static partial void AddLevelCrash()
        {
            GameObject group = GameObject.Find("Gameplay_ScoreUI/_submitScore/09_ButtoonGroup");
            UIButton("B_Sound", group, -2f, 0f, "HighScore", "SoundButton");
            UIButton("B_Restart", group, -1f, 0f, "HighScore", "Restart");
            UIButton("B_MainMenu", group, 0f, 0f, "HighScore", "MainMenu");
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
