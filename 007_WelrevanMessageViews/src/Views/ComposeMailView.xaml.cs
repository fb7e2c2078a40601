using System.Windows;
using System.Windows.Controls;
using SQLiteUtility;
using UIUtility.Controls;
using Utility.Enums;
using Utility.IPC;
using Utility.Model;
using Utility.Payload;
using Utility.Settings;

namespace WelrevanMessage.Views
{
    /// <summary>
    /// Composes a reply and sends it as the agent's mailbox does, with the saved settings.
    /// </summary>
    public partial class ComposeMailView : UserControl
    {
        public event ExitEventHandler Close;

        public ComposeMailView()
        {
            InitializeComponent();
        }

        public void ClearMessage()
        {
            subjectTextbox.Clear();
            messageTextbox.Clear();
        }

        private void Send_Click(object sender, RoutedEventArgs e)
        {
            string sub = subjectTextbox.Text;
            string body = messageTextbox.Text;

            if (string.IsNullOrWhiteSpace(sub) || string.IsNullOrWhiteSpace(body))
            {
                MessageBoxResult ok = MessageBox.Show(string.IsNullOrWhiteSpace(sub) ? "Do you want to send message with empty subject?" : "Do you want to send empty message?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (ok != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            Toast.ShowToast(SendMessage(sub, body) ? "Message sent successfully" : "Message will be sent when device comes online");
            CloseView();
        }

        /// <summary>
        /// Hands the message to the agent service as a job; when the service cannot be reached, the
        /// job waits in the Jobs table. True only when the service took it.
        /// </summary>
        private static bool SendMessage(string subject, string body)
        {
            WelrevanSettings settings = SettingsHelper.Load();
            if (string.IsNullOrWhiteSpace(settings.DeviceID) || string.IsNullOrWhiteSpace(settings.DeviceName))
                return false;

            string messageXml = PayloadHelper.GetSendMessageXml(body, subject, settings.DeviceID, settings.DeviceName);
            if (string.IsNullOrWhiteSpace(messageXml))
                return false;

            var jobinfo = new JobInfo() { jobXml = messageXml, jobType = JobType.Normal, jobStatus = JobStatus.SCHEDULED, jobName = JobName.SENDMAIL };
            if (Pipe.AddJob(jobinfo))
                return true;

            DBUtility.ExecuteQueryForUpdate("INSERT INTO Jobs VALUES(NULL, @jobName, @jobType, @jobXml, @jobStatus, @jobID, @jobMdm)",
                new string[] { "@jobName", "@jobType", "@jobXml", "@jobStatus", "@jobID", "@jobMdm" },
                new string[] { jobinfo.jobName.ToString(), jobinfo.jobType.ToString(), jobinfo.jobXml, jobinfo.jobStatus.ToString(), jobinfo.jobId, "1" });
            return false;
        }

        private void CloseView()
        {
            Close?.Invoke(this, null);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseView();
        }
    }
}
