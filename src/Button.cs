/*
 * Global Button class deriving from _Button, adding only a parameterless constructor.
 */
using UnityEngine;

public class Button:IxlaVel.Gaming.Engine._Button
{
    public Button():base(){}
}
