/*
 * Declares FileUpdateType, whose only value is DOWNLOADSTATUS.
 */
namespace FileStore.Enum
{
    public enum FileUpdateType
    {
        DOWNLOADSTATUS
    }
}
