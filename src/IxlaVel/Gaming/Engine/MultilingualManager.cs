/*
 * Looks up one localized entry by code in an XML text resource for a language. It returns the
 * entry as LanguageData with the language's font, its font material and a text color read from the
 * entry. The content resource falls back to English. The font and material come from
 * GetRegionalFont through two static fields that every call overwrites.
 */
using System;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {
        /// <summary>
        /// Filled through out parameters by GetRegionalFont on every GetRegionalText call, so they
        /// hold whatever the latest call loaded.
        /// </summary>
        private static Font lFont = new Font();
        private static Material lFontMatrial;
        /// <summary>
        /// Used to Get Regional text.
        /// </summary>
        /// <param name="xmlTag"> set Of keys Like :- Login, Welcome </param>

        public static LanguageData GetRegionalText(string xmlTag)
        {
            // This overload always asks for English content.
            return GetRegionalText(xmlTag, "English");
        }
        /// <summary>
        /// Used to Get Regional text.
        /// </summary>
        /// <param name="xmlTag"> set Of keys Like :- Login, Welcome </param>
        /// <param name="language" >Name Of the Languages :- Hindi, English, Gujrati </param>
        public static LanguageData GetRegionalText(string xmlTag, string language)
        {
            LanguageData ld = new LanguageData();
            XmlDocument xmlDoc = new XmlDocument();
            // The channels start as the material's current color, so a channel with no Forecolor
            // child keeps its value.
            float r, g, b, a;
            // The resource path is Language/<language>/Content, so "Hindi" loads
            // Language/Hindi/Content. If it is absent, English is tried, and an exception is
            // thrown only when English is missing too.
            TextAsset lXmlTextAsset = (TextAsset)Resources.Load(@"Language/" + language + "/Content");
            if (lXmlTextAsset == null)
            {
                // Fall back to the English language content
                lXmlTextAsset = (TextAsset)Resources.Load(@"Language/English/Content");
                if (lXmlTextAsset == null)
                {
                    throw new Exception("Default Language English not found..");
                }
            }
            // Get Regional Font And Font Material

            MultilingualManager.GetRegionalFont(out lFont, out lFontMatrial, language);

            #region Get Regional Font color
            // set Default Color :-
            r = MultilingualManager.lFontMatrial.color.r;
            g = MultilingualManager.lFontMatrial.color.g;
            b = MultilingualManager.lFontMatrial.color.b;
            a = MultilingualManager.lFontMatrial.color.a;
            #endregion Get Regional Font color

            if (lXmlTextAsset != null)
            {
                xmlDoc.LoadXml(lXmlTextAsset.text);
                // Selects the first Data child of the root Language element whose Code child text
                // equals xmlTag. With no match, the empty LanguageData made at the start is
                // returned, with no font or color applied.
                string xpath = "Language/Data[Code='" + xmlTag + "']";
                XmlNode node = xmlDoc.SelectSingleNode(xpath);
                if (node != null)
                {
                    // Code, font and material are set for any matching entry, even one with no
                    // Text or Forecolor children.
                    ld = new LanguageData();
                    ld.Code = xmlTag;
                    ld.LanguageFont = MultilingualManager.lFont;
                    ld.FontMaterial = MultilingualManager.lFontMatrial;
                    #region Get Regional Text
                    XmlNode xnMessage = node.SelectSingleNode("Text");
                    if (xnMessage != null)
                    {
                        ld.Message = xnMessage.InnerText;
                    }
                    #endregion Get Regional Text
                    #region  Get Regional Font color
                    xnMessage = node.SelectSingleNode("Forecolor/r");
                    if (xnMessage != null)
                    {
                        // TryParse sets the channel to 0 when the text does not parse. Values
                        // above 2 are divided by 256, so 128 becomes 0.5. Values above 1 up to 2
                        // are clamped to 1, and the absolute value then turns -0.5 into 0.5.
                        Single.TryParse(xnMessage.InnerText, out r);
                        if (r > 2)
                        {
                            r = r / 256f;
                        }
                        else if (r > 1)
                        {
                            r = Mathf.Clamp01(r);
                        }
                        r = Math.Abs(r);
                    }

                    xnMessage = node.SelectSingleNode("Forecolor/g");
                    if (xnMessage != null)
                    {
                        // Same parsing and scaling as the red channel.
                        Single.TryParse(xnMessage.InnerText, out g);
                        if (g > 2)
                        {
                            g = g / 256f;
                        }
                        else if (g > 1)
                        {
                            g = Mathf.Clamp01(g);
                        }
                        g = Math.Abs(g);
                    }

                    xnMessage = node.SelectSingleNode("Forecolor/b");
                    if (xnMessage != null)
                    {
                        Single.TryParse(xnMessage.InnerText, out b);
                        if (b > 2)
                        {
                            b = b / 256f;
                        }
                        else if (b > 1)
                        {
                            b = Mathf.Clamp01(b);
                        }
                        b = Math.Abs(b);
                    }

                    // Alpha follows the same rule. The four channels are then written to the
                    // _Color property of the material object that ld.FontMaterial and the static
                    // field both refer to.
                    xnMessage = node.SelectSingleNode("Forecolor/a");
                    if (xnMessage != null)
                    {
                        Single.TryParse(xnMessage.InnerText, out a);
                        if (a > 2)
                        {
                            a = a / 256f;
                        }
                        else if (a > 1)
                        {
                            a = Mathf.Clamp01(a);
                        }
                        a = Math.Abs(a);
                    }
                    //Set the Current Font Color
                    ld.FontMaterial.SetColor("_Color", new Color(r, g, b, a));
                    #endregion  Get Regional Font Color
                }
            }
            return ld;
        }
    }
}
