using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace Utility.Model
{
    /// <summary>
    /// Serialized as RecoveryKey, holding every protector for one drive.
    /// </summary>
    [Serializable, Obfuscation(Exclude = true), XmlType("RecoveryKey")]
    public class RecoveryKeyModel
    {
        /// <summary>
        /// Drive Letter.
        /// </summary>
        public string DriveLetter
        {
            get;
            set;
        }

        /// <summary>
        /// Volume Key Protector list for the drive.
        /// </summary>
        public List<VolumeKeyProtectorModel> VolumeKeyProtectors
        {
            get;
            set;
        }
    }
}
