// Stand-in for the game engine's API (UnityEngine), headless: input that the host feeds frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public int tapCount { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum LocationServiceStatus
    {
        Stopped,
        Initializing,
        Running,
        Failed
    }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
    }

    // Location services stay off (the user has not allowed them): Start fails.
    public sealed class LocationService
    {
        public bool isEnabledByUser
        {
            get { return false; }
        }

        public LocationServiceStatus status { get; private set; }

        public LocationInfo lastData
        {
            get { return new LocationInfo(); }
        }

        public void Start()
        {
            status = LocationServiceStatus.Failed;
        }

        public void Stop()
        {
            status = LocationServiceStatus.Stopped;
        }
    }

    public sealed class Input
    {
        static readonly Queue<(Vector2, TouchPhase)> pointer = new Queue<(Vector2, TouchPhase)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] current = new Touch[0];
        static bool mouseHeld, mouseDown, mouseUp;
        static Vector2 lastPointer;

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; internal set; }
        public static readonly LocationService location = new LocationService();

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 ever reads as pressed here, while in Unity buttons 1 and 2 report the
            // right and middle mouse buttons.
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            // An axis never set gives 0 here, while Unity throws an ArgumentException for an axis
            // not defined in its input settings.
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        internal static void Reset()
        {
            pointer.Clear();
            axes.Clear();
            current = new Touch[0];
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        internal static void QueuePointer(Vector2 position, TouchPhase phase)
        {
            pointer.Enqueue((position, phase));
        }

        internal static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        // The input seen by this frame: the next queued pointer state, if any.
        internal static void BeginFrame()
        {
            mouseDown = mouseUp = false;
            current = new Touch[0];
            if (pointer.Count == 0)
                return;
            (Vector2 pos, TouchPhase phase) = pointer.Dequeue();
            Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : pos - lastPointer;
            lastPointer = pos;
            // tapCount is fixed at 1, whereas Unity counts quick repeated taps.
            current = new[] { new Touch { fingerId = 0, position = pos, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase } };
            mousePosition = new Vector3(pos.x, pos.y, 0f);
            mouseDown = phase == TouchPhase.Began;
            mouseUp = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
            mouseHeld = !mouseUp;
        }
    }
}
