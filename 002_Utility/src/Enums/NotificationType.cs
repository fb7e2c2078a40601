namespace Utility.Enums
{
    /// <summary>
    /// Serialized through service contracts, so reordering changes meaning for peers.
    /// </summary>
    public enum NotificationType
    {
        MESSAGE_RECEIVED,
        MESSAGE_SENT,
        SHOW_TOAST
    }
}
