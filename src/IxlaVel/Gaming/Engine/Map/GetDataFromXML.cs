using System;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// Looks up language and country codes in the ISO tables of Resources/ISO: the code in one set
    /// (case ignored) gives the code in another, or an empty string when the table lacks it.
    /// </summary>
    public static class GetDataFromXML
    {
        public static string GetLanguageInfo(string code, LanguageISO from, LanguageISO to)
        {
            return GetInfo("ISO/Languages", code, from.ToString(), to.ToString());
        }

        public static string GetCountryInfo(string code, CountryISO from, CountryISO to)
        {
            return GetInfo("ISO/Countries", code, from.ToString(), to.ToString());
        }

        private static string GetInfo(string resource, string code, string from, string to)
        {
            TextAsset table = (TextAsset)Resources.Load(resource, typeof(TextAsset));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(table.text);
            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                XmlAttribute fromCode = node.Attributes == null ? null : node.Attributes[from];
                if (fromCode != null && string.Equals(fromCode.Value, code, StringComparison.OrdinalIgnoreCase))
                {
                    return node.Attributes[to].Value;
                }
            }
            return string.Empty;
        }
    }
}
