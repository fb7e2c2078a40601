namespace Utility.Enums
{
    /// <summary>
    /// Same values as WinForms PowerLineStatus, which AssetTrackingInfo casts to this enum.
    /// </summary>
    public enum ACLineStatus
    {
        Offline = 0,
        Online = 1,
        Unknown = 255
    }
}
