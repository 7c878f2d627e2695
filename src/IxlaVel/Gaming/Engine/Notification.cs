/*
 * Defines two plain data holders. Notification pairs a sender component and a function name with
 * an optional payload. NotificationData carries the same fields and constructors as MenuEventArgs.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public class Notification
    {
        public Component Sender;
        public string FunctionName;
        public object Data;

        public Notification(Component sender, string functionName)
        {
            Sender = sender;
            FunctionName = functionName;
            // The two-argument form leaves the payload null.
            Data = null;
        }
        public Notification(Component sender, string functionName, object data)
        {
            Sender = sender;
            FunctionName = functionName;
            Data = data;
        }
    }

    /// <summary>
    /// Data passed along with a menu notification
    /// </summary>
    [System.Serializable]
    public class NotificationData
    {
        public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;
        /// <summary>
        /// Constructor for doing some Initialization
        /// </summary>
        public NotificationData()
        {
            // Sender keeps its initializer value, an empty string, and ActionType defaults to
            // SelectionTap.
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }
        /// <summary>
        /// Create Menu event.
        /// </summary>
        public NotificationData(string value, MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }
        /// <summary>
        /// Create Menu event.
        /// </summary>
        public NotificationData(string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }
    }
}
