namespace Utility.Enums
{
    /// <summary>
    /// NONE is 0, which is the default value of an unset field.
    /// </summary>
    public enum IDType
    {
        NONE,
        IMEI,
        UUID,
        SYSTEMID,
    }
}
