/*
 * Static helpers for the agent. They find an open window by type, start or stop the
 * "WelrevanService" Windows service and wait for it to reach the target state, drop the local
 * SQLite tables for usage data and mail, and post an XML request to fetch a server path. Errors
 * during service control and HTTP are logged and swallowed, so callers never see an exception, and
 * GetDNSPath returns null when it fails.
 */
using LoggerdotNET;
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Utility.Payload;

namespace ElneRio.Utility
{
    public class WelrevanAgentUtility
    {
        public static T GetWindow<T>(string name = "") where T : Window
        {
            // With a name, the match is an exact, case-sensitive comparison on Window.Name;
            // without one, the first window of type T is returned, or null if there is none.
            if (!string.IsNullOrWhiteSpace(name))
                return Application.Current.Windows.OfType<T>().FirstOrDefault(w => w.Name.Equals(name));
            return Application.Current.Windows.OfType<T>().FirstOrDefault();
        }

        public static void StartWelrevanService(bool bEnable)
        {
            try
            {
                // The using statement covers the following if block and disposes the controller
                // after the start or stop.
                using (ServiceController serviceController = new ServiceController("WelrevanService"))
                if (serviceController != null)
                {
                    if (bEnable)
                    {
                        serviceController.Start();
                        // WaitForStatus without a timeout blocks the caller until the service is
                        // Running; starting a service that is already running throws
                        // InvalidOperationException, which ends up in the log.
                        serviceController.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    else
                    {
                        serviceController.Stop();
                        serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        public static void ClearAllData()
        {
            // IF EXISTS means a repeated call or a missing table raises no error; the tables are
            // dropped rather than emptied.
            SQLiteUtility.DBUtility.ExecuteQueryForUpdate("DROP TABLE IF EXISTS DeviceDataUsage", null, null);
            SQLiteUtility.DBUtility.ExecuteQueryForUpdate("DROP TABLE IF EXISTS TotalDataUsage", null, null);
            SQLiteUtility.DBUtility.ExecuteQueryForUpdate("DROP TABLE IF EXISTS NetworkInterface", null, null);
            SQLiteUtility.DBUtility.ExecuteQueryForUpdate("DROP TABLE IF EXISTS InterfaceType", null, null);
            SQLiteUtility.DBUtility.ExecuteQueryForUpdate("DROP TABLE IF EXISTS mails", null, null);
        }

        /// <summary>
        /// Returns the raw response body whatever the HTTP status is; null only comes back after an
        /// exception has been logged.
        /// </summary>
        public static async Task<string> GetDNSPath(string customerID)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var pathReq = PayloadHelper.GetSeverPathXml(customerID);
                    var content = new StringContent(pathReq, Encoding.UTF8, "application/xml");

                    HttpResponseMessage httpResponse = await client.PostAsync(
                            string.Format("{0}{1}{2}", "https://", "server.example", "/deviceservices.ashx"), content);
                    return await httpResponse.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return null;
        }
    }
}
