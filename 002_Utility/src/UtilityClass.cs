using System;
using Microsoft.Win32;
using NetFwTypeLib;
using Utility.Enums;
using Utility.Settings;

namespace Utility
{
    public class UtilityClass
    {
        /// <summary>
        /// Name of the firewall rule that blocks mobile data.
        /// </summary>
        private const string BlockMobileDataRuleName = "Welrevan Block Mobile Data";

        public static bool IsWindows10()
        {
            // Only Windows 10 and later write CurrentMajorVersionNumber.
            object major = ReadWindowsVersion("CurrentMajorVersionNumber");
            return major != null && Convert.ToInt32(major) >= 10;
        }

        public static bool IsWindows8()
        {
            string version = ReadWindowsVersion("CurrentVersion") as string;
            return version == "6.2" || version == "6.3";
        }

        public static bool IsWindows7()
        {
            return ReadWindowsVersion("CurrentVersion") as string == "6.1";
        }

        /// <summary>
        /// Null when the key or the value is missing.
        /// </summary>
        private static object ReadWindowsVersion(string valueName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }

        /// <summary>
        /// MB and GB are counted in 1024s.
        /// </summary>
        public static long ConvertToBytes(double value, DataUnit unit)
        {
            double bytes = value * 1024 * 1024;
            if (unit == DataUnit.GB)
            {
                bytes *= 1024;
            }
            return (long)bytes;
        }

        public static string GetProgramDataFolder()
        {
            return ApplicationConstants.BASE_PATH;
        }

        /// <summary>
        /// Removes the firewall rule that blocks mobile data.
        /// </summary>
        public static void UnblockMobileData()
        {
            var policy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
            policy.Rules.Remove(BlockMobileDataRuleName);
        }

        /// <summary>
        /// The server's URL from ServerPath and UseHttps; with deviceService it ends in the
        /// device-service page.
        /// </summary>
        public static string GetServerPath(WelrevanSettings settings, bool deviceService)
        {
            return string.Format("{0}{1}{2}", settings.UseHttps ? "https://" : "http://", settings.ServerPath, deviceService ? "/deviceservices.ashx" : string.Empty);
        }
    }
}
