// Stand-in for the game engine's API (UnityEngine), headless: immediate-mode GUI calls that draw nothing.
namespace UnityEngine
{
    public class GUIStyle
    {
        public string name = "";

        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle { name = str };
        }
    }

    public class GUISkin : Object
    {
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        // Nothing is drawn, but the window's contents still run.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            func(id);
            return clientRect;
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
        public Rect pixelInset;

        // The screen rectangle: the object's position is a viewport point, its scale a fraction of
        // the screen, and pixelInset adds pixels on top.
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float w = Screen.width, h = Screen.height;
            return new Rect(p.x * w - s.x * w * 0.5f + pixelInset.x, p.y * h - s.y * h * 0.5f + pixelInset.y,
                s.x * w + pixelInset.width, s.y * h + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
        }
    }
}
