namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// Language code sets of Resources/ISO/Languages (each an attribute of a Language entry).
    /// </summary>
    public enum LanguageISO
    {
        /// <summary>Two letters, e.g. "en"</summary>
        ISO_639_1,
        /// <summary>Three letters, e.g. "eng"</summary>
        ISO_639_2
    }

    /// <summary>
    /// Country code sets of Resources/ISO/Countries (each an attribute of a Country entry).
    /// </summary>
    public enum CountryISO
    {
        /// <summary>Two letters, e.g. "US"</summary>
        ISO_3166_1_2,
        /// <summary>Three letters, e.g. "USA"</summary>
        ISO_3166_1_3
    }
}
