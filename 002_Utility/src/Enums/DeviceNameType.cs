namespace Utility.Enums
{
    /// <summary>
    /// Members use implicit numbering; inserting one renumbers those after it.
    /// </summary>
    public enum DeviceNameType
    {
        MachineName,
        MacAddress,
        Manual
    }
}
