/*
 * Finds the device's country in a coroutine that the caller must run. It puts a fresh CountryInfo
 * into CountryData and starts the location service. It waits up to 20 seconds for that service,
 * reads one fix and stops it. It then asks the reverse-geocoding service and takes the first
 * address component of type country. On any failure it stops early, and CountryData stays the
 * fresh instance.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// The device's country by its location: the location service gives the place, the map service's
    /// reverse geocoding its country (CountryData; empty when either cannot answer).
    /// </summary>
    public static class RegionData
    {
        private const string GEOCODE_URL = "http://maps.googleapis.com/maps/api/geocode/json?latlng={0},{1}&sensor=true";

        public static CountryInfo CountryData;

        public static IEnumerator GetCountry()
        {
            CountryData = new CountryInfo();
            Input.location.Start();
            // The wait uses real time, so the timeout still runs while Time.timeScale is 0.
            float timeOut = Time.realtimeSinceStartup + 20f;
            while (Input.location.status == LocationServiceStatus.Initializing && Time.realtimeSinceStartup < timeOut)
            {
                yield return null;
            }
            // Catches a denied permission, a failed service and one still initializing after the
            // timeout.
            if (Input.location.status != LocationServiceStatus.Running)
            {
                MyDebug.LogWarning("RegionData::GetCountry => Location service: " + Input.location.status);
                Input.location.Stop();
                yield break;
            }
            LocationInfo place = Input.location.lastData;
            Input.location.Stop();
            // With the invariant culture the coordinates keep a dot as the decimal point, e.g.
            // 48.85 and not 48,85, even on devices whose locale uses a comma.
            WWW www = new WWW(string.Format(CultureInfo.InvariantCulture, GEOCODE_URL, place.latitude, place.longitude));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                MyDebug.LogWarning("RegionData::GetCountry => " + www.error);
                yield break;
            }
            IDictionary answer = IxlaVelMiniJSON.Json.Deserialize(www.text) as IDictionary;
            if (answer == null || !(answer["results"] is IList))
            {
                yield break;
            }
            foreach (IDictionary result in (IList)answer["results"])
            {
                foreach (IDictionary component in (IList)result["address_components"])
                {
                    if (((IList)component["types"]).Contains("country"))
                    {
                        CountryData.CountryName = (string)component["long_name"];
                        CountryData.CountryCode = (string)component["short_name"];
                        // The first country found wins, with results scanned in the order the
                        // service returned them.
                        yield break;
                    }
                }
            }
        }
    }
}
