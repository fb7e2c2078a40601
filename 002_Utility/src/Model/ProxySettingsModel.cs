using System;
using System.Xml.Serialization;
using System.Reflection;


namespace Utility.Model
{
    /// <summary>
    /// ProxySettings Model
    /// </summary>
    [Serializable, XmlRoot("ProxySettings"), Obfuscation(Exclude = true)]
    public class ProxySettingsModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the proxy is enabled or not in string.
        /// </summary>
        [XmlElement("ProxyEnabled")]
        public string ProxyEnabledString
        {
            // XML carries this string form, while the bool itself is XmlIgnore.
            get
            {
                return ProxyEnabled.ToString();
            }
            set
            {
                //Parse as boolean and set it to bool
                bool parsedValue = false;
                // Parsing ignores case. Unparsable text keeps the previous value, and null throws
                // from ToLower.
                if (Boolean.TryParse(value.ToLower(), out parsedValue))
                {
                    ProxyEnabled = parsedValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the proxy is enabled or not.
        /// </summary>
		[XmlIgnore]
        public bool ProxyEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the proxy type is http or https.
        /// </summary>
        public string ProxyType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the proxy server.
        /// </summary>
        public string ProxyServer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the proxy port.
        /// </summary>
        public string ProxyPort
        {
            // The port is kept as text and is not validated.
            get;
            set;
        }
    }
}
