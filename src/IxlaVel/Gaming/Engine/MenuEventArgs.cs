using System;
using UnityEngine;
using System.Runtime;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Data passed along with a menu event
    /// </summary>
    [Serializable]
    public class MenuEventArgs
    {
        public string Sender = string.Empty;
        public string Value = string.Empty;
        /// <summary>
        /// Set to SelectionTap by the parameterless constructor.
        /// </summary>
        public MenuExecutation ActionType;
        /// <summary>
        /// Constructor for doing some Initialization
        /// </summary>
        public MenuEventArgs()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }
        /// <summary>
        /// Create Menu event.
        /// </summary>
        public MenuEventArgs(string value, MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }
        /// <summary>
        /// Create Menu event.
        /// </summary>
        public MenuEventArgs(string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }
    }
}
