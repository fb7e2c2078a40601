using System.Collections.Generic;
using System.Xml.Serialization;
using Utility.Enums;

namespace Utility.Model
{
    /// <summary>
    /// Wifi Configuration Profile
    /// </summary>
    public class WifiConfigurationModel
    {
        public string SSID { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// GetWlanXml never reads UserName; enterprise credentials are built separately by
        /// GetEAPXml.
        /// </summary>
        public WifiSecurityType SecurityType { get; set; }

        /// <summary>
        /// Written into the profile only for WEP and WPA2, and only when it is not blank.
        /// </summary>
        public string Password { get; set; }

        public bool AutoConnect { get; set; }

        public bool HiddenNetwork { get; set; }

        /// <summary>
        /// For the XML serializer of WifiModel
        /// </summary>
        public WifiConfigurationModel()
        {
        }

        /// <summary>
        /// WifiConfigurationModel
        /// </summary>
        /// <param name="ssid"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="securityType"></param>
        /// <param name="autoConnect"></param>
        /// <param name="hiddenNetwork"></param>
        public WifiConfigurationModel(string ssid, string userName, string password, WifiSecurityType securityType, bool autoConnect, bool hiddenNetwork)
        {
            this.SSID = ssid;
            this.UserName = userName;
            this.Password = password;
            this.SecurityType = securityType;
            this.AutoConnect = autoConnect;
            this.HiddenNetwork = hiddenNetwork;
        }
    }

    /// <summary>
    /// WifiModel
    /// </summary>
    [XmlRoot("WifiDetails")]
    public class WifiModel
    {
        /// <summary>
        /// List of Wifi configuration Profiles
        /// </summary>
        [XmlElement("WifiDetail")]
        public List<WifiConfigurationModel> wifiSettingsModel
        {
            // Each profile is serialized directly as a WifiDetail element, with no wrapper list
            // element.
            get;
            set;
        }
    }
}
