namespace Utility.Enums
{
    using System;

    /// <summary>
    /// Flags enum on uint so values can be combined and passed to the native WLAN call.
    /// </summary>
    [Flags]
    public enum SetEapUserDataMode : uint
    {
        None = 0,
        WlanSetEaphostDataAllUsers = 0x00000001
    }
}
