/*
 * Configures remote access on the local AMT controller. SetMPSServer clears the existing triggers,
 * creates a periodic trigger bound to the given MPS server, and closes any open remote-access
 * connection. Only if that succeeds does it write the environment-detection strings over WS-Man.
 * The certificate helpers either remove all stored certificates or add one root certificate
 * decoded from base64. Most steps catch their own exceptions and turn them into a false result or
 * a console message.
 */
using Intel.Manageability;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using Newtonsoft.Json;
using Utility.IPC;
using Utility.Model;
using Utility.Payload;
using Utility.Enums;
using Utility;

namespace AMTHelper
{
    public class AMTUtility
    {
        internal static bool SetMPSServer(IAMTInstance amtInstance, string amtUsername, string amtPassword, string mpsServer, int port, string commonName, string username, string password)
        {
            // Short-circuit: environment detection is written only after the MPS details succeed.
            return SetMPSServerDetails(amtInstance, amtUsername, amtPassword, mpsServer, port, commonName, username, password)
                && SetEnvironmentDetection(amtInstance, amtUsername, amtPassword);
        }

        /// <summary>
        /// Errors are swallowed, so the caller cannot tell whether the removal happened.
        /// </summary>
        internal static void RemoveTrustedRootCA(IAMTInstance amtInstance)
        {
            try
            {
                if (amtInstance != null)
                {
                    amtInstance.Config.CertificateManagement.RemoveAllCertificates(true);
                }
            }
            catch (Exception) { }
        }

        internal static bool SetTrustedRootCA(IAMTInstance amtInstance, string trustedRootCA)
        {
            bool isInserted = false;
            try
            {
                if (amtInstance != null && !string.IsNullOrWhiteSpace(trustedRootCA))
                {
                    // The string must be base64 certificate data; invalid base64 or certificate
                    // bytes are caught and give false.
                    X509Certificate2 trustedRootCACert = new X509Certificate2(Convert.FromBase64String(trustedRootCA));
                    amtInstance.Config.CertificateManagement.AddCertificate(trustedRootCACert);
                    isInserted = true;
                }
            }
            catch (Exception) { }

            return isInserted;
        }

        /// <summary>
        /// Returns true once all required values are non-blank and the trigger was created; the
        /// other steps catch their own exceptions. commonName is not required and may be null.
        /// </summary>
        private static bool SetMPSServerDetails(IAMTInstance amtInstance, string amtUsername, string amtPassword, string mpsServer, int port, string commonName, string username, string password)
        {
            bool isInserted = false;
            try
            {
                if (amtInstance != null && !string.IsNullOrWhiteSpace(amtUsername)
                    && !string.IsNullOrWhiteSpace(amtPassword) && !string.IsNullOrWhiteSpace(mpsServer)
                    && !string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
                {
                    // Order matters: the old triggers go first, then the new one is created, then
                    // the connection is closed.
                    RemoveAllTriggers(amtInstance);
                    // This call rethrows, so a failed trigger skips CloseConnection and leaves the
                    // result false. Failures in the other two steps are only logged.
                    CreateTrigger(amtInstance, amtUsername, amtPassword, mpsServer, port, commonName, username, password);
                    CloseConnection(amtInstance);
                    isInserted = true;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

            return isInserted;
        }

        private static void RemoveAllTriggers(IAMTInstance amtInstance)
        {
            try
            {
                amtInstance.RemoteAccess.RemoveAllTriggers();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        private static void CreateTrigger(IAMTInstance amtInstance, string amtUsername, string amtPassword, string mpsServer, int port, string commonName, string username, string password)
        {
            try
            {
                var trigger = new Intel.Manageability.RemoteAccess.PeriodicTrigger(0, TimeSpan.FromSeconds(10));
                // The cast to ushort wraps values above 65535; for example, 70000 becomes 4464.
                var mps = new Intel.Manageability.RemoteAccess.MPS(mpsServer, (ushort)port, username, password, commonName);
                amtInstance.RemoteAccess.CreateTrigger(trigger, mps);
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
                // Rethrows so that SetMPSServerDetails reports failure.
                throw;
            }
        }

        private static void CloseConnection(IAMTInstance amtInstance)
        {
            try
            {
                amtInstance.RemoteAccess.CloseRemoteAccessConnection();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        private static bool SetEnvironmentDetection(IAMTInstance amtInstance, string amtUsername, string amtPassword)
        {
            bool isInserted = false;
            try
            {
                if (amtInstance != null && !string.IsNullOrWhiteSpace(amtUsername) && !string.IsNullOrWhiteSpace(amtPassword))
                {
                    // Uses a separate WS-Man connection to port 16992 on localhost with the AMT
                    // credentials, not the IAMTInstance connection.
                    var wsmanconnection = new Intel.Management.Wsman.WsmanConnection { Address = "http://localhost:16992/wsman", Username = amtUsername, Password = amtPassword };
                    const string sampleQueryInstanceQuotid = @"SELECT * FROM AMT_EnvironmentDetectionSettingData WHERE InstanceID='Intel(r) AMT Environment Detection Settings'";
                    var managedReference = wsmanconnection.NewReference(sampleQueryInstanceQuotid);
                    // Reads the single environment-detection instance selected by its InstanceID.
                    var managedInstance = managedReference.Get();

                    managedInstance.SetProperty("DetectionStrings", "test.com");
                    // The changed instance is written back with Put; the detection string takes
                    // effect only after this call returns.
                    managedReference.Put(managedInstance);
                    isInserted = true;
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

            return isInserted;
        }
    }
}
