/*
 * Lists the two request methods, GET and POST, for web calls.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Leaderboard;

public enum WebMethod
{
    GET,
    POST
}
