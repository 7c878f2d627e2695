using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// One text of the language content (MultilingualManager.GetRegionalText) with the font and
    /// font material to show it with.
    /// </summary>
    public class LanguageData
    {
        public string Code = string.Empty;
        public string Message = string.Empty;
        public Font LanguageFont;
        public Material FontMaterial;
    }
}
