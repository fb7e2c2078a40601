// Stand-in for the LocalPolicy library over the Windows Group Policy API: the local policy object
// keeps each section under a registry key of its own instead of in the machine's policy files.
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
        private const string RootPath = @"Software\Welrevan\LocalPolicyStandIn\";

        /// <summary>
        /// The stand-in takes no options.
        /// </summary>
        public ComputerGroupPolicyObject(object options)
        {
        }

        /// <summary>
        /// A writable root key for the section; the caller disposes it.
        /// </summary>
        public RegistryKey GetRootRegistryKey(GroupPolicySection section)
        {
            return Registry.CurrentUser.CreateSubKey(RootPath + section);
        }

        /// <summary>
        /// The stand-in writes through its registry keys, so there is nothing left to save.
        /// </summary>
        public void Save()
        {
        }
    }
}
