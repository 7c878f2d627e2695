/*
 * Serializable button data for Unity: ButtonEvent names a function with an optional sound clip and
 * arguments, and ButtonEventArgs carries a sender, a data string and container objects.
 * ButtonEffects holds a visual look whose colour depends on whether it was built as disabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class ButtonEvent
    { 
        public string Function = string.Empty;
        /// <summary>
        /// Starts at -1, outside any valid list index.
        /// </summary>
        public int SFXClipNo = -1;
        public bool IsSound;
        
        public ButtonEventArgs EventData;
    }

    [Serializable]
    public class ButtonEventArgs
    {
        /// <summary>
        /// Hidden in the Inspector, so Sender and Container are meant to be filled from code, as
        /// the three-argument constructor does.
        /// </summary>
        [HideInInspector] public Component Sender;
        public string Data;
        [HideInInspector] public GameObject Container;
        public GameObject ExtraGameObject;

        public ButtonEventArgs()
            : this(null, string.Empty, null)
        {
        }

        public ButtonEventArgs(Component sender, string data, GameObject container)
        { 
            this.Sender = sender;
            this.Data = data;
            this.Container = container;
        }
    }

    [Serializable]
    public class ButtonEffects
    {
        public bool IsEffect;
        public Mesh Mesh;
        public Texture Texture;
        public Color Color;
        public List<ButtonChildEffect> ChildObjects;

        private bool isDisable;

        public ButtonEffects()
            : this(false)
        { 
        }

        /// <summary>
        /// Disabled gives half-grey at 0.5 alpha, otherwise opaque white; IsEffect stays false
        /// either way.
        /// </summary>
        public ButtonEffects(bool disable)
        {
            this.IsEffect = false;
            this.isDisable = disable;
            if (!this.isDisable)
            {
                this.Color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                this.Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        /// <summary>
        /// Turns the effect on with the given colour; no constructor here creates ChildObjects, so
        /// it starts null.
        /// </summary>
        public ButtonEffects(Color mainColor)
        {
            this.isDisable = false;
            this.IsEffect = true;
            this.Color = mainColor;
        }
    }
}
