using UnityEngine;

/// <summary>
/// The main menu's script. Only what the level and the loading scene ("DummyScene") use is here:
/// whether the loading scene goes on to NextSceneName (true) or back to "mainmenu".
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    public static bool IsDummyScene;
    public static string NextSceneName = string.Empty;
}
