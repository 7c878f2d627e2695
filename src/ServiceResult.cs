using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

namespace JsonServiceParser
{
    /// <summary>
    /// A web service call: GET the URL (through WebData) and read its JSON answer into a flat table of
    /// strings (nested fields as "a:b"). A failed call gives the "Error:Type"/"Error:Message" fields that
    /// WebData answers with; an answer that is not JSON gives an empty table.
    /// </summary>
    public static class ServiceResult
    {
        public static Dictionary<string, string> GetData(string url)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string answer = new WebData().WebURLParse(url);
            IDictionary table = IxlaVelMiniJSON.Json.Deserialize(answer) as IDictionary;
            if (table != null)
            {
                GameEngine.ReGenHashJsonTable(table, ref result, string.Empty);
            }
            else
            {
                MyDebug.LogWarning("ServiceResult::GetData => not JSON: " + answer);
            }
            return result;
        }
    }
}
