using System.ComponentModel;

namespace Utility.Enums
{
    public enum WifiSecurityType
    {
        /// <summary>
        /// Description holds the display text; the member name is what serializes.
        /// </summary>
        [Description("Open")]
        OPEN,
        [Description("WEP")]
        WEP,
        [Description("WPA/WPA2 PSK")]
        WPA2,
        [Description("WPA2 Enterprise")]
        WPA2_ENTERPRISE
    }
}
