/*
 * Declares the sound effect identifiers and the player truck speed levels.
 */
using UnityEngine;

public enum Sounds
{
    BarrelCollision,
    BoxCollision,
    BustedSpeech,
    CollideSound,
    CarHorn,
    Mine,
    MineBlastBurn,
    NitrosActivation,
    PoliceSiren,
    PowerCollect,
    RobberArrested,
    ShieldActivation,
    Skid,
    Spikes,
    TruckLoop,
    TruckJump
}

public enum PlayerTruckSpeed
{
    /// <summary>
    /// Speeds step by 10 from 80 at Level1 to 140 at Level7; Level0 is 0.
    /// </summary>
    Level0 = 0,
    Level1 = 80,
    Level2 = 90,
    Level3 = 100,
    Level4 = 110,
    Level5 = 120,
    Level6 = 130,
    Level7 = 140
}
