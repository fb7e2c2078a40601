/*
 * Runs as a command-line helper with no window: Main picks a handler from the first argument and
 * passes the remaining arguments to it. The UWP handlers query or remove Appx packages through an
 * in-process PowerShell pipeline, for all users or only the current user, and report the outcome
 * through Pipe. The policy handler writes or deletes one registry value inside the machine or user
 * section of the local group policy object and then saves it. The proxy handler only tells WinINet
 * to reload its settings, and it reports nothing back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using System.Windows;
using LocalPolicy;
using Microsoft.Win32;
using Utility;
using Utility.Common;
using Utility.IPC;
using Utility.Model;

namespace LordaRa
{
    public partial class App : Application
    {
        /// <summary>
        /// WinINet option codes passed to InternetSetOption by HandleProxyCommand.
        /// </summary>
        private const int INTERNET_OPTION_SETTINGS_CHANGED = 39;
        private const int INTERNET_OPTION_REFRESH = 37;

        [STAThread]
        private static void Main(string[] args)
        {
            // With no arguments the process exits at once, and a command it doesn't recognise also
            // falls through and exits doing nothing.
            if (args == null || args.Length == 0)
            {
                return;
            }

            // ToLower makes the command word case-insensitive, so "GetUWPApps" and "getuwpapps"
            // both match.
            switch (args[0].ToLower())
            {
                case "setproxy":
                    HandleProxyCommand();
                    break;
                // The plain commands pass true and so work on all users' packages, while the "cu"
                // commands pass false and act only on the current user.
                case "getuwpapps":
                    HandleGetUWPApps(true);
                    break;
                case "removeuwpapps":
                    HandleRemoveUWPApps(args, true);
                    break;
                case "getuwpappscu":
                    HandleGetUWPApps(false);
                    break;
                case "removeuwpappscu":
                    HandleRemoveUWPApps(args, false);
                    break;
                case "policy":
                    HandleGroupPolicy(args);
                    break;
            }
        }

        /// <summary>
        /// Expects args[1] to hold package family names separated by commas, such as "A,B", and
        /// removes each one that has exactly one match.
        /// </summary>
        private static void HandleRemoveUWPApps(string[] args, bool isAdmin)
        {
            bool removed = false;
            try
            {
                if (args != null && args.Length == 2)
                {
                    foreach (string packageName in args[1].Split(new char[] { ',' }))
                    {
                        List<ApplicationInfoModel> apps = GetUWPApps(isAdmin, packageName);
                        // A name with no match is skipped without error, and removed still becomes
                        // true once the loop ends.
                        if (apps != null && apps.Count == 1)
                        {
                            ApplicationInfoModel app = apps.First();
                            using (PowerShell powerShell = PowerShell.Create())
                            {
                                powerShell.AddCommand("Remove-AppxPackage").AddParameter("Package", app.packageFullName);
                                if (isAdmin)
                                {
                                    // All users are included only when isAdmin is true.
                                    powerShell.AddParameter("AllUsers");
                                }
                                powerShell.Invoke();
                            }
                        }
                    }
                    removed = true;
                }
            }
            catch (Exception)
            {
                // Any exception reports failure for the whole batch, even when some packages were
                // already removed.
                removed = false;
            }
            finally
            {
                // The result is reported in every case, including a wrong argument count, where
                // removed stays false.
                Pipe.RemoveUWPApps(removed);
            }
        }

        private static void HandleGetUWPApps(bool isAdmin)
        {
            try
            {
                // If GetUWPApps fails partway, it returns whatever it had collected, so the list
                // sent may be partial.
                Pipe.SendUWPApps(GetUWPApps(isAdmin, null));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With no packageName it returns every package; otherwise it stops at the first package
        /// whose family name equals packageName exactly, so it returns at most one element.
        /// </summary>
        private static List<ApplicationInfoModel> GetUWPApps(bool isAdmin, string packageName = null)
        {
            List<ApplicationInfoModel> apps = new List<ApplicationInfoModel>();
            try
            {
                using (PowerShell powerShell = PowerShell.Create())
                {
                    powerShell.AddScript(isAdmin ? "Get-AppxPackage -AllUsers" : "Get-AppxPackage");
                    bool isFramework = false;
                    foreach (PSObject package in powerShell.Invoke())
                    {
                        string name = package.Members["Name"].Value.ToString();
                        string version = package.Members["Version"].Value.ToString();
                        string packageFamilyName = package.Members["PackageFamilyName"].Value.ToString();
                        string packageFullName = package.Members["PackageFullName"].Value.ToString();
                        string isFrameworkText = package.Members["IsFramework"].Value.ToString();
                        string signatureKind = package.Members["SignatureKind"].Value.ToString();
                        // TryParse sets isFramework to false when the text isn't a boolean, so no
                        // value carries over from the previous package.
                        bool.TryParse(isFrameworkText, out isFramework);

                        bool isSystemApp = ApplicationConstants.SystemApps.Any(x => x.Equals(packageFamilyName));
                        // Type 1 marks a package listed in ApplicationConstants.SystemApps, a
                        // framework or a System-signed package; every other package gets type 2.
                        int appType = (isSystemApp | isFramework) || signatureKind == "System" ? 1 : 2;

                        ApplicationInfoModel app = new ApplicationInfoModel(name, version, packageFamilyName, packageFullName, appType);
                        if (string.IsNullOrWhiteSpace(packageName))
                        {
                            apps.Add(app);
                        }
                        else if (packageName.Equals(packageFamilyName))
                        {
                            apps.Add(app);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // An exception anywhere, such as a missing member, ends the loop and returns the items
            // added so far.
            return apps;
        }

        private static void HandleGroupPolicy(string[] args)
        {
            try
            {
                // Expects exactly: command, key path, value name, value, type name; any other
                // count is ignored without a report.
                if (args.Length == 5)
                {
                    ComputerGroupPolicyObject policyObject = new ComputerGroupPolicyObject(null);
                    string keyPath = args[1];
                    string valueName = args[2];
                    string value = args[3];
                    RegistryValueKind valueKind = GetRegistryValueType(args[4]);
                    GroupPolicySection section = GroupPolicySection.Machine;

                    string hive = keyPath.Split(new char[] { '\\' }).FirstOrDefault();
                    // An "HKCU\" key path targets the user section of the policy, with the hive
                    // prefix removed; any other path is used unchanged under the machine section.
                    if (!string.IsNullOrWhiteSpace(hive) && hive.Equals("HKCU", StringComparison.InvariantCultureIgnoreCase))
                    {
                        section = GroupPolicySection.User;
                        keyPath = Regex.Replace(keyPath, "HKCU\\\\", string.Empty, RegexOptions.IgnoreCase);
                    }

                    using (RegistryKey rootKey = policyObject.GetRootRegistryKey(section))
                    {
                        using (RegistryKey subKey = rootKey.CreateSubKey(keyPath))
                        {
                            // The value "-1" means delete; passing false keeps DeleteValue from
                            // throwing when the value is absent.
                            if (value == "-1")
                            {
                                subKey.DeleteValue(valueName, false);
                            }
                            else
                            {
                                // The value comes as text, in the form reg.exe takes: a multi-string
                                // separates its strings with \0 and binary data is hex digits. Other
                                // kinds are converted from the text by the registry API.
                                object data = value;
                                // For example "a\0b" as REG_MULTI_SZ becomes the two strings "a"
                                // and "b", and "0A1B" as REG_BINARY becomes the bytes 0x0A and
                                // 0x1B.
                                if (valueKind == RegistryValueKind.MultiString)
                                    data = value.Split(new string[] { "\\0" }, StringSplitOptions.None);
                                else if (valueKind == RegistryValueKind.Binary)
                                    data = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(value).Value;
                                subKey.SetValue(valueName, data, valueKind);
                            }
                        }
                    }
                    // Save runs only after both keys are disposed, and it is skipped if any
                    // earlier step throws.
                    policyObject.Save();
                }
            }
            catch (Exception)
            {
            }
        }

        private static RegistryValueKind GetRegistryValueType(string valueType)
        {
            // Null, blank or unknown type names fall back to DWord; ToUpper makes the match
            // case-insensitive, so "reg_sz" maps to String.
            RegistryValueKind valueKind = RegistryValueKind.DWord;
            if (!string.IsNullOrWhiteSpace(valueType))
            {
                switch (valueType.ToUpper())
                {
                    case "REG_DWORD":
                        valueKind = RegistryValueKind.DWord;
                        break;
                    case "REG_SZ":
                        valueKind = RegistryValueKind.String;
                        break;
                    case "REG_EXPAND_SZ":
                        valueKind = RegistryValueKind.ExpandString;
                        break;
                    case "REG_MULTI_SZ":
                        valueKind = RegistryValueKind.MultiString;
                        break;
                    case "REG_QWORD":
                        valueKind = RegistryValueKind.QWord;
                        break;
                    case "REG_BINARY":
                        valueKind = RegistryValueKind.Binary;
                        break;
                    case "REG_NONE":
                        valueKind = RegistryValueKind.None;
                        break;
                }
            }
            return valueKind;
        }

        /// <summary>
        /// Does not change a proxy setting itself: it signals that the settings changed, then asks
        /// for them to be refreshed, in that order, with no handle so the change applies globally.
        /// </summary>
        private static void HandleProxyCommand()
        {
            Win32.InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SETTINGS_CHANGED, IntPtr.Zero, 0);
            Win32.InternetSetOption(IntPtr.Zero, INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);
        }
    }
}
