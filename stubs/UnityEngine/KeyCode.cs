// Stand-in for the game engine's API (UnityEngine), headless.
namespace UnityEngine
{
    /// <summary>
    /// Holds only some of Unity's key codes.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        LeftShift = 304,
        LeftControl = 306,
        LeftAlt = 308,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
