using System;
using System.Reflection;
using Utility.Enums;

namespace Utility.Model
{
    [Serializable, Obfuscation(Exclude = true)]
    public class DeviceApp : IEquatable<DeviceApp>
    {
        public string Name;
        public DeviceAppStatus Status;
        public string Id;
        public string Version;
        public string AppIcon;
        public int AppType;

        /// <summary>
        /// Empty strings let Equals and GetHashCode run on a default instance without hitting null.
        /// </summary>
        public DeviceApp()
        {
            Name = string.Empty;
            Id = string.Empty;
            Version = string.Empty;
            AppIcon = string.Empty;
            AppType = 0;
        }

        public DeviceApp(string name, DeviceAppStatus status, string id, string version, int appType)
        {
            Name = name;
            Status = status;
            Id = id;
            Version = version;
            AppType = appType;
        }

        /// <summary>
        /// Function to check if application is equal
        /// </summary>
        /// <param name="app"> DeviceApp object to compare</param>
        /// <returns>Indicate whether Application objects are equal</returns>
        public bool Equals(DeviceApp app)
        {
            // Equal only when name, ID and version match exactly and are non-blank on the other
            // app. Status, icon and type are ignored.
            bool isEqual = false;
            if (app != null && !string.IsNullOrWhiteSpace(app.Name) && !string.IsNullOrWhiteSpace(app.Id) &&
                !string.IsNullOrWhiteSpace(app.Version) && Name.Equals(app.Name) && Id.Equals(app.Id) && Version.Equals(app.Version))
            {
                isEqual = true;
            }
            return isEqual;
        }

        /// <summary>
        /// Function to check if application is equal
        /// </summary>
        /// <param name="app"> DeviceApp object to compare</param>
        /// <returns>Indicate whether Application objects are equal</returns>
        public override bool Equals(object app)
        {
            bool isEqual = false;
            if (app != null && app is DeviceApp)
            {
                // Non-DeviceApp objects are never equal.
                isEqual = Equals(app as DeviceApp);
            }
            return isEqual;
        }

        /// <summary>
        /// Function to HashCode
        /// </summary>
        /// <returns>Returns hash code for this object as a type Int32.</returns>
        public override int GetHashCode()
        {
            // Hashes the Id only, which agrees with Equals because equal apps share an Id. Id must
            // not be null.
            return this.Id.GetHashCode();
        }
    }
}
