/*
 * One key protector of a drive, identified by ID and carrying its numerical recovery password. It
 * is serialized as a VolumeKeyProtector element and listed under
 * RecoveryKeyModel.VolumeKeyProtectors.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Utility.Model
{
    [Serializable, XmlType("VolumeKeyProtector"), Obfuscation(Exclude = true)]
    public class VolumeKeyProtectorModel
    {
        /// <summary>
        /// Key Protector ID.
        /// </summary>
        public string ProtectorID
        {
            get;
            set;
        }

        /// <summary>
        /// Numerical Recovery Password.
        /// </summary>
        public string NumericalPassword
        {
            get;
            set;
        }
    }
}
