/*
 * Static helpers for the mailbox. They update the read flag of rows in the "mails" table and
 * delete rows from it. SendMessage queues a SENDMAIL job over the pipe and falls back to the Jobs
 * table when the pipe refuses it. RefreshMessageCount recounts unread messages for the mailbox
 * button. The settings and message collection are read from the static MainWindow.mainWindow, so
 * the window must exist before SendMessage or RefreshMessageCount runs, and database errors are
 * logged rather than thrown in the other methods.
 */
using System;
using ElneRio.Views;
using Utility.Interfaces;
using Utility.Model;
using Utility.IPC;
using Utility.Settings;
using Utility.Payload;
using Utility.Enums;
using SQLiteUtility;
using LoggerdotNET;
using System.Collections.Generic;
using System.Linq;

namespace ElneRio.WelrevanMail
{
    public class MailManager
    {
        #region public methods
        public static void UpdateReadMessage(long id, int value)
        {
            try
            {
                // value is the new unread flag, passed as a parameter string; for example 0 marks
                // the message read.
                DBUtility.ExecuteQueryForUpdate("UPDATE mails SET unread = @unread WHERE id = @id",
                   new string[] { "@unread", "@id" }, new string[] { value.ToString(), id.ToString() });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        public static void ClearMessages(List<MessageFormat> selectedMsgs = null)
        {
            try
            {
                // Null deletes every row; otherwise the ids are quoted and joined, so ids 3 and 7
                // give "where id in ('3','7')".
                if (selectedMsgs == null)
                    DBUtility.ExecuteQueryForUpdate("DELETE from mails", null, null);
                else
                {
                    var strMessageIds = selectedMsgs.Select(x => string.Format("'{0}'", x.Id));
                    String messageIds = string.Join(",", strMessageIds.ToArray());
                    DBUtility.ExecuteQueryForUpdate(string.Format("DELETE from mails where id in ({0})", messageIds), null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        public static void SendMessage(string subject, string body)
        {
            var settings = MainWindow.mainWindow.WelrevanSettings;
            // Returns without any log entry when settings, the device ID or the device name are
            // missing.
            if (settings != null)
            {
                String ID = settings.DeviceID;
                String Name = settings.DeviceName;

                if (string.IsNullOrWhiteSpace(ID) || string.IsNullOrWhiteSpace(Name))
                    return;

                String messageXml = PayloadHelper.GetSendMessageXml(body, subject, ID, Name);

                if (!String.IsNullOrWhiteSpace(messageXml))
                {
                    var jobinfo = new JobInfo()
                    {
                        jobXml = messageXml,
                        jobType = JobType.Normal,
                        jobStatus = JobStatus.SCHEDULED,
                        jobName = JobName.SENDMAIL
                    };

                    // When the pipe does not accept the job, it is stored in the Jobs table;
                    // because the INSERT names no columns, the values must follow the table's
                    // column order, with "1" always given for @jobMdm.
                    if (!Pipe.AddJob(jobinfo))
                    {
                        string[] colNames = new string[] { "@jobName", "@jobType", "@jobXml", "@jobStatus", "@jobID", "@jobMdm" };
                        string[] paramValuesForJob = new string[] { jobinfo.jobName.ToString(), jobinfo.jobType.ToString(), jobinfo.jobXml,
                                jobinfo.jobStatus.ToString(), jobinfo.jobId, "1" };
                        DBUtility.ExecuteQueryForUpdate("INSERT INTO Jobs VALUES(NULL, @jobName, @jobType, @jobXml, @jobStatus, @jobID, @jobMdm)", colNames, paramValuesForJob);
                    }
                }
            }
        }

        public static void RefreshMessageCount()
        {
            try
            {
                var messageCount = 0;
                // Counting and the button update run on the UI thread, which owns Messages and the
                // button; Invoke runs inline when the caller is already there, as
                // AgentCallback.AddTextMessage is.
                MainWindow.mainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (MessageFormat _message in MainWindow.mainWindow.Messages)
                    {
                        if (_message.Unread == 1)
                            messageCount++;
                    }

                    // Example: two unread messages out of five give "Mailbox (2)"; with none
                    // unread the label is plain "Mailbox".
                    if (messageCount > 0)
                        MainWindow.mainWindow.MailBoxButton.Content = string.Format("Mailbox ({0})", messageCount);
                    else
                        MainWindow.mainWindow.MailBoxButton.Content = "Mailbox";
                }));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        #endregion
    }
}
