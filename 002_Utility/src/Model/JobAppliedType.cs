namespace Utility.Model
{
    /// <summary>
    /// None is 0, the default when no fence event applied.
    /// </summary>
    public enum JobAppliedType
    {
        None,
        FenceEntered,
        FenceExited
    }
}
