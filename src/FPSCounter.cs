/*
    _FPSCounter.cs
    Version 0.1
*/

using UnityEngine;
using System;

// Class
public class FPSCounter : IxlaVel.Gaming.Engine._FPSCounter
{
}
