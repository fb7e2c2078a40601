/*
 * Pairs a MAC address and an adapter name with the interface type. The only constructor sets all
 * three, and the properties stay writable afterward.
 */
using Utility.Enums;

namespace Utility.Model
{
    /// <summary>
    /// Mac details of attached interfaces
    /// </summary>
    public class MacDetailsModel
    {
        public string MacAddress { get; set; }

        public string AdapterName { get; set; }

        public InterfaceType InterfaceType { get; set; }

        public MacDetailsModel(string _macAddress, string _adapterName, InterfaceType _interfaceType)
        {
            MacAddress = _macAddress;
            AdapterName = _adapterName;
            InterfaceType = _interfaceType;
        }
    }
}
