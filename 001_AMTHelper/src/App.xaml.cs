/*
 * Runs one command against the local Intel AMT controller, taken from the command line, and then
 * exits. Main passes the arguments to HandleCmdLineArgs, which fills the shared static settings
 * first from the arguments and then from a one-time JSON config file. It then opens a
 * digest-authenticated connection to localhost and dispatches "getuuid" or "setmps". Results go
 * back through Pipe: a platform UUID for getuuid, and a job acknowledgement for setmps, including
 * when setmps throws.
 */
using Intel.Manageability;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Utility;
using Utility.Enums;
using Utility.IPC;
using Utility.Model;
using Utility.Payload;

namespace AMTHelper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Shared static state for the single run. ParseCmdLineArgs sets it first and
        /// ParseConfigFile second. TrustedRootCA, JobID, JobQueueID and DeviceID come only from the
        /// config file.
        /// </summary>
        private static string DeviceID { get; set; }
        private static string JobID { get; set; }
        private static string JobQueueID { get; set; }
        private static string Command { get; set; }
        private static string AMTUsername { get; set; }
        private static string AMTPassword { get; set; }
        private static string Username { get; set; }
        private static string Password { get; set; }
        private static string MPSServer { get; set; }
        private static string CommonName { get; set; }
        private static string TrustedRootCA { get; set; }
        private static int Port { get; set; }

        [STAThreadAttribute]
        static void Main(string[] args)
        {
            HandleCmdLineArgs(args);
        }

        private static void HandleCmdLineArgs(string[] args)
        {
            // With no arguments nothing runs, and the config file is neither read nor deleted.
            if (args.Length != 0)
            {
                ParseCmdLineArgs(args);
                // Runs after argument parsing, so every key read from the file replaces the value
                // given on the command line.
                ParseConfigFile();
                ExecuteCommand();
            }
        }

        private static void ParseConfigFile()
        {
            var configFile = Path.Combine(UtilityClass.GetProgramDataFolder(), "AmtConfig.txt");
            if (File.Exists(configFile))
            {
                dynamic json = JsonConvert.DeserializeObject(File.ReadAllText(configFile));
                AMTUsername = json.AMTUsername;
                AMTPassword = json.AMTPassword;
                Username = json.Username;
                Password = json.Password;
                MPSServer = json.MPSServer;
                CommonName = json.CommonName;
                Port = json.Port;
                TrustedRootCA = json.TrustedRootCA;
                JobID = json.JobID;
                JobQueueID = json.JobQueueID;
                DeviceID = json.DeviceID;
                // The file is deleted after a successful read, so its contents are used for one
                // run only.
                File.Delete(configFile);
            }
        }

        private static void ParseCmdLineArgs(string[] args)
        {
            try
            {
                // The first argument is always the command; the rest are read as flag and value
                // pairs.
                Command = args[0];
                args = args.Skip(1).ToArray();
                for (int i = 0; i < args.Length; i += 2)
                {
                    var argument = args[i];
                    // If a flag is left without a value, this index throws. The catch below ends
                    // parsing, and values already assigned are kept.
                    var value = args[i + 1];
                    // Unknown flags are skipped together with their value.
                    switch (argument)
                    {
                        case "-amtusername":
                            AMTUsername = value;
                            break;

                        case "-amtpassword":
                            AMTPassword = value;
                            break;

                        case "-username":
                            Username = value;
                            break;

                        case "-password":
                            Password = value;
                            break;

                        case "-mpsserver":
                            MPSServer = value;
                            break;

                        case "-cn":
                            CommonName = value;
                            break;

                        case "-port":
                            int port = 4433;
                            int.TryParse(value, out port);
                            Port = port;
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        private static void ExecuteCommand()
        {
            // All three must be non-blank, otherwise no connection is made and no acknowledgement
            // is sent.
            if (!string.IsNullOrWhiteSpace(AMTUsername)
                    && !string.IsNullOrWhiteSpace(AMTPassword) && !string.IsNullOrWhiteSpace(Command))
            {
                try
                {
                    var connectionInfo = new Intel.Manageability.ConnectionInfoEX("localhost", AMTUsername, AMTPassword, false, string.Empty, ConnectionInfoEX.AuthMethod.Digest, null, null, null);
                    // The instance is disposed when the command returns or throws.
                    using (var amtInstance = AMTInstanceFactory.CreateEX(connectionInfo))
                    {
                        // Any other command string does nothing.
                        switch (Command)
                        {
                            case "getuuid": HandleUUIDCommand(amtInstance); break;
                            case "setmps": HandleMPSCommand(amtInstance); break;
                        }
                    }
                }
                catch (Exception exp) { HandleCommandException(exp); }
            }
        }

        private static void HandleCommandException(Exception exp)
        {
            Log(exp);
            // Only setmps reports a failure back; a failed getuuid is only written to the console.
            if (!string.IsNullOrWhiteSpace(Command) && Command.Equals("setmps"))
            {
                AcknowledgeCommand(false);
            }
        }

        private static void Log(Exception exp)
        {
            Console.WriteLine(exp.Message);
            Console.WriteLine(exp.StackTrace);
        }

        private static void AcknowledgeCommand(bool success, string message = null)
        {
            // The acknowledgement identifies the job by the IDs read from the config file.
            var jobXml = PayloadHelper.GetAckXML(JobID, JobQueueID, DeviceID, success, message);
            Pipe.AddJob(new JobInfo { jobXml = jobXml, jobStatus = JobStatus.SCHEDULED, jobType = JobType.SELFJOB, jobName = JobName.AMTHELPER });
        }

        private static void HandleMPSCommand(IAMTInstance amtInstance)
        {
            // The MPS result and the certificate steps run independently; a failure here does not
            // stop the certificate update.
            bool isMPSConfigured = AMTUtility.SetMPSServer(amtInstance, AMTUsername, AMTPassword, MPSServer, Port, CommonName, Username, Password);
            // A given root certificate replaces the others even when the server setup failed;
            // without one, the controller keeps its certificates.
            if (!string.IsNullOrWhiteSpace(TrustedRootCA))
                AMTUtility.RemoveTrustedRootCA(amtInstance);
            // Returns false when TrustedRootCA is blank, which is why the success rule below can
            // ignore it.
            bool isRCAConfigured = AMTUtility.SetTrustedRootCA(amtInstance, TrustedRootCA);
            // If CommonName or TrustedRootCA is blank, only the MPS result counts. For example,
            // CommonName set but TrustedRootCA blank gives isMPSConfigured. With both set, a
            // certificate that fails to load makes the result false even if the MPS setup
            // succeeded.
            var isSuccess = string.IsNullOrWhiteSpace(CommonName) || string.IsNullOrWhiteSpace(TrustedRootCA) ? isMPSConfigured : (isMPSConfigured && isRCAConfigured);
            AcknowledgeCommand(isSuccess);
        }

        private static void HandleUUIDCommand(IAMTInstance amtInstance)
        {
            // A missing hardware chain produces no reply at all.
            if (amtInstance != null && amtInstance.HardwareAsset != null && amtInstance.HardwareAsset.ComputerSystem != null)
            {
                Pipe.GetPlatformGUID(amtInstance.HardwareAsset.ComputerSystem.UUID.ToString());
            }
        }
    }
}
