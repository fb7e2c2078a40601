using System;
using System.IO;

namespace Utility
{
    /// <summary>
    /// Paths and names shared by the agent's programs. The paths are plain static fields, so they
    /// can be pointed elsewhere before first use.
    /// </summary>
    public class ApplicationConstants
    {
        /// <summary>
        /// The agent's folder under the machine-wide application data folder; the database lives
        /// here.
        /// </summary>
        public static string BASE_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "selriRen");

        public static string Settings_FilePath = Path.Combine(BASE_PATH, "WelrevanSettings.xml");

        public static string WelrevanHelperFilePath = Path.Combine(BASE_PATH, "WelrevanHelper.exe");

        /// <summary>
        /// Package family names of Windows' own inbox apps; GetUWPApps reports these as system
        /// apps.
        /// </summary>
        public static readonly string[] SystemApps =
        {
            "Microsoft.WindowsStore_8wekyb3d8bbwe",
            "Microsoft.WindowsCalculator_8wekyb3d8bbwe",
            "Microsoft.WindowsCamera_8wekyb3d8bbwe",
            "Microsoft.WindowsAlarms_8wekyb3d8bbwe",
            "Microsoft.Windows.Photos_8wekyb3d8bbwe",
            "Microsoft.MicrosoftEdge_8wekyb3d8bbwe",
            "Microsoft.Windows.Cortana_cw5n1h2txyewy",
            "Microsoft.Windows.ShellExperienceHost_cw5n1h2txyewy",
            "windows.immersivecontrolpanel_cw5n1h2txyewy"
        };
    }
}
