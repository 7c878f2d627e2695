/*
 * A concrete component to attach in scenes, using _SocialShare's share panel unchanged.
 */
using IxlaVel.Gaming.Engine;

public class SocialShare : _SocialShare {
}
