using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Adjusts UI objects by hand at start: each UIObject's position or local scale (its Option) has
    /// SetMultiplier added to or subtracted from (its Mode) the value on each of its axes.
    /// </summary>
    public abstract class _UILayoutManual : MonoBehaviour
    {
        public UIObject[] UIObjects = new UIObject[0];

        protected virtual void Start()
        {
            foreach (UIObject ui in UIObjects)
            {
                if (!ui.ObjectToSet || ui.Option == SettingOption.None)
                    continue;
                Transform t = ui.ObjectToSet.transform;
                Vector3 value = ui.Option == SettingOption.Position ? t.position : t.localScale;
                float change = ui.Mode == SettingMode.Addition ? ui.SetMultiplier : -ui.SetMultiplier;
                string axes = ui.Axis.ToString();
                if (axes.Contains("X"))
                    value.x += change;
                if (axes.Contains("Y"))
                    value.y += change;
                if (axes.Contains("Z"))
                    value.z += change;
                if (ui.Option == SettingOption.Position)
                    t.position = value;
                else
                    t.localScale = value;
            }
        }
    }
}
