/*
 * Holds a primary and a secondary key binding for four axis directions, three fire actions and
 * jump, each exposed as a property that reads or writes its private field. The constructor calls
 * SetDefault after the field initializers have run. A new instance therefore ends with arrows and
 * W/S/D/A on the axes, Left Control, Left Alt and Left Shift on fire, Space on jump, and
 * KeyCode.None on every secondary fire and jump binding. Callers may rebind any action through the
 * setters, and SetDefault returns all of them to that starting set.
 */
using System;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class KeyboardControls
    {
        /// <summary>
        /// The field initializers below run before this body despite their position, so SetDefault
        /// has the last word; for example, SecondaryFire1 is first Mouse0 and then None.
        /// </summary>
        public KeyboardControls()
        {
            this.SetDefault();
        }

        /// <summary>
        /// Primary axes start on the arrow keys and secondary axes on W, S, D, A; SetDefault
        /// assigns these same values.
        /// </summary>
        private KeyCode primaryAxisUP = KeyCode.UpArrow;
        private KeyCode primaryAxisDown = KeyCode.DownArrow;
        private KeyCode primaryAxisRight = KeyCode.RightArrow;
        private KeyCode primaryAxisLeft = KeyCode.LeftArrow;

        private KeyCode secondaryAxisUP = KeyCode.W;
        private KeyCode secondaryAxisDown = KeyCode.S;
        private KeyCode secondaryAxisRight = KeyCode.D;
        private KeyCode secondaryAxisLeft = KeyCode.A;

        private KeyCode primaryFire1 = KeyCode.LeftControl;
        private KeyCode primaryFire2 = KeyCode.LeftAlt;
        private KeyCode primaryFire3 = KeyCode.LeftShift;

        /// <summary>
        /// These mouse bindings last only until the constructor's SetDefault call replaces each of
        /// them with None.
        /// </summary>
        private KeyCode secondaryFire1 = KeyCode.Mouse0;
        private KeyCode secondaryFire2 = KeyCode.Mouse1;
        private KeyCode secondaryFire3 = KeyCode.Mouse2;

        private KeyCode primaryJump = KeyCode.Space;
        /// <summary>
        /// Has no initializer, so it starts as KeyCode.None, the enum's zero value.
        /// </summary>
        private KeyCode secondaryJump;

        /// <summary>
        /// Like every property here, it assigns without checking for None or for duplicates, so one
        /// key may end up bound to several actions.
        /// </summary>
        public KeyCode PrimaryAxisUP
        {
            get
            {
                return this.primaryAxisUP;
            }

            set 
            {
                this.primaryAxisUP = value;
            }
        }

        public KeyCode PrimaryAxisDown
        {
            get
            {
                return this.primaryAxisDown;
            }

            set
            {
                this.primaryAxisDown = value;
            }
        }

        public KeyCode PrimaryAxisRight
        {
            get
            {
                return this.primaryAxisRight;
            }

            set
            {
                this.primaryAxisRight = value;
            }
        }

        public KeyCode PrimaryAxisLeft
        {
            get
            {
                return this.primaryAxisLeft;
            }

            set
            {
                this.primaryAxisLeft = value;
            }
        }

        public KeyCode SecondaryAxisUP
        {
            get
            {
                return this.secondaryAxisUP;
            }

            set
            {
                this.secondaryAxisUP = value;
            }
        }

        public KeyCode SecondaryAxisDown
        {
            get
            {
                return this.secondaryAxisDown;
            }

            set
            {
                this.secondaryAxisDown = value;
            }
        }

        public KeyCode SecondaryAxisRight
        {
            get
            {
                return this.secondaryAxisRight;
            }

            set
            {
                this.secondaryAxisRight = value;
            }
        }

        public KeyCode SecondaryAxisLeft
        {
            get
            {
                return this.secondaryAxisLeft;
            }

            set
            {
                this.secondaryAxisLeft = value;
            }
        }

        public KeyCode PrimaryFire1
        {
            get
            {
                return this.primaryFire1;
            }

            set
            {
                this.primaryFire1 = value;
            }
        }

        public KeyCode PrimaryFire2
        {
            get
            {
                return this.primaryFire2;
            }

            set
            {
                this.primaryFire2 = value;
            }
        }

        public KeyCode PrimaryFire3
        {
            get
            {
                return this.primaryFire3;
            }

            set
            {
                this.primaryFire3 = value;
            }
        }

        public KeyCode SecondaryFire1
        {
            get
            {
                return this.secondaryFire1;
            }

            set
            {
                this.secondaryFire1 = value;
            }
        }

        public KeyCode SecondaryFire2
        {
            get
            {
                return this.secondaryFire2;
            }

            set
            {
                this.secondaryFire2 = value;
            }
        }

        public KeyCode SecondaryFire3
        {
            get
            {
                return this.secondaryFire3;
            }

            set
            {
                this.secondaryFire3 = value;
            }
        }

        public KeyCode PrimaryJump
        {
            get
            {
                return this.primaryJump;
            }

            set
            {
                this.primaryJump = value;
            }
        }

        public KeyCode SecondaryJump
        {
            get
            {
                return this.secondaryJump;
            }

            set
            {
                this.secondaryJump = value;
            }
        }

        /// <summary>
        /// Restores the bindings a new instance starts with and overwrites anything set through the
        /// properties since.
        /// </summary>
        public void SetDefault()
        {
            this.primaryAxisUP = KeyCode.UpArrow;
            this.primaryAxisDown = KeyCode.DownArrow;
            this.primaryAxisRight = KeyCode.RightArrow;
            this.primaryAxisLeft = KeyCode.LeftArrow;
            this.secondaryAxisUP = KeyCode.W;
            this.secondaryAxisDown = KeyCode.S;
            this.secondaryAxisRight = KeyCode.D;
            this.secondaryAxisLeft = KeyCode.A;
            this.primaryFire1 = KeyCode.LeftControl;
            this.primaryFire2 = KeyCode.LeftAlt;
            // Goes through the PrimaryFire3 property instead of its field; the setter only
            // assigns, so the result is the same.
            this.PrimaryFire3 = KeyCode.LeftShift;
            this.primaryJump = KeyCode.Space;
            // Unlike the initializers, which put secondary fire on mouse buttons, this clears
            // every secondary fire binding and the secondary jump to None, so after a reset each
            // of those actions has one key.
            this.secondaryFire1 = KeyCode.None;
            this.secondaryFire2 = KeyCode.None;
            this.secondaryFire3 = KeyCode.None;
            this.secondaryJump = KeyCode.None;
        }
    }
}
