// The ids that LoggerdotNET passes here point into a string table that this source does not hold.
// No table and no decoder are given: Lookup answers null for every id, so the log file is the one
// that Logger.SetFileStoreLogPath names.
namespace LoggerdotNET
{
    internal static class StringResolver
    {
        internal static string Lookup(int id)
        {
            return null;
        }
    }
}
