/*
 * Global Joystick class deriving from _Joystick, adding only a parameterless constructor.
 */
using UnityEngine;

public class Joystick:IxlaVel.Gaming.Engine._Joystick
{
    public Joystick():base(){}
}
