// Stand-in for the studio's Android device-details plug-in: this machine's details in the form the phone gives them
// (MAC address "aa:bb:cc:dd:ee:ff", two-letter language and telephone-network country codes, lower case).
using System.Globalization;
using System.Net.NetworkInformation;

namespace IxlaVel.Gaming.Plugins
{
    public static class DeviceDetailAndroid
    {
        // The first non-loopback interface's physical address; Android's "02:00:00:00:00:00" when there is none.
        public static string getMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                byte[] bytes = nic.NetworkInterfaceType == NetworkInterfaceType.Loopback ? null : nic.GetPhysicalAddress().GetAddressBytes();
                if (bytes != null && bytes.Length == 6 && System.Array.Exists(bytes, b => b != 0))
                    return string.Join(":", System.Array.ConvertAll(bytes, b => b.ToString("x2")));
            }
            return "02:00:00:00:00:00";
        }

        public static string getLanguageCode()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return culture.Equals(CultureInfo.InvariantCulture) ? "en" : culture.TwoLetterISOLanguageName;
        }

        // The machine's region stands for the telephone network's country; empty when the culture names none.
        public static string getCountryCodeByTelephone()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (culture.IsNeutralCulture || culture.Equals(CultureInfo.InvariantCulture))
                return string.Empty;
            return new RegionInfo(culture.Name).TwoLetterISORegionName.ToLowerInvariant();
        }
    }
}
