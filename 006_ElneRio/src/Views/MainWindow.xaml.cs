/*
 * Runs the agent's main window: it shows the device name and connection status, opens a settings
 * panel (behind a password dialog when a password is set), and keeps the mail list loaded from a
 * local SQLite table. The constructor stores the window in a static field and then loads the
 * settings. That load shows the device name, which triggers a first status query. It then prepares
 * the mailbox, removes a startup shortcut and starts a timer that polls the device status every
 * two minutes. Status queries run off the UI thread and reach the window only through
 * SetDeviceStatus, which posts to the Dispatcher. The mailbox window, held statically, works
 * against Messages and SelectedMessage, whose setters raise change notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;



using Utility.Enums;
using UIUtility.Controls;
using ElneRio.WelrevanMail;
using LoggerdotNET;
using SQLiteUtility;


using Utility.Common;
using Utility.Settings;
using Utility.IPC;


using System.Windows.Input;

using System.IO;
using Microsoft.Win32;
using System.Xml.Linq;
using System.Diagnostics.Eventing.Reader;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using System.Windows.Threading;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : WindowBase
    {
        static MainWindow _mainWindow;
        /// <summary>
        /// Null while no mailbox window is open: Mailbox_Click creates it and MailboxView_Closing
        /// sets it back to null. The SelectedMessage setter and SwitchMailBottomPanel use it
        /// without a check, so they expect the window to be open.
        /// </summary>
        static MailboxView _mailboxView;

        /// <summary>
        /// Used only inside SwitchMailBottomPanel, which sets it when it finds a selected message
        /// and resets it in its else branch, so it is false between calls.
        /// </summary>
        static bool showDeletePanel = false;

        /// <summary>
        /// Static, so the process has one timer; CheckDeviceStatusPeriodically creates it only when
        /// it is still null.
        /// </summary>
        static Timer deviceStatusTimer;

        /// <summary>
        /// Starts as an empty placeholder that is not part of Messages; DeleteSelectedMessages puts
        /// a fresh placeholder back after each delete.
        /// </summary>
        ElneRio.WelrevanMail.MessageFormat _selectedMessage = new ElneRio.WelrevanMail.MessageFormat();

        ObservableCollection<ElneRio.WelrevanMail.MessageFormat> _messages = new ObservableCollection<ElneRio.WelrevanMail.MessageFormat>();

        public bool IsOnline { get; set; }

        /// <summary>
        /// Bottom margin of 50 when the delete panel is shown, 0 otherwise (see
        /// SwitchMailBottomPanel).
        /// </summary>
        Thickness _mailViewMargin;

        public WelrevanSettings WelrevanSettings;

        bool _mailboxEnable = true;

        string _dateTime = "";

        string _subject = "";

        string _message = "";


        /// <summary>
        /// True only when a service named WelrevanService exists and reports Running; a missing service
        /// yields null, which compares unequal to Running, so the result is false rather than an
        /// exception.
        /// </summary>
        public static bool WelrevanServiceRunning => ServiceController.GetServices().Where(x => x.ServiceName.Equals("WelrevanService", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault()?.Status == ServiceControllerStatus.Running;
        
        public static MainWindow mainWindow { get { return _mainWindow; } }

        public static MailboxView mailboxView { get { return _mailboxView; } set { _mailboxView = value; } }

        public Thickness MailViewMargin { get { return _mailViewMargin; } set { _mailViewMargin = value; OnPropertyChanged("MailViewMargin"); } }

        public ElneRio.WelrevanMail.MessageFormat SelectedMessage
        {
            get
            {
                return _selectedMessage;
            }
            set
            {
                // A null assignment is ignored, so the previous message stays selected and the
                // preview stays as it was.
                if (value != null)
                {
                    _selectedMessage = value;
                    // Unread is 1 for an unread message; opening it stores it as read and drops
                    // the bold font before the preview is filled.
                    if (_selectedMessage.Unread == 1)
                    {
                        _selectedMessage.Unread = 0;
                        _selectedMessage.FontProp = "Normal";
                        MailManager.UpdateReadMessage(_selectedMessage.Id, _selectedMessage.Unread);
                    }
                    Message = _selectedMessage.MessageProp;
                    Subject = _selectedMessage.SubjectProp;
                    Date_Time = _selectedMessage.Time;
                    // Needs mailboxView to be set; the setter is reached from the mailbox window
                    // and from DeleteSelectedMessages.
                    mailboxView.ShowPreviewPanel();
                    OnPropertyChanged("SelectedMessage");
                }
            }
        }

        public ObservableCollection<ElneRio.WelrevanMail.MessageFormat> Messages
        {
            get { return _messages; }
            set { _messages = value; OnPropertyChanged("Messages"); }
        }

        public bool mailboxEnable
        {
            get { return _mailboxEnable; }
            set { _mailboxEnable = value; OnPropertyChanged("mailboxEnable"); }
        }

        public string Date_Time
        {
            get { return _dateTime; }
            set { _dateTime = value; OnPropertyChanged("Date_Time"); }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; OnPropertyChanged("Subject"); }
        }

        public string ProductVersion
        {
            get { return NorsaVel.Settings.VersionClass.Version; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }
        public MainWindow()
        {
            InitializeComponent();
            // The static instance is set before InitWelrevanSettings runs, so anything reached from
            // there can already use MainWindow.mainWindow.
            _mainWindow = this;
            InitWelrevanSettings();
        }

        public void InitWelrevanSettings()
        {
            // Must come first, because every later step in this method reads WelrevanSettings.
            WelrevanSettings = SettingsHelper.Load();
            // Besides filling the name, this starts the first status query through
            // InitDeviceStatus.
            SetDeviceName();
            InitMailbox();
            DeleteWelrevanStartupApp();
            // The timer's due time is 0, so it fires at once, and the status is queried a second
            // time at startup. After that it fires every 120000 ms (two minutes) on a thread-pool
            // thread.
            CheckDeviceStatusPeriodically();
        }

        private void CheckDeviceStatusPeriodically()
        {

            if (deviceStatusTimer == null)
            {
                deviceStatusTimer = new System.Threading.Timer((object state) =>
                {
                    InitDeviceStatus();
                }, null, 0, 120000);
            }
        }

        private void DeleteWelrevanStartupApp()
        {
            string appName = "Welrevan Agent", startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            // For example, with a startup folder of C:\Startup this removes C:\Startup\Welrevan
            // Agent.url.
            string filename = String.Format("{0}\\{1}.url", startupFolderPath, appName);
            // Errors are only logged, so a locked or missing file does not stop the rest of the
            // startup steps.
            try
            {
                if (File.Exists(filename))
                    File.Delete(filename);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        void InitMailbox()
        {
            SetMailboxVisibility();
            // The database must exist before the stored mails are queried on the next line.
            DBUtility.CreateDB();
            GetStoredMessagesInDB();
            MailManager.RefreshMessageCount();
        }

        public void SwitchMailBottomPanel()
        {
            // This loop only decides whether any message is selected; GetSelectedCount then counts
            // them all. With three selected, the button reads "Delete (3)", the panel is shown and
            // the bottom margin becomes 50.
            foreach (ElneRio.WelrevanMail.MessageFormat message in Messages)
            {
                if (message.isSelected)
                {
                    int i = GetSelectedCount();
                    mailboxView.deleteButton.Content = "Delete (" + i + ")";
                    mailboxView.deleteButtonPanel.Visibility = Visibility.Visible;
                    showDeletePanel = true;
                    break;
                }
            }
            // With nothing selected the panel is hidden and the margin goes back to 0.
            if (!showDeletePanel)
            {
                mailboxView.deleteButtonPanel.Visibility = Visibility.Hidden;
                MailViewMargin = new Thickness(0, 0, 0, 0);
            }
            else
            {
                showDeletePanel = false;
                MailViewMargin = new Thickness(0, 0, 0, 50);
            }
        }

        int GetSelectedCount()
        {
            int count = 0;

            foreach (ElneRio.WelrevanMail.MessageFormat message in Messages)
            {
                if (message.isSelected)
                    count++;
            }
            return count;
        }

        public void SetDeviceStatus(bool bEnable, bool isStarted)
        {
            // Posting to the Dispatcher lets background threads call this. Updates queue up and
            // run in posting order, so the last call posted decides the display.
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.IsOnline = bEnable;
                // Mapping: bEnable true gives green "Online". With bEnable false, isStarted true
                // gives red "Offline" and isStarted false gives red "Stopped". Both false cases
                // use the disconnected image.
                if (bEnable)
                {
                    this.Status.Text = "| Online";
                    this.Status.Foreground = Brushes.Green;
                    BitmapImage connectedImage = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/welrevan_connected.png"));


                    this.Connection.Source = connectedImage;
                }
                else
                {

                    if (isStarted)
                    {
                        this.Status.Text = "| Offline";
                        this.Status.Foreground = Brushes.Red;
                        BitmapImage connectingImage = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/welrevan_disconnected.png", UriKind.RelativeOrAbsolute));

                        this.Connection.Source = connectingImage;
                    }
                    else
                    {
                        this.Status.Text = "| Stopped";
                        this.Status.Foreground = Brushes.Red;
                        BitmapImage connectingImage = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/welrevan_disconnected.png", UriKind.RelativeOrAbsolute));
                        this.Connection.Source = connectingImage;
                    }

                }

            }));
        }

        public void SetMailboxVisibility()
        {
            if (WelrevanSettings.EnableMailbox)
                MailBoxButton.Visibility = Visibility.Visible;
            else
                MailBoxButton.Visibility = Visibility.Hidden;
        }

        public void SetDeviceName()
        {
            DeviceName.Text = WelrevanSettings.DeviceName;
            InitDeviceStatus();
        }

        private void InitDeviceStatus()
        {
            // Shows "Stopped" at once, before the pipe answers on the new thread.
            SetDeviceStatus(false, false);

            // The pipe query runs on its own thread so the caller, the UI thread or the timer,
            // does not wait for it. CONNECTING maps to "Offline" and OFFLINE to "Stopped". Any
            // other status leaves the "Stopped" shown above.
            Thread statusThread = new Thread(delegate ()
            {
                var deviceStatus = Pipe.GetDeviceStatus();
                if (deviceStatus == ConnectionStatus.ONLINE)
                {
                    SetDeviceStatus(true, false);
                    return;
                }
                else if (deviceStatus == ConnectionStatus.CONNECTING)
                {
                    SetDeviceStatus(false, true);
                    return;
                }
                else if (deviceStatus == ConnectionStatus.OFFLINE)
                {
                    SetDeviceStatus(false, false);
                    return;
                }
            });
            statusThread.Start();
        }


        public void RefreshDeviceName()
        {
            this.DeviceName.Text = WelrevanSettings.DeviceName;
            this.SettingsView.DeviceName = WelrevanSettings.DeviceName;
        }

        public void RefreshServerPath()
        {
            this.SettingsView.ServerPath = WelrevanSettings.ServerPath;
        }

        void RefreshDeviceId()
        {
            this.SettingsView.DeviceId = WelrevanSettings.DeviceID;
        }

        void RefreshAccountId()
        {
            this.SettingsView.AccountId = WelrevanSettings.CustomerID;
        }

        public void RefreshSettings()
        {
            // Posted to the Dispatcher so the refresh can be requested from any thread; each step
            // copies one settings value into the settings view.
            base.Dispatcher.BeginInvoke((System.Action)(() =>
            {
                RefreshDeviceName();
                RefreshDeviceId();
                RefreshAccountId();
                RefreshServerPath();
                RefreshEnableMailBox();
                RefreshUseHttps();
                RefreshEnableUDID();
            }));
        }

        private void RefreshEnableUDID()
        {
            SettingsView.EnableUDID = WelrevanSettings.EnableUDID;
        }

        void RefreshEnableMailBox()
        {
            this.SettingsView.EnableMailbox = WelrevanSettings.EnableMailbox;
        }

        void RefreshUseHttps()
        {
            this.SettingsView.useHttps = WelrevanSettings.UseHttps;
        }

        public void CloseSettings()
        {
            SetMailboxVisibility();
            // When the settings view reports its WelrevanService flag as false, the status is
            // forced to "Stopped" without asking the pipe.
            if (!SettingsView.WelrevanService)
            {
                SetDeviceStatus(false, false);
            }
            SettingsViewPanel.Visibility = Visibility.Hidden;
        }


        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty password routes the user through the password dialog; otherwise the
            // settings panel opens directly.
            if (WelrevanSettings != null && !string.IsNullOrEmpty(WelrevanSettings.Password))
            {
                ShowPasswordDialogPanel();
            }
            else
            {
                InitSettingsView();
            }
        }

        public void ShowPasswordDialogPanel()
        {
            this.PasswordDialog.Visibility = Visibility.Visible;

            // Focus is deferred to Render priority so it is set after the panel just made visible
            // has been processed; setting it at once can miss the text box.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Keyboard.Focus(this.PasswordDialogView.txtPassword);
            }), DispatcherPriority.Render);
        }

        public void ClosePasswordDialogPanel()
        {
            this.PasswordDialog.Visibility = Visibility.Hidden;
        }

        public void InitSettingsView()
        {
            SettingsViewPanel.Visibility = Visibility.Visible;
            SettingsView.DeviceName = WelrevanSettings.DeviceName;
            SettingsView.DeviceId = WelrevanSettings.DeviceID;
            SettingsView.ServerPath = WelrevanSettings.ServerPath;
            SettingsView.AccountId = WelrevanSettings.CustomerID;
            SettingsView.useHttps = WelrevanSettings.UseHttps;
            SettingsView.EnableMailbox = WelrevanSettings.EnableMailbox;
            SettingsView.EnableUDID = WelrevanSettings.EnableUDID;
            // Each read of WelrevanServiceRunning enumerates the machine's services afresh.
            SettingsView.welrevanService = WelrevanServiceRunning;

            // Saves the settings as they stand when the panel opens.
            SettingsHelper.Save(WelrevanSettings);
        }


        private void Mailbox_Click(object sender, RoutedEventArgs e)
        {
            // Only one mailbox window exists at a time; a second click brings the existing one to
            // the front.
            if (mailboxView == null)
            {
                mailboxView = new MailboxView();
                mailboxView.Closing += MailboxView_Closing;
                mailboxView.Show();
            }
            else
            {
                // Show existing window on top of all other windows
                Win32.SwitchToThisWindow(new WindowInteropHelper(mailboxView).Handle, true);
            }
        }

        private void MailboxView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // On close, the unread count is refreshed and checkbox selections are cleared so the
            // next window starts with none. Dropping the reference lets the next click create a
            // new window.
            MailManager.RefreshMessageCount();
            ClearSelection();
            mailboxView = null;
        }

        public void DeleteSelectedMessages()
        {
            List<ElneRio.WelrevanMail.MessageFormat> selectedMsgs = Messages.Where(x => x.isSelected == true).ToList();
            // With no checkbox selection, the message open in the preview is deleted instead; the
            // empty placeholder shown after a delete is no message of the list.
            if (selectedMsgs.Count == 0 && SelectedMessage != null && Messages.Contains(SelectedMessage))
                selectedMsgs.Add(SelectedMessage);

            // When every message is selected, the null overload is used, which clears the whole
            // collection. With 5 messages and 5 selected this path runs; with 2 of 5, only those 2
            // are passed. An empty list with nothing selected also takes this path, since 0 equals
            // 0.
            if (selectedMsgs.Count == Messages.Count)
            {
                ClearMessages();
            }
            else
            {
                ClearMessages(selectedMsgs);
            }
            // Going through the setter fills Message, Subject and Date_Time from the empty
            // placeholder and calls ShowPreviewPanel again.
            SelectedMessage = new ElneRio.WelrevanMail.MessageFormat();

        }

        void ClearMessages(List<ElneRio.WelrevanMail.MessageFormat> selectedMsgs = null)
        {
            // The store is updated first and the shown collection second, both with the same list
            // or null.
            MailManager.ClearMessages(selectedMsgs);
            ClearMessagesInCollection(selectedMsgs);
        }

        void ClearMessagesInCollection(List<ElneRio.WelrevanMail.MessageFormat> selectedMsgs = null)
        {
            // Null means every message; otherwise each listed message is removed by reference from
            // the collection.
            if (selectedMsgs == null)
                Messages.Clear();
            else
            {
                foreach (ElneRio.WelrevanMail.MessageFormat message in selectedMsgs)
                {
                    Messages.Remove(message);
                }
            }
        }

        public void ClearSelection()
        {
            foreach (ElneRio.WelrevanMail.MessageFormat message in Messages)
            {
                // Only selected messages are written, so unselected ones raise no change.
                if (message.isSelected)
                    message.isSelected = false;
            }
        }


        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Settings are saved before the application shuts down. If Save throws, Shutdown
                // is skipped and the exception is only logged.
                SettingsHelper.Save(WelrevanSettings);
                Application.Current.Shutdown();
            }
            catch (Exception exp)
            {
                Logger.LogException(exp);
            }
        }

        public void GetStoredMessagesInDB()
        {
            // Newest first by id. GetMailsResult reads the columns by position, so the select list
            // order must stay id, subject, message, time, unread.
            DBUtility.ExecuteQuery("SELECT id,subject,message,time,unread from mails order by id desc", null, null, GetMailsResult);
        }

        object GetMailsResult(SQLiteDataReader reader)
        {
            if (reader != null)
            {
                while (reader.Read())
                {
                    // Values go through ToString before Convert.ToInt32, so the column's stored
                    // type does not matter as long as its text is a number.
                    int id = Convert.ToInt32(reader.GetValue(0).ToString());
                    string subject = reader.GetValue(1).ToString();
                    string message = reader.GetValue(2).ToString();
                    string time = reader.GetValue(3).ToString();
                    int unread = Convert.ToInt32(reader.GetValue(4).ToString());
                    ElneRio.WelrevanMail.MessageFormat msg = new ElneRio.WelrevanMail.MessageFormat(id, message, subject, time, unread);
                    // Any non-zero unread value is shown bold. The SelectedMessage setter only
                    // marks a message read when the value is exactly 1.
                    if (unread == 0)
                        msg.FontProp = "Normal";
                    else
                        msg.FontProp = "Bold";
                    Messages.Add(msg);
                }
                // The reader is closed here once all rows are added; the callback returns null.
                reader.Close();
            }
            return null;
        }
    }
}
