/*
 * Keeps tilt, joystick, Padel and keyboard sensitivity multipliers, each 1 by default; the
 * constructor and SetDefault both set that value.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class ControlSensevity
    {
        public float TiltSensevity = 1f;
        public float JoystickSensevity = 1f;
        public float PadelSensevity = 1f;
        public float KeyboardSensevity = 1f;

        public ControlSensevity()
        {
            this.SetDefault();
        }

        public void SetDefault()
        {
            this.TiltSensevity = 1f;
            this.JoystickSensevity = 1f;
            this.PadelSensevity = 1f;
            this.KeyboardSensevity = 1f;
        }
    }
}
