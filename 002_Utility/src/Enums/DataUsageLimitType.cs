namespace Utility.Enums
{
    /// <summary>
    /// Carried as its number in MobilePolicyModel's limit types.
    /// </summary>
    public enum DataUsageLimitType
    {
        MB,
        GB
    }
}
