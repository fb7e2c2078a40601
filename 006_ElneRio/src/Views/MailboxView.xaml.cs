/*
 * Mailbox window bound to the main window's data. It switches between an empty-mailbox panel, a
 * no-selection panel and a message preview, and hosts an embedded compose panel for new mail and
 * replies. On load it sets the DataContext, assigns the button images, picks which panels are
 * visible and sizes itself to the primary monitor's maximized size minus 16 pixels. It repeats
 * that sizing whenever display settings change. Deletes go through MainWindow and then recompute
 * the panels, and the compose panel turns mailboxEnable off on MainWindow while it is open.
 */
using System;
using System.ServiceProcess;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

using UIUtility;
using UIUtility.Controls;

using ElneRio.WelrevanMail;
using ElneRio;

using LoggerdotNET;

using Utility;

using SQLiteUtility;
using SQLiteUtility.Tables;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for Mailbox.xaml
    /// </summary>
    /// 
    public partial class MailboxView : WindowBase
    {
        public MailboxView()
        {
            InitializeComponent();

            Loaded += MailboxViewLoaded;

            // SystemEvents is static, so this subscription is removed on Closed; otherwise the
            // static event would keep a closed window alive and keep resizing it.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            Closed += (s, e) => Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        }

        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // Example: a maximized size of 1936x1056 gives a window of 1920x1040.
            this.Width = (System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Width) - 16;
            this.Height = (System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Height) - 16;
        }

        /// <summary>
        /// Hook-style window procedure: it marks WM_GETMINMAXINFO as handled, which stops default
        /// processing of that message, and returns zero for every message.
        /// </summary>
        public static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)NativeMethods.WM_GETMINMAXINFO)
            {
                WmGetMinMaxInfo(hwnd, lParam);
                handled = true;
            }

            return IntPtr.Zero;
        }

        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            //do nothing
        }

        private void MailboxViewLoaded(object sender, RoutedEventArgs e)
        {
            InitMailboxView();
        }

        public void InitMailboxView()
        {
            // BeginInvoke queues this assignment, so it runs after this method returns, which is
            // after the visibility and sizing steps below.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                this.DataContext = MainWindow.mainWindow;
            }));

            InitButtonImages();
            RefreshMessagePanelVisibility();

            this.Width = (System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Width) - 16;
            this.Height = (System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Height) - 16;
        }

        public void RefreshMessagePanelVisibility()
        {
            // There are three states. With no messages, only noMessagePanel shows; with messages
            // but no selection, noMessageSelectedPanel shows; otherwise the info and message
            // panels show.
            if (MainWindow.mainWindow.Messages.Count == 0)
            {
                mailboxView.Visibility = Visibility.Hidden;
                noMessagePanel.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                mailboxView.Visibility = Visibility.Visible;
                noMessagePanel.Visibility = System.Windows.Visibility.Hidden;

                if (IsMessageSelected())
                {
                    messageInfoPanel.Visibility = System.Windows.Visibility.Visible;
                    messagePanel.Visibility = System.Windows.Visibility.Visible;
                    noMessageSelectedPanel.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    messageInfoPanel.Visibility = System.Windows.Visibility.Hidden;
                    messagePanel.Visibility = System.Windows.Visibility.Hidden;
                    noMessageSelectedPanel.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        public bool IsMessageSelected()
        {
            var selMsg = MainWindow.mainWindow.SelectedMessage;

            // A selection counts as empty only when it exists and its Message, Time and Subject
            // are all null; a null SelectedMessage returns true.
            if (selMsg != null && selMsg.Message == null && selMsg.Time == null && selMsg.Subject == null)
            {
                return false;
            }

            return true;
        }

        public void ShowPreviewPanel()
        {
            messageInfoPanel.Visibility = System.Windows.Visibility.Visible;
            messagePanel.Visibility = System.Windows.Visibility.Visible;
            noMessageSelectedPanel.Visibility = System.Windows.Visibility.Hidden;
        }

        public void InitButtonImages()
        {
            Image backIcon = new Image();
            Image composeIcon = new Image();
            Image deleteIcon = new Image();
            Image replyIcon = new Image();

            // Pack URIs load these images as resources from the assembly named Welrevan Agent.
            backIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/backbutton.png"));
            composeIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/icon1.png"));
            deleteIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/deleteMail.png"));
            replyIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Welrevan Agent;component/Images/replyMail.png"));

            replyMessageButton.Content = replyIcon;
            deleteMessageButton.Content = deleteIcon;
            backButton.Content = backIcon;
            composeMailButton.Content = composeIcon;
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void InboxList_Selected(object sender, SelectionChangedEventArgs e)
        {
            // UnselectAll raises SelectionChanged again, which re-enters this handler with nothing
            // left to clear.
            InboxList.UnselectAll(); // This row can be removed if need multiple selection.
        }

        private void Delete_Selected(object sender, RoutedEventArgs e)
        {
            // Panel visibility is recomputed after the delete because the list may now be empty or
            // have lost its selection.
            MainWindow.mainWindow.DeleteSelectedMessages();
            MainWindow.mainWindow.SwitchMailBottomPanel();
        
            RefreshMessagePanelVisibility();
        }

        private void Cancel_Selected(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ClearSelection();
            MainWindow.mainWindow.SwitchMailBottomPanel();
        }

        private void DeleteMessageButtonClick(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.DeleteSelectedMessages();
            RefreshMessagePanelVisibility();
        }

        private void ReplyMessageButtonClick(object sender, RoutedEventArgs e)
        {
            //Compose New Mail
            composeMailView.ClearMessage();
            // The selected message's subject is copied into the compose view, whose visibility
            // handler adds the Re: prefix.
            ShowComposeMail();
        }

        public void ShowComposeMail()
        {
            // ComposeMailClick also calls this method and clears both text boxes afterwards, so
            // only a reply keeps the copied subject.
            string sub = MainWindow.mainWindow.SelectedMessage.SubjectProp;

            composeMailView.subjectTextbox.Text = sub;



            composeMailPanel.Visibility = Visibility.Visible;
            // The mailbox stays disabled while compose is open, and HideComposeMail turns it back
            // on.
            MainWindow.mainWindow.mailboxEnable = false;
        }

        public void HideComposeMail()
        {
            composeMailPanel.Visibility = Visibility.Hidden;

            MainWindow.mainWindow.mailboxEnable = true;
        }

        private void ComposeMailClick(object sender, RoutedEventArgs e)
        {
            ShowComposeMail();

            // This must come after ShowComposeMail, which fills in the selected subject; clearing
            // afterwards makes a new mail start blank.
            composeMailView.messageTextbox.Clear();
            composeMailView.subjectTextbox.Clear();
        }

        private void ComposeMailView_Close(object sender, ExitEventArgs e)
        {
            // Handles the compose view's Close event after either a send or a cancel.
            HideComposeMail();
        }
    }
}
