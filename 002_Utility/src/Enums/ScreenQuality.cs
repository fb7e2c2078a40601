namespace Utility.Enums
{
    /// <summary>
    /// Passed with pointer input as well as capture, so both sides must use the same quality for
    /// coordinates to line up.
    /// </summary>
    public enum ScreenQuality
    {
        LOW,
        MEDIUM,
        HIGH
    }
}
