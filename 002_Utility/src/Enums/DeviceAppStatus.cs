namespace Utility.Enums
{
    /// <summary>
    /// Values are fixed explicitly, so stored or sent numbers stay stable.
    /// </summary>
    public enum DeviceAppStatus
    {
        LOCKED = 0,
        UNLOCKED = 1
    }
}
