/*
 * Implements the IAgent contract that App serves over the named pipe, turning calls from another
 * process into changes on the main window: inserting mailbox messages, showing toasts, applying
 * settings, updating device status or raising the window. Calls arrive off the UI thread, so the
 * methods that touch UI collections queue their work on the window's Dispatcher. The static
 * MainWindow.mainWindow is read at the start of each call, and most methods do nothing when it is
 * null.
 */
using System;
using System.Diagnostics;
using Utility.Common;
using ElneRio.Views;
using ElneRio.WelrevanMail;
using Utility.Payload;
using Utility.IPC;
using Utility.Enums;
using UIUtility.Controls;

namespace ElneRio.IPC
{
    public class AgentCallback : global::Utility.Interfaces.IAgent
    {
        public void OpenBrowser(string url)
        {
            try
            {
                Uri uri;
                // Only absolute http or https URIs reach Process.Start; a relative string or a
                // file: URI is dropped without logging.
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
                LoggerdotNET.Logger.LogException(ex);
            }
        }

        public void AddTextMessage(long id, string subject, string message, String time, bool forceRead)
        {
            // Read before queuing, so the lambda works on the window and view that existed when
            // the call arrived.
            MainWindow _mainWindow = MainWindow.mainWindow;
            MailboxView _mailboxView = MainWindow.mailboxView;
            String _time = time;
            try
            {
                if (_mainWindow != null)
                {
                    _mainWindow.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageFormat _message = new MessageFormat();
                        _message.Subject = subject;
                        _message.Message = message;
                        // forceRead true stores the message as read (Unread 0, normal font); false
                        // stores it as unread and bold, and RefreshMessageCount counts only Unread
                        // == 1.
                        _message.Unread = forceRead ? 0 : 1;
                        _message.FontProp = forceRead ? "Normal" : "Bold";
                        _message.Time = _time;
                        _message.Id = id;

                        // Inserting at index 0 keeps the newest message first.
                        _mainWindow.Messages.Insert(0, _message);

                        if (_mailboxView != null)
                            _mailboxView.RefreshMessagePanelVisibility();

                        // Runs inside the dispatcher callback; RefreshMessageCount's own
                        // Dispatcher.Invoke then executes inline on the UI thread.
                        MailManager.RefreshMessageCount();
                    }));
                }
            }
            catch (Exception ex)
            {
                LoggerdotNET.Logger.LogException(ex);
            }
        }

        public void NotifyUser(NotificationType notificationType, String message = "")
        {
            // Any other notification type is ignored, and message is used only for SHOW_TOAST.
            switch (notificationType)
            {
                case NotificationType.MESSAGE_SENT:
                    Toast.ShowToast("Message sent successfully");
                    break;
                case NotificationType.SHOW_TOAST:
                    Toast.ShowToast(message);
                    break;
            }
        }

        /// <summary>
        /// The empty body lets a caller check that the pipe endpoint answers.
        /// </summary>
        public void Ping()
        {
        }

        public void RefreshSettings(global::Utility.Settings.WelrevanSettings settings)
        {
            var mainWindow = MainWindow.mainWindow;

            if (mainWindow != null)
            {
                // The property is assigned on the calling thread; only the UI refresh is
                // dispatched.
                mainWindow.WelrevanSettings = settings;

                mainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    mainWindow.RefreshSettings();
                }));
            }
        }

        public void SetDeviceStatus(bool online, bool longpollStarted)
        {
            var mainWindow = MainWindow.mainWindow;

            // Called directly on the pipe thread, without going through the dispatcher.
            if (mainWindow != null)
                mainWindow.SetDeviceStatus(online, longpollStarted);
        }

        public void StopService()
        {
            var mainWindow = MainWindow.mainWindow;

            if (mainWindow != null && mainWindow.SettingsView != null)
                mainWindow.SettingsView.welrevanService = false;
        }

        public void ShowWelrevanAgent()
        {
            // Finds the window by the same title that App uses in its second-instance check.
            IntPtr windowHandle = global::Utility.Common.Win32.FindWindow(null, "Welrevan Agent");
            if (windowHandle != IntPtr.Zero)
            { 
                global::Utility.Common.Win32.SwitchToThisWindow(windowHandle, true);
            }
        }
    }
}
