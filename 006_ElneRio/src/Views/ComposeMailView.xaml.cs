/*
 * Lets the user write a subject and body and passes them to MailManager.SendMessage, shows a
 * toast, then raises Close so the host can hide the view. Whenever the view's visibility changes,
 * a non-blank subject gets a "Re:" prefix unless it already has one. If the subject or the body is
 * blank, sending first asks for Yes/No confirmation, and No leaves the view open with its text
 * intact.
 */
using System;
using System.Windows.Controls;

using System.Windows;
using ElneRio.WelrevanMail;
using System.Windows.Forms;

using UIUtility.Controls;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for ComposeMailView.xaml
    /// </summary>
    public partial class ComposeMailView : System.Windows.Controls.UserControl
    {
        private string sub;
        private string body;

        /// <summary>
        /// Raised with null event args after a successful send or a cancel; subscribers must not
        /// read the args.
        /// </summary>
        public event ExitEventHandler Close;
        public ComposeMailView()
        {
            InitializeComponent();
            IsVisibleChanged += ComposeMailView_IsVisibleChanged;
        }

        private void ComposeMailView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool result = false;

            try
            {
                // TryParse succeeds for both true and false, so the prefix logic runs both when
                // the view is shown and when it is hidden.
                if (bool.TryParse(e.NewValue.ToString(), out result))
                {
                    // This local hides the sub field. For example, "Hello" becomes "Re: Hello",
                    // while "Re: Hello" is left as it is.
                    string sub = subjectTextbox.Text;

                    if (!string.IsNullOrWhiteSpace(sub))
                    {
                        if (!sub.StartsWith("Re:"))
                        {
                            sub = $"{"Re:"} {sub}";
                        }
                        
                        subjectTextbox.Text = sub;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public void ClearMessage()
        {
            subjectTextbox.Clear();
            messageTextbox.Clear();
        }

        private void MessageBoxFocusReceived(object sender, RoutedEventArgs e)
        {
        }

        private void Send_Click(object sender, RoutedEventArgs e)
        {
            sub = subjectTextbox.Text;
            body = messageTextbox.Text;

            if (string.IsNullOrWhiteSpace(sub) || string.IsNullOrWhiteSpace(body))
            {
                // The question mentions the empty subject whenever the subject is blank. It asks
                // about an empty message only when the subject has text and the body is blank.
                DialogResult ok = System.Windows.Forms.MessageBox.Show(string.IsNullOrWhiteSpace(sub) ? "Do you want to send message with empty subject?" : "Do you want to send empty message?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (ok == System.Windows.Forms.DialogResult.Yes)
                {
                    MailManager.SendMessage(sub, body);
                    // Online state is read at send time only to pick the toast text; the same
                    // SendMessage call is made either way.
                    UIUtility.Controls.Toast.ShowToast(MainWindow.mainWindow.IsOnline ? "Message sent successfully" : "Message will be sent when device comes online");
                    CloseView();
                }
                else if (ok == System.Windows.Forms.DialogResult.No)
                {
                    ok = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                MailManager.SendMessage(sub, body);
                UIUtility.Controls.Toast.ShowToast(MainWindow.mainWindow.IsOnline ? "Message sent successfully" : "Message will be sent when device comes online");
                CloseView();
            }
        }

        private void CloseView()
        {
            if (Close != null)
            {
                Close(this, null);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseView();
        }
    }
}
