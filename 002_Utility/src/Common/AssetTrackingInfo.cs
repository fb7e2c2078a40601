using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using LoggerdotNET;
using Utility.Enums;
using System.Net.NetworkInformation;
using Utility.Model;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Utility.Common
{
    public class AssetTrackingInfo
    {
        /// <summary>
        /// Casts WinForms PowerLineStatus straight to ACLineStatus, which relies on the two enums
        /// having matching numeric values.
        /// </summary>
        public static ACLineStatus GetPowerLineStatus()
        {
            PowerStatus powerStatus = SystemInformation.PowerStatus;
            return (ACLineStatus)powerStatus.PowerLineStatus;
        }

        /// <summary>
        /// Value in bytes, returned as a decimal string.
        /// </summary>
        public static string GetTotalPhysicalMemory()
        {
            var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            return info.TotalPhysicalMemory.ToString();
        }

        public static string GetAvailablePhysicalMemory()
        {
            var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            return info.AvailablePhysicalMemory.ToString();
        }

        /// <summary>
        /// Always queries drive C: through WMI, and throws if it is absent. No exception handling
        /// here.
        /// </summary>
        public static string GetTotalStorageMemory()
        {
            var disk = new ManagementObject(@"win32_logicaldisk.deviceid=""c:""");
            disk.Get();
            return disk["Size"].ToString();
        }

        public static string GetAvailableStorageMemory()
        {
            var disk = new ManagementObject(@"win32_logicaldisk.deviceid=""c:""");
            disk.Get();
            return disk["FreeSpace"].ToString();
        }

        /// <summary>
        /// Lists ready, fixed drives other than C:, which is reported separately above. On any
        /// exception, the drives gathered so far are returned.
        /// </summary>
        public static List<DriveInfoModel> GetDriveDetails()
        {
            var details = new List<DriveInfoModel>();
            try
            {
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo drive in drives)
                {
                    if (drive.IsReady)
                    {
                        // Exact, case-sensitive match on the "C:\" root name.
                        if (!drive.Name.Equals(@"C:\"))
                        {
                            if (drive.DriveType == DriveType.Fixed)
                            {
                                DriveInfoModel eachDrive = new DriveInfoModel(
                                    drive.Name,
                                    drive.AvailableFreeSpace,
                                    drive.TotalSize);
                                details.Add(eachDrive);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return details;
        }

        /// <summary>
        /// The wire encoding is "1" for HTTPS and "0" otherwise.
        /// </summary>
        public static string GetProtocol(bool useHttps)
        {
            if (useHttps)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// Reads the chemistry field of the first present battery interface through SetupAPI and
        /// battery IOCTLs. On failure it returns an empty string, or whatever bytes the zeroed
        /// struct holds.
        /// </summary>
        public static string GetBatteryChemistry()
        {
            IntPtr ptrPowerInfo_QueryInfo = IntPtr.Zero;
            IntPtr ptrPowerInfo_Info = IntPtr.Zero;
            IntPtr ptrPowerInfo_Buffer = IntPtr.Zero;
            uint bytesReturned = 0;
            string batteryChemistry = string.Empty;
            try
            {
                Guid devClassGUID = Win32.GUID_DEVCLASS_BATTERY;
                IntPtr llDevClassHandle = Win32.SetupDiGetClassDevs(ref devClassGUID, null, IntPtr.Zero, Win32.DEVICE_GET_CLASS_FLAGS.DIGCF_PRESENT | Win32.DEVICE_GET_CLASS_FLAGS.DIGCF_DEVICEINTERFACE);

                Win32.SP_DEVICE_INTERFACE_DATA llDeviceInterfaceData = new Win32.SP_DEVICE_INTERFACE_DATA();
                llDeviceInterfaceData.CbSize = Marshal.SizeOf(llDeviceInterfaceData);

                Win32.SetupDiEnumDeviceInterfaces(llDevClassHandle, IntPtr.Zero, ref devClassGUID, 0, ref llDeviceInterfaceData);
                // Fixed 120-byte buffer. The same size is passed as the detail-data length below.
                ptrPowerInfo_QueryInfo = Marshal.AllocHGlobal(120);
                Win32.SP_DEVICE_INTERFACE_DETAIL_DATA lobjDeviceInterface = new Win32.SP_DEVICE_INTERFACE_DETAIL_DATA();
                // SP_DEVICE_INTERFACE_DETAIL_DATA cbSize must be the header size, not the struct
                // size. That is 8 on 64-bit, and 4 plus one char on 32-bit, i.e. 6 for Unicode.
                lobjDeviceInterface.CbSize = (IntPtr.Size == 8) ? 8 : (4 + Marshal.SystemDefaultCharSize);

                Win32.SetupDiGetDeviceInterfaceDetail(llDevClassHandle, ref llDeviceInterfaceData, ref lobjDeviceInterface, 120, out _, IntPtr.Zero);
                IntPtr hDevice = Win32.CreateFile(lobjDeviceInterface.DevicePath, FileAccess.ReadWrite, FileShare.ReadWrite, IntPtr.Zero, FileMode.Open, Win32.FILE_ATTRIBUTES.Normal, IntPtr.Zero);

                Win32.BATTERY_QUERY_INFORMATION objBatteryQueryInformationTag = new Win32.BATTERY_QUERY_INFORMATION();
                // The first IOCTL fetches the battery tag. The second query must carry that tag,
                // or the driver rejects it.
                Win32.DeviceIoControl(hDevice, 0x294040u, ref bytesReturned, 0, ref objBatteryQueryInformationTag.BatteryTag, (uint)Marshal.SizeOf(objBatteryQueryInformationTag.BatteryTag), out _, IntPtr.Zero);
                Win32.BATTERY_INFORMATION objStatus = new Win32.BATTERY_INFORMATION();
                objBatteryQueryInformationTag.InformationLevel = Win32.BATTERY_QUERY_INFORMATION_LEVEL.BatteryInformation;
                int int_Size_Of_BATTERY_QUERY_INFORMATION = Marshal.SizeOf(objBatteryQueryInformationTag);
                int int_Size_Of_BATTERY_INFORMATION = Marshal.SizeOf(objStatus);

                ptrPowerInfo_Info = Marshal.AllocHGlobal(int_Size_Of_BATTERY_QUERY_INFORMATION);
                Marshal.StructureToPtr(objBatteryQueryInformationTag, ptrPowerInfo_Info, false);
                ptrPowerInfo_Buffer = Marshal.AllocHGlobal(int_Size_Of_BATTERY_INFORMATION);
                Marshal.StructureToPtr(objStatus, ptrPowerInfo_Buffer, false);

                Win32.DeviceIoControl(hDevice, 0x294044u, ptrPowerInfo_Info, (uint)int_Size_Of_BATTERY_QUERY_INFORMATION, ptrPowerInfo_Buffer, (uint)int_Size_Of_BATTERY_INFORMATION, out _, IntPtr.Zero);
                var batteryInfo = (Win32.BATTERY_INFORMATION)Marshal.PtrToStructure(ptrPowerInfo_Buffer, typeof(Win32.BATTERY_INFORMATION));

                // Chemistry is a fixed byte array, so the result can contain trailing NULs.
                batteryChemistry = Encoding.UTF8.GetString(batteryInfo.Chemistry, 0, batteryInfo.Chemistry.Length);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                // Every pointer starts as IntPtr.Zero, and FreeHGlobal ignores zero, so this is
                // fine after an early exception.
                Marshal.FreeHGlobal(ptrPowerInfo_QueryInfo);
                Marshal.FreeHGlobal(ptrPowerInfo_Info);
                Marshal.FreeHGlobal(ptrPowerInfo_Buffer);
            }

            return batteryChemistry;
        }

        public static string GetBatteryLevel()
        {
            var batteryLevel = "Unknown";
            try
            {
                // BatteryLifePercent is a 0–1 fraction, so 0.87 becomes "87". With no battery,
                // Windows reports 255%, which becomes "25500".
                batteryLevel = (SystemInformation.PowerStatus.BatteryLifePercent * 100).ToString();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return batteryLevel;
        }

        public static string GetOSPlatform()
        {
            var osPlatform = "UNKNOWN";
            try
            {
                var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
                osPlatform = info.OSFullName.ToString();
            }
            catch (Exception)
            {
            }
            return osPlatform;
        }

        public static Enums.WindowsVersionType GetOSType()
        {
            Enums.WindowsVersionType result = WindowsVersionType.Unknown;
            // Checked newest first, so a Windows 10 machine is never classified by the older
            // checks.
            if (UtilityClass.IsWindows10())
            {
                result = WindowsVersionType.Windows_10;
            }
            else if (UtilityClass.IsWindows8())
            {
                result = WindowsVersionType.Windows_8;
            }
            else if (UtilityClass.IsWindows7())
            {
                result = WindowsVersionType.Windows_7;
            }
            return result;
        }

        /// <summary>
        /// Returns "" for unknown OS types or when the registry key is missing.
        /// </summary>
        public static string GetOSBuildNumber()
        {
            WindowsVersionType osType = GetOSType();
            string result = "";
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                if (key != null)
                {
                    object currentBuildNumber = key.GetValue("CurrentBuildNumber");
                    object currentVersion = key.GetValue("CurrentVersion");
                    switch (osType)
                    {
                        case WindowsVersionType.Windows_10:
                        {
                            object releaseId = key.GetValue("ReleaseId");
                            object ubrVersion = key.GetValue("UBR");
                            // Example: "1909 (OS Build 18363.720)". ReleaseId and UBR print as
                            // empty when they are absent.
                            result = string.Format("{0} (OS Build {1}.{2})", releaseId, currentBuildNumber, ubrVersion);
                            break;
                        }
                        case WindowsVersionType.Windows_8:
                            result = string.Format("{0} (Build {1})", currentVersion, currentBuildNumber);
                            break;
                        case WindowsVersionType.Windows_7:
                            object version = key.GetValue("CSDVersion");
                            result = string.Format("{0} (Build {1}: {2})", currentVersion, currentBuildNumber, version);
                            break;
                        default:
                            break;
                    }
                }
            }
            return result;
        }

        public static string GetModelNumber()
        {
            var modelName = string.Empty;
            try
            {
                var managementClass = new ManagementClass("Win32_ComputerSystem");
                // GetInstances is queried twice. The last instance's Model wins.
                if (managementClass.GetInstances().Count != 0)
                {
                    var managementObjectCollection = managementClass.GetInstances();
                    foreach (var o in managementObjectCollection)
                    {
                        var managementObject = (ManagementObject)o;
                        modelName = managementObject["Model"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            
            return modelName;
        }

        /// <summary>
        /// The serial comes from the first baseboard instance that exposes a SerialNumber property.
        /// Blank or "0" serials are treated as no serial, which leaves an empty string.
        /// </summary>
        public static string GetDeviceSerialNumber()
        {
            var serialNumber = string.Empty;
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection instances = managementClass.GetInstances();
                bool datafound = false;
                foreach (var instance in instances)
                {
                    ManagementObject mo = (ManagementObject)instance;
                    foreach (PropertyData prop in mo.Properties)
                    {
                        if (prop.Name.Equals("SerialNumber"))
                        {
                            // A null property value throws here and is logged, leaving the result
                            // empty.
                            string serial = prop.Value.ToString();
                            serialNumber = (string.IsNullOrWhiteSpace(serial) || serial.Equals("0")) ? serialNumber : serial;
                            datafound = true;
                            break;
                        }
                    }
                    if (datafound)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return serialNumber;
        }

        /// <summary>
        /// Reads the MDM client ID from the MDM WMI namespace. The result is empty when the
        /// namespace or the row is unavailable.
        /// </summary>
        public static string GetEMMUDID()
        {
            var emmUdid = string.Empty;
            try
            {
                var scope = new ManagementScope(@"\\localhost\ROOT\CIMv2\MDM");
                var query = new SelectQuery("SELECT DeviceClientID FROM MDM_Client");
                using (var searcher = new ManagementObjectSearcher(scope, query))
                {
                    foreach (var managementBaseObject in searcher.Get())
                    {
                        emmUdid = managementBaseObject.GetPropertyValue("DeviceClientID").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return emmUdid;
        }

        public static string GetSystemUUID()
        {
            var systemUUID = string.Empty;
            try
            {
                var scope = new ManagementScope(@"\\localhost\ROOT\CIMv2");
                var query = new SelectQuery("SELECT UUID FROM Win32_ComputerSystemProduct");
                using (var searcher = new ManagementObjectSearcher(scope, query))
                {
                    foreach (var managementBaseObject in searcher.Get())
                    {
                        systemUUID = managementBaseObject.GetPropertyValue("UUID").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return systemUUID;
        }

        public static List<MacDetailsModel> GetMacAddresses()
        {
            var output = new List<MacDetailsModel>();
            // Turns the 12-hex-digit PhysicalAddress text into colon form: "001A2B3C4D5E" becomes
            // "00:1A:2B:3C:4D:5E". Strings of any other length pass through unchanged.
            var regex = "^(.{2})(.{2})(.{2})(.{2})(.{2})(.{2})$";
            var replace = "$1:$2:$3:$4:$5:$6";

            try
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                        && adapter.NetworkInterfaceType != NetworkInterfaceType.Unknown)
                    {
                        var macAddress = adapter.GetPhysicalAddress().ToString();
                        var name = adapter.Name;

                        var adapterType = GetAdapterType(adapter.NetworkInterfaceType);
                        if (!string.IsNullOrWhiteSpace(macAddress))
                        {
                            MacDetailsModel macDetailsModel = new MacDetailsModel(Regex.Replace(macAddress, regex, replace), name, adapterType);
                            output.Add(macDetailsModel);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return output;
        }

        public static string GetProcessorUsage()
        {
            var usage = string.Empty;
            try
            {
                var managementObject = new ManagementObject("Win32_PerfFormattedData_PerfOS_Processor.Name='_Total'");
                managementObject.Get();
                usage = managementObject.Properties["PercentProcessorTime"].Value.ToString();
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }

            return usage;
        }

        /// <summary>
        /// Returns the first IPv4 address of the first non-loopback interface that is up. The loop
        /// stops at that interface even when it has no IPv4 address, in which case the result is
        /// null.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            string ipAddress = null;
            try
            {
                var ifaces = NetworkInterface.GetAllNetworkInterfaces();
                for (int i = 0; i < ifaces.Count(); i++)
                {
                    NetworkInterface ni = ifaces[i];
                    if (ni.OperationalStatus == OperationalStatus.Up 
                        && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                        && ni.NetworkInterfaceType != NetworkInterfaceType.Unknown)
                    {
                        var address = ni.GetIPProperties().UnicastAddresses
                        .Where(x => x.Address.AddressFamily == AddressFamily.InterNetwork)
                        .FirstOrDefault();
                        ipAddress = (address != null && address.Address != null) ? address.Address.ToString() : null;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            return ipAddress;
        }

        /// <summary>
        /// Only Ethernet and Wi-Fi get their own type. Everything else is Unknown.
        /// </summary>
        private static InterfaceType GetAdapterType(NetworkInterfaceType type)
        {
            InterfaceType result = InterfaceType.Unknown;
            switch (type)
            {
                case NetworkInterfaceType.Ethernet:
                    result = InterfaceType.Ethernet;
                    break;
                case NetworkInterfaceType.Wireless80211:
                    result = InterfaceType.Wireless;
                    break;
                default:
                    break;
            }
            return result;
        }
    }
}
