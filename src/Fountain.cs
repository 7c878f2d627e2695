/*
    Fountain.cs
    Version 0.1
*/

using UnityEngine;
using System;

// Class
public class Fountain : IxlaVel.Gaming.Engine._Fountain
{
}
