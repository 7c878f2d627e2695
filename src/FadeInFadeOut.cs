using UnityEngine;

/// <summary>
/// Fade In Fade Out script for level complete screen
/// Script is attached to LevelCompleteGUI gameobject
/// Script handles fade in and fade out of level complete screen.
/// </summary>
public class FadeInFadeOut : MonoBehaviour
{

    #region Public Variables


    public Texture2D fadeOutTexture;



    #endregion

    #region Private Members

    int fadeDir = 0;
    float fadeSpeed = 1;
    /// <summary>
    /// In Unity's immediate-mode GUI, lower depth draws on top, so -1000 keeps the overlay above
    /// other OnGUI output.
    /// </summary>
    int drawDepth = -1000;
    /// <summary>
    /// Static, so every instance shares one alpha. Start sets it to 1, so a fade-in begins fully
    /// opaque.
    /// </summary>
    public static float alpha = 0.8f;

    Color alphaColor = new Color();

    #endregion

    #region GUI Event

    void OnGUI()
    {
        // If both flags are set, fade-in wins.
        if (PlayerTruck.IsFadeIn)
        {
            fadeIn();
            // A direction of -1 lowers alpha by fadeSpeed per second. At speed 1, going from 1 to
            // 0 takes about a second. The clamp holds alpha in 0..1.
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);
            alphaColor.a = alpha;
            GUI.color = alphaColor;
            GUI.depth = drawDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
        }
        else if (PlayerTruck.IsFadeOut)
        {
            fadeOut();
            alpha += fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);
            alphaColor.a = alpha;
            GUI.color = alphaColor;
            GUI.depth = drawDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
        }
    }

    #endregion

    #region Methods
    void fadeIn()
    {
        fadeDir = -1;
    }

    void fadeOut()
    {
        fadeDir = 1;
    }

    #endregion

    #region MonoBehaviour

    void Start()
    {
        alpha = 1;
    }

    #endregion

} // END CLASS
