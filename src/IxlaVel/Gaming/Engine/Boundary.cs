using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Boundary for panel on screen.
    /// </summary>
    [Serializable]
    public class Boundary
    {
        /// <summary>
        /// Both corners start at zero, giving an empty area until they are set.
        /// </summary>
        public Vector2 Min = Vector2.zero;
        public Vector2 Max = Vector2.zero;
    }
}
