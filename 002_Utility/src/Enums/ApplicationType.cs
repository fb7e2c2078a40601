namespace Utility.Enums
{
    /// <summary>
    /// The application that IJob.SignalApplication signals; no member is named by its callers yet.
    /// </summary>
    public enum ApplicationType
    {
    }
}
