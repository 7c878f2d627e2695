/*
 * Stores four float margins, left, top, right and bottom, starting at zero.
 */
using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class Buffer
    {
        public float Left;
        public float Right;
        public float Top;
        public float Bottom;

        public Buffer()
        {
            this.Left = 0;
            this.Right = 0;
            this.Top = 0;
            this.Bottom = 0;
        }

        /// <summary>
        /// Arguments come in left, top, right, bottom order, which differs from the field order;
        /// new Buffer(1, 2, 3, 4) gives Top 2 and Right 3.
        /// </summary>
        public Buffer(float left, float top, float right, float bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        //zero buffer
        public static Buffer Zero
        {
            // Builds a new instance on each call, so a caller may change it without affecting
            // others.
            get { return new Buffer(0, 0, 0, 0); }
        }
    }
}
