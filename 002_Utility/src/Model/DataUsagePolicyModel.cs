/*
 * XmlSerializer maps this class to a DataUsagePolicy element. A new instance starts flagged as
 * default, with an empty mobile policy already created.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Utility.Model
{
    [Serializable, XmlRoot("DataUsagePolicy"), Obfuscation(Exclude = true)]
    public class DataUsagePolicyModel
    {
        public bool IsDefault { get; set; }

        public MobilePolicyModel MobilePolicy { get; set; }

        public DataUsagePolicyModel()
        {
            IsDefault = true;
            MobilePolicy = new MobilePolicyModel();
        }
    }
}
