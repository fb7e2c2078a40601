using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

using Utility.Enums;
using Utility.Model;
using Utility.Common;

namespace Utility.Settings
{
    /// <summary>
    /// Holds the agent settings
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true)]
    public class WelrevanSettings
    {
        /// <summary>
        /// Backing store for DeviceName. The getter ignores it while NameType is MachineName.
        /// </summary>
        private string _deviceName;
        /// <summary>
        /// Default constructor of Settings class
        /// Initializes the settings with their default values
        /// </summary>
        public WelrevanSettings()
        {
            // Strings start as empty rather than null. DeviceEntityStatus is the exception and
            // stays null.
            this.ServerPath = string.Empty;
            this.Password = string.Empty;
            this.CustomerID = string.Empty;
            this.DeviceID = string.Empty;
            this.NewIDType = string.Empty;

            // NameType stays null until CheckSettings runs, and then classifies this default as
            // MachineName.
            this.DeviceName = Environment.MachineName;
            this.IDType = Utility.Enums.IDType.SYSTEMID.ToString();

            this.LastDataUsageSyncTime = "01-01-1970 00:00:00";
            this.WarningLimitAlertSent = -1;
            this.ThresholdLimitAlertSent = -1;

            // 65000 ms is 65 seconds, and 300000 ms is 5 minutes.
            this.HeartBeatInterval = 65000;
            this.LongPollTimeout = 300000;

            this.LocationInterval = 300;

            this.DataUsagePolicy = new DataUsagePolicyModel();
            this.AMTConfiguration = new AMTConfigurationModel();
            this.UseHttps = true;
            // EnableLogging is XmlIgnore, so every loaded instance keeps this constructor value,
            // whatever the file holds.
            this.EnableLogging = true;
            this.EnableMailbox = true;
            this.LocationTracking = false;
            this.EnableWelrevan = false;
            this.EnableUDID = false;
            this.ScreenRotation = 0;
            this.Quality = ScreenQuality.MEDIUM;
            this.RSPermission = RSPermission.Allow;
            this.EnableFirewallPolicy = false;
        }

        /// <summary>
        /// A value indicating whether enable welrevan or not
        /// </summary>
        public bool EnableWelrevan { get; set; }

        /// <summary>
        /// Gets or sets the server path
        /// </summary>
        public string ServerPath { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary> 
        /// Gets or sets the DeviceEntityStatus.
        /// </summary>
        public string DeviceEntityStatus { get; set; }

        /// <summary>
        /// Property to get or set deviceID of the agent
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the customer ID
        /// </summary>
        public string CustomerID { get; set; }

        public string NewIDType { get; set; }

        /// <summary>
        /// Gets or sets the heart beat interval in ms
        /// </summary>
        public int HeartBeatInterval { get; set; }

        /// <summary>
        /// Gets or sets the long poll timeout interval in ms
        /// </summary>
        public int LongPollTimeout { get; set; }

        /// <summary>
        /// Null means the device name has not been classified yet. CheckNameType fills it in.
        /// </summary>
        public DeviceNameType? NameType { get; set; }

        public string IDType { get; set; }

        /// <summary>
        /// Friendly name of the device
        /// </summary>
        public string DeviceName
        {
            get
            {
                // With MachineName, the current machine name is reported even after a rename, and
                // that is also what gets saved.
                if (NameType == DeviceNameType.MachineName)
                    return System.Environment.MachineName;
                else
                    return this._deviceName;
            }
            set { this._deviceName = value; }
        }

        /// <summary>
        /// A value indicating whether to use https or not
        /// </summary>
        public bool UseHttps { get; set; }
        
        /// <summary>
        /// A value indicating whether to enable mail box or not
        /// </summary>
        public bool EnableMailbox { get; set; }

        /// <summary>
        /// A value indicating whether to enable UDID or not
        /// </summary>
        public bool EnableUDID { get; set; }

        /// <summary>
        /// A value indicating whether to enable logging or not
        /// non mobile should enable logging by default
        /// </summary>
        [XmlIgnore]
        public bool EnableLogging { get; set; }

        /// <summary>
        /// A value indicating whether to Approve Agent
        /// </summary>
        public bool IsApproved { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use Advanced Polling or not
        /// </summary>
        public bool UseAdvancedPolling { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to track the location
        /// </summary>
        public bool LocationTracking { get; set; }

        public int ScreenRotation { get; set; }

        public RSPermission RSPermission { get; set; }

        public ScreenQuality Quality { get; set; }

        public int LocationInterval { get; set; }

        public bool Grayscale { get; set; }

        public string LastDataUsageSyncTime { get; set; }
        public int WarningLimitAlertSent { get; set; }
        public int ThresholdLimitAlertSent { get; set; }

        public DataUsagePolicyModel DataUsagePolicy { get; set; }
        public AMTConfigurationModel AMTConfiguration { get; set; }
        public bool EnableFirewallPolicy { get; set; }
        #region Methods

        /// <summary>
        /// Checks the settings values and updates them
        /// </summary>
        public void CheckSettings()
        {
            CheckNameType();
        }

        private void CheckNameType()
        {
            // Classification happens only once. After NameType has a value, later calls leave it
            // alone, even if DeviceName changes. While NameType is null, DeviceName returns the
            // stored value.
            if (!this.NameType.HasValue)
            {
                var machineName = System.Environment.MachineName;
                // Only the first MAC address reported is compared.
                var macAddress = AssetTrackingInfo.GetMacAddresses().FirstOrDefault();
                var macAddressValue = "";
                if (macAddress != null)
                    macAddressValue = macAddress.MacAddress;

                // The machine name is checked first, so a name matching both the machine name and
                // the MAC address becomes MachineName.
                if (string.Equals(this.DeviceName, machineName))
                {
                    this.NameType = DeviceNameType.MachineName;
                    return;
                }

                if (string.Equals(this.DeviceName, macAddressValue))
                {
                    this.NameType = DeviceNameType.MacAddress;
                    return;
                }

                // Any other name, including null, counts as Manual.
                this.NameType = DeviceNameType.Manual;
            }
        }

        #endregion
    }
}
