namespace IxlaVel.Gaming.Engine.IO
{
    #region File Modes
    /// <summary>
    /// File mode that can be used when StreamWritter object is created
    /// </summary>
    public enum FileMode
    {
        /// <summary>
        /// Create file if it doesn't exist, orverwrite content if it exist
        /// </summary>
        CreateOverwirte,
        /// <summary>
        /// Create file if it doesn't exist and append content to the file
        /// </summary>
        Append,
        /// <summary>
        /// Open or Create file and return StreamWritter if successfully done file operation otherwises throw an exception
        /// </summary>
        Open
    }
    #endregion
}
