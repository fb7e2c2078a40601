namespace Utility.Enums
{
    public enum WindowsVersionType
    {
        /// <summary>
        /// Unknown is 0, the default when detection gives no match.
        /// </summary>
        Unknown,
        Windows_10,
        Windows_8,
        Windows_7
    }
}
