using System;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The look a ButtonEffects gives one child of the button: its texture (when set) and colour.
    /// </summary>
    [Serializable]
    public class ButtonChildEffect
    {
        public GameObject ChildObject;
        public Texture Texture;
        public Color Color = new Color(1f, 1f, 1f, 1f);
    }
}
