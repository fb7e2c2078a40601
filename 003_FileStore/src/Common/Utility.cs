using System;

namespace FileStore.Common
{
    public class Utility
    {
        public static void LogException(Exception ex)
        {
            LoggerdotNET.Logger.LogException(ex);
        }
    }
}
