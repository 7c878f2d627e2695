using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The first touch, or the left mouse button when nothing touches the screen. Points are in GUI
    /// space (y counted from the top), like the rects of GameEngine.GetBoundingRect; a point asked
    /// for when its event did not happen this frame is (-1, -1).
    /// </summary>
    public static class _IxlaVelInput
    {
        private static readonly Vector2 invalid = new Vector2(-1f, -1f);

        public static bool IsTouchDown
        {
            get
            {
                if (Input.touchCount > 0)
                    return Input.GetTouch(0).phase == TouchPhase.Began;
                return Input.GetMouseButtonDown(0);
            }
        }

        public static bool IsTouchUp
        {
            get
            {
                if (Input.touchCount > 0)
                    return Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled;
                return Input.GetMouseButtonUp(0);
            }
        }

        public static Vector2 TouchDown
        {
            get { return IsTouchDown ? Point() : invalid; }
        }

        public static Vector2 TouchUp
        {
            get { return IsTouchUp ? Point() : invalid; }
        }

        /// <summary>
        /// Where the screen is held this frame (from the press to the release).
        /// </summary>
        public static Vector2 TouchPressed
        {
            get { return (Input.touchCount > 0 || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) ? Point() : invalid; }
        }

        private static Vector2 Point()
        {
            Vector2 p = Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            return new Vector2(p.x, Screen.height - p.y);
        }
    }
}
