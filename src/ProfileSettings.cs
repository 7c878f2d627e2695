/*
 * Exposes the inherited _ProfileSettings type under a global-namespace name, adding no members of
 * its own.
 */
using UnityEngine;

using P31RestKit;

public class ProfileSettings : IxlaVel.Gaming.Engine._ProfileSettings {}
