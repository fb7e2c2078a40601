using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LoggerdotNET;
using SQLiteUtility;
using Utility;
using Utility.Payload;
using Utility.Settings;

namespace Example
{
    /// <summary>
    /// Example: Example.exe SETTINGS_FILE SUBJECT BODY. Prints the message payload that the agent
    /// would send for that device, logs one line beside the settings file and creates the
    /// agent's database in the settings file's folder.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Example.exe SETTINGS_FILE SUBJECT BODY");
                return 1;
            }

            string settingsPath = Path.GetFullPath(args[0]);
            string folder = Path.GetDirectoryName(settingsPath);
            WelrevanSettings settings = SettingsHelper.Load(settingsPath);
            if (settings == null)
            {
                Console.Error.WriteLine("The settings file could not be read.");
                return 1;
            }

            Console.WriteLine("Device: {0} ({1})", settings.DeviceName, settings.NameType);
            Console.WriteLine(PayloadHelper.GetSendMessageXml(args[2], args[1], settings.DeviceID, settings.DeviceName));

            string logPath = Path.Combine(folder, "example.log");
            Logger.SetFileStoreLogPath(logPath);
            Logger.LogMessage("Message payload built for " + settings.DeviceName);

            ApplicationConstants.BASE_PATH = folder;
            DBUtility.CreateDB();
            var tables = (List<string>)DBUtility.ExecuteQuery("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name", null, null, reader =>
            {
                var names = new List<string>();
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
                reader.Close();
                return names;
            });
            Console.WriteLine("Tables: {0}", tables == null ? "none" : string.Join(", ", tables));

            // The logger writes on a background thread; give it a moment before the process ends.
            for (int i = 0; i < 40 && !(File.Exists(logPath) && File.ReadAllText(logPath).Contains(settings.DeviceName)); i++)
            {
                Thread.Sleep(50);
            }
            Console.WriteLine("Log: {0}", logPath);
            return 0;
        }
    }
}
