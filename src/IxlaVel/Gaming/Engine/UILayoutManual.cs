/*
 * Declares UIObject, one inspector entry naming a GameObject to adjust, how, on which axis, and by
 * what multiplier.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class UILayoutManual : _UILayoutManual
{
}
namespace IxlaVel.Gaming.Engine
{
    [System.Serializable]
    public class UIObject
    {
        public GameObject ObjectToSet;
        public SettingOption Option;
        public SettingMode Mode;
        public AxisToSet Axis;
        public float SetMultiplier = 1f;
    }
}
