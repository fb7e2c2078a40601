namespace Utility.Enums
{
    /// <summary>
    /// Explicit values; a job moves from SCHEDULED to DISPATCHED to INPROGRESS.
    /// </summary>
    public enum JobStatus
    {
        SCHEDULED = 0,
        DISPATCHED = 1,
        INPROGRESS = 2
    }
}
