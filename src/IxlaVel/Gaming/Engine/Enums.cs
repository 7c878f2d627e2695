using System;

namespace IxlaVel.Gaming.Engine
{
    #region Button
    /// <summary>
    /// provide button type
    /// </summary>
    [Serializable]
    public enum ButtonType
    {
        /// <summary>
        /// button have collider
        /// </summary>
        Ray,
        /// <summary>
        /// button have texture
        /// </summary>
        Rect
    }
    #endregion

    #region Internal
    /// <summary>
    /// Axis that can be use for setting value
    /// </summary>
    public enum AxisToSet
    {
        /// <summary>
        /// X Axis
        /// </summary>
        X,
        /// <summary>
        /// Y Axis
        /// </summary>
        Y,
        /// <summary>
        /// Z Axis
        /// </summary>
        Z,
        /// <summary>
        /// X and Y Axis
        /// </summary>
        XY,
        /// <summary>
        /// X and Z Axis
        /// </summary>
        XZ,
        /// <summary>
        /// Y and Z Axis
        /// </summary>
        YZ,
        /// <summary>
        /// X, Y and Z Axis
        /// </summary>
        XYZ
    }
    #endregion

    #region SerializationType
    /// <summary>
    /// Serialization types supported in Serialization, used by Serializer class
    /// </summary>
    [Serializable]
    public enum SerializationType
    {
        /// <summary>
        /// XML Serialization
        /// </summary>
        XML,
        /// <summary>
        /// Binary Serialization
        /// </summary>
        Binary
    }
    #endregion

    #region Map
    /// <summary>
    /// These are Unity layer numbers, which must stay within 0 to 31.
    /// </summary>
    [Serializable]
    public static class Layers
    {
        /// <summary>
        /// Indices 0 to 7 keep Unity's built-in layer slots, so game layers start at 8.
        /// </summary>
        public const int DEFAULT = 0;
        public const int TRANSPARANT_FX = 1;
        public const int IGNORE_RAY_CAST = 2;
        public const int RESEVERD1 = 3;
        public const int WATER = 4;
        public const int RESEVERD2 = 5;
        public const int RESEVERD3 = 6;
        public const int RESEVERD4 = 7;
        public const int THREE_D_OBJECT = 8;
        public const int TWO_D_OBJECT = 9;
        public const int TWO_D_MAP_OBJECT = 10;
        public const int MESSAGAE_BOX = 11;

        #region Engine define layers
        /// <summary>
        /// These are layer numbers, not masks. A mask for these needs 1 &lt;&lt; SHARING.
        /// </summary>
        public const int SHARING = 30;
        public const int PROFILE_UI = 31;
        #endregion
    }
    #endregion

    #region Menu
    /// <summary>
    /// Unity stores serialized enum fields by integer value, so new members go at the end or saved
    /// choices shift.
    /// </summary>
    [Serializable]
    public enum MenuExecutation
    {
        SelectionTap,
        PitPoint,
        Both
    }
    #endregion
    #region Message Box
    [Serializable]
    public enum MessageResult
    {
        Yes,
        No,
        Ok,
        Cancel
    }

    [Serializable]
    public enum MessageBoxStyle
    {
        YesNo,
        Ok,
        OkCancel,
        YesOkNo
    }

    [Serializable]
    public enum MessageBoxType
    {
        Information,
        Warning,
        Error
    }

    [Serializable]
    public enum SearchOption
    {
        Equal,
        NotEqual,
        StartWith,
        EndWith,
        Contians,
        NotContains,
        NotStartWith,
        NotEndWith,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual,
        IN
    }

    #endregion

    #region Rotation Direction
	/// <summary>
	/// Enum for rotation direction
	/// </summary>
	[Serializable]
    public enum RotaionDirection
    {
        Forward,
        Reverse
    }
    #endregion

    #region Screen Touch zone
	/// <summary>
	/// Enum for screen touch zone used ScreenTouchZone Class
	/// </summary>
	[Serializable]
	public enum ScreenTouchZoneType
	
    {
        None,
        Horizontal,
        HorizontalLeft,
        HorizontalRight,
        Vertical,
        VerticalBottam,
        VerticalTop,
        TopLeftCorner,
        TopRightCorner,
        BottomLeftCorner,
        BottomRightCorner
    }
    [Serializable]
    public enum TouchZoneBorderBase
    {
        None,
        ScreenSize,
        RectSize
    }
    #endregion

    #region Animation type
    public enum AnimationType
    {
        Fixed,
        Regular
    }
    #endregion

    #region Web Service Type
    public enum WebServiceMode
    {
        Live,
        Development
    }
	#endregion

	#region SettingProperty
	public enum SettingOption
	{
		/// <summary>
		/// None is 0 and Position is 1, but Scale is fixed at 3. No member has value 2, so casts
		/// from stored ints must keep these numbers.
		/// </summary>
		None,
		/// <summary>
		/// To change the transform position
		/// </summary>
		Position, 
		/// <summary>
		/// To change the transform localscale
		/// </summary>
		Scale = 3
	}
	public enum SettingMode
	{
		/// <summary>
		/// increment the transform value
		/// </summary>
		Addition,
		/// <summary>
		/// decrement the transform value
		/// </summary>
		Subtraction
	}

	#endregion
}
