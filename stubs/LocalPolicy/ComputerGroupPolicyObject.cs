// Stand-in for the LocalPolicy library over the Windows Group Policy API: the local policy object
// writes each section straight into the hive where Windows and applications read policy, the
// machine section under HKEY_LOCAL_MACHINE and the user section under HKEY_CURRENT_USER.
using Microsoft.Win32;

namespace LocalPolicy
{
    public enum GroupPolicySection
    {
        User,
        Machine
    }

    public class ComputerGroupPolicyObject
    {
        /// <summary>
        /// The stand-in takes no options.
        /// </summary>
        public ComputerGroupPolicyObject(object options)
        {
        }

        /// <summary>
        /// A writable root key of the section's hive: HKEY_LOCAL_MACHINE for Machine,
        /// HKEY_CURRENT_USER for User. The caller may dispose it; the hive stays open.
        /// </summary>
        public RegistryKey GetRootRegistryKey(GroupPolicySection section)
        {
            return RegistryKey.OpenBaseKey(section == GroupPolicySection.Machine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Default);
        }

        /// <summary>
        /// The stand-in writes straight into the hives, so there is nothing left to save.
        /// </summary>
        public void Save()
        {
        }
    }
}
