/*
 * Loads a language's font and font material from its Resources folder, by the language's folder
 * name; either out value is null when that asset is missing.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        /// <summary>
        /// The language's font and font material, from Resources/Language/&lt;language&gt;/.
        /// </summary>
        public static void GetRegionalFont(out Font font, out Material fontMaterial, string language)
        {
            font = (Font)Resources.Load("Language/" + language + "/Font", typeof(Font));
            fontMaterial = (Material)Resources.Load("Language/" + language + "/FontMaterial", typeof(Material));
        }
    }
}
