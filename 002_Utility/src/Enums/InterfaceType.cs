namespace Utility.Enums
{
    /// <summary>
    /// Unknown is 0, the default when no type has been set.
    /// </summary>
    public enum InterfaceType
    {
        Unknown, Ethernet, Wireless
    }
}
