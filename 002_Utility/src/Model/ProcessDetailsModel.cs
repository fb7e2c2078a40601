using System;
using System.Reflection;


namespace Utility.Model
{
    /// <summary>
    /// Contains Process details
    /// </summary>
    [Serializable, Obfuscation(Exclude = true)]
    public class ProcessDetailsModel
    {
        /// <summary>
        ///  Process ID
        /// </summary>
        public int pid { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// Name of Process
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Package name of Process
        /// </summary>
        public string packageName { get; set; }

        /// <summary>
        /// Type of Process
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// The parameter order differs from the property order; the pid comes fourth.
        /// </summary>
        public ProcessDetailsModel(string _name, string _packageName, string _type, int _pid, string _uid)
        {
            pid = _pid;
            uid = _uid;
            name = _name;
            packageName = _packageName;
            type = _type;
        }
    }
}
