using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LoggerdotNET;
using Utility.Enums;
using Utility.Serializer;

namespace Utility.Settings
{
    public class SettingsHelper
    {
        /// <summary>
        /// Save the specified settings to the default settings file path
        /// Exports the contents of this settings manager to the specified file path.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="exportPath">The file where the export will occur.</param>
        public static void Save(WelrevanSettings settings, string exportPath = null)
        {
            try
            {
                if (settings != null)
                {
                    if (exportPath == null)
                        ObjectXMLSerializer<WelrevanSettings>.Save(settings, ApplicationConstants.Settings_FilePath);
                    else
                        ObjectXMLSerializer<WelrevanSettings>.Save(settings, exportPath);
                }
            }
            catch (Exception ex) { LoggerdotNET.Logger.LogException(ex); }
        }

        /// <summary>
        /// Load settings from the default settings file path
        /// If the file doesn't exist then returns a new settings object
        /// Sucessful loads or updates should run checkSettings() to ensure correct file contexts(historical loads)
        /// </summary>
        /// <param name="filePath">The file path to load the settings from - if null use the
        /// default settings file path</param>
        /// <returns>Deserialized settings</returns>
        public static WelrevanSettings Load(string filePath = null)
        {
            // Starts from defaults, so a missing file gives a default object rather than null.
            WelrevanSettings settings = new WelrevanSettings();
            try
            {
                //if no path is specified try to load settings from the default settings path
                if (string.IsNullOrWhiteSpace(filePath) && File.Exists(ApplicationConstants.Settings_FilePath))
                    settings = ObjectXMLSerializer<WelrevanSettings>.Load(ApplicationConstants.Settings_FilePath, true);
                //if a path is specified try to load settings from that file path
                else if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                    settings = ObjectXMLSerializer<WelrevanSettings>.Load(filePath, true);
            }
            catch (Exception ex)
            {
                // Only a failed load from an explicit path returns null. A failed default load
                // still returns the defaults, because the assignment never happened.
                LoggerdotNET.Logger.LogException(ex);
                //on a failed load from a specified path return no settings
                if (!string.IsNullOrWhiteSpace(filePath))
                    settings = null;
            }
            finally 
            { 
                //always check to update the settings
                if (settings != null)
                    settings.CheckSettings(); 
            }
            //return settings
            return settings;
        }
    }
}
