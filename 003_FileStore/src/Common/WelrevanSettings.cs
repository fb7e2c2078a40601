namespace FileStore.Common
{
    /// <summary>
    /// This class holds the Welrevan Server settings of the paired client
    /// </summary>
    public class WelrevanSettings
    {
        /// <summary>
        /// Holds the values saved when the device is enrolled with its management server.
        /// </summary>
        public string ServerPath { get; set; }

        public string DeviceEntityStatus { get; set; }

        public string DeviceID { get; set; }

        public string DeviceUserID { get; set; }

        public string CustomerID { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// Defaults to false, so plain HTTP is used unless it is set.
        /// </summary>
        public bool UseHttps { get; set; }
    }
}
