using System;
using System.Diagnostics;
using System.Management;
using System.Security;
using LoggerdotNET;
using Utility.Common;
using Utility.Enums;

namespace Utility.Job
{
    public class JobProcessor
    {
        public static void RebootDevice()
        {
            // "-r -t 0" restarts immediately with no grace period, so unsaved work in other
            // sessions is lost.
            Process.Start("shutdown", "-r -t 0");
        }

        public static bool LockDevice()
        {
            return Win32.LockWorkStation();
        }

        /// <summary>
        /// Returns true only when a Process object came back. Exceptions are logged, not rethrown.
        /// With useStartInfo the process runs without a shell and without a window. Otherwise it
        /// goes through the default Process.Start, which can open documents and URLs.
        /// </summary>
        public static bool LaunchProcess(string filePath, string args = null, bool useStartInfo = false)
        {
            Process proc = null;
            try
            {
                if (useStartInfo)
                {
                    var startInfo = new ProcessStartInfo()
                    {
                        Arguments = args,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        FileName = filePath,
                        UseShellExecute = false
                    };
                    proc = Process.Start(startInfo);
                }
                else
                {
                    proc = Process.Start(filePath, args);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            // Process.Start can return null even without throwing, for example when an existing
            // process is reused, so this also reports false in that case.
            return proc != null;
        }
    }
}
