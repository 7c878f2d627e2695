// Stand-in for the game engine's API (UnityEngine), headless: mesh data is not kept.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
