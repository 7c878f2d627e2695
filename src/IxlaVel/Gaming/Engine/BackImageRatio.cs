/*
 * Shows the background whose configured aspect ratio matches the screen, or DefaultBG when none
 * matches. Start hides DefaultBG and every listed object first. It then compares width/height with
 * each entry's x/y, both rounded to three decimals, and activates every entry that matches.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class BackImageRatio : _BackImageRatio
{

}

namespace IxlaVel.Gaming.Engine
{
    public abstract class _BackImageRatio : MonoBehaviour
    {
        public ScreeRatioSetting[] Background;
        public GameObject DefaultBG;
        private bool isActive;

        void Start()
        {
            DefaultBG.SetActive(false);

            foreach (ScreeRatioSetting item in Background)
            {
                item.DisplayObject.SetActive(false);
                // For example, a 1920x1080 screen gives 1.778, which matches an entry of (16, 9).
                if (System.Math.Round((float)Screen.width / (float)Screen.height, 3) == System.Math.Round(item.ScreenRatio.x / item.ScreenRatio.y, 3))
                {
                    item.DisplayObject.SetActive(true);
                    isActive = true;
                }
            }
            if (!isActive)
            {
                DefaultBG.SetActive(true);
            }
        }
    }

    [System.Serializable]
    public class ScreeRatioSetting
    {
        public GameObject DisplayObject;
        public Vector2 ScreenRatio;
    }
}
