/*
 * Declares game-wide enums for controls, coin multiplier, jump, ad zones, chopper stages and
 * unlock distances.
 */
using UnityEngine;

public enum ControlStyle
{
    Swipe,
    Accelerometer
}

public enum CoinMultiplierStatus
{
    /// <summary>
    /// FOV is -1, so Deactive is 0 and X1 to X3 are 1 to 3.
    /// </summary>
    FOV = -1,
    Deactive,
    X1,
    X2,
    X3
}

public enum JumpStatus
{
    Full,
    Empty,
    Deactive
}

public enum ADCVideoZoneType
{
    None,
    Interstitial,
    V4VC
}

public enum ChopperPosition
{
    Entry,
    TurnStart,
    TurnMiddle,
    TurnEnd,
    SteadyStart,
    Steady,
    Exit,
    ExitEnd,
    None
}

public enum UnlockDistance
{
    Bruke = 15,
    Anna = 30,
    Lily = 60
}
