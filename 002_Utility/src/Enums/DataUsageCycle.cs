namespace Utility.Enums
{
    /// <summary>
    /// Carried as its number in MobilePolicyModel.DataUsageCycle.
    /// </summary>
    public enum DataUsageCycle
    {
        CurrentMonth,
        NextMonth,
        Custom
    }
}
