/*
 * Holds a country's name and code as a plain value pair.
 */
namespace IxlaVel.Gaming.Engine.Map
{
    public struct CountryInfo
    {
        public string CountryName;
        public string CountryCode;
    }
}
