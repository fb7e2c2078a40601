namespace Utility.Enums
{
    /// <summary>
    /// Implicit numbering; keep the order if values cross process boundaries.
    /// </summary>
    public enum JobType
    {
        Normal,
        SELFJOB,
    }
}
