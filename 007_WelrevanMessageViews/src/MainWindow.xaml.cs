/*
 * Shows one stored mail in a window. On construction it reads a message id from the running App,
 * queries the mails table for that row, and copies its subject, message and time into properties
 * that raise change notifications for binding. If the query yields no row, the application shuts
 * down. Replying shows a compose panel prefilled with the subject and sets MessageEnabled to false
 * until that panel is closed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelrevanMessage.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow:UIUtility.Controls.WindowBase
    {      
        /// <summary>
        /// Holds the loaded row; null after loading means no match, which RefreshView answers by
        /// shutting down.
        /// </summary>
        UIUtility.Models.MessageFormatModel NewMessage = null;        

        private string _subject;        

        private string _message;

        private string _time;

        /// <summary>
        /// Starts true so the message view is enabled before any compose action.
        /// </summary>
        private bool _messageEnabled = true;
        public MainWindow()
        {
            InitializeComponent();            
            // Runs after InitializeComponent so composeMailPanel exists when RefreshView collapses
            // it.
            LoadMessage();
        }

        /// <summary>
        /// This method gets the current note to be viewed.
        /// </summary>       
        private void LoadMessage()
        {
            App app = Application.Current as App;
            
            if (app != null && !string.IsNullOrWhiteSpace(app.MessageID))
            {
                string MessageID = app.MessageID;
                string query = "SELECT id,subject,message,time,unread from mails where id = @messageid";

                // The id is bound as a named parameter rather than joined into the query text; the
                // reader callback builds the model, and the as-cast gives null for any other
                // result.
                NewMessage = SQLiteUtility.DBUtility.ExecuteQuery(query, new string[] { "@messageid" }, new string[] { MessageID }, MessageQueryResult) as UIUtility.Models.MessageFormatModel;
                //Set the values and refresh the view.
                RefreshView();
                
            }
        }      
        
        private object MessageQueryResult(System.Data.SQLite.SQLiteDataReader reader)
        {
            UIUtility.Models.MessageFormatModel msg = null;
            if(reader != null)
            {
                // If several rows match, each overwrites msg, so the last one wins; with no rows
                // msg stays null.
                while (reader.Read())
                {
                    // Columns are read by position, so this order must match the SELECT list: id,
                    // subject, message, time, unread. Convert.ToInt32 throws if id or unread text
                    // is not numeric.
                    int Id      = Convert.ToInt32(reader.GetValue(0).ToString());
                    string sSubject = reader.GetValue(1).ToString();
                    string sMessage = reader.GetValue(2).ToString();
                    string date     = reader.GetValue(3).ToString();
                    int unread  = Convert.ToInt32(reader.GetValue(4).ToString());

                    // The constructor takes the message before the subject, unlike the column
                    // order.
                    msg = new UIUtility.Models.MessageFormatModel(Id, sMessage, sSubject, date, unread);
                }
                reader.Close();
            }
            return msg;
        }
        /// <summary>
        /// Handle the notification properties
        /// </summary>
        private void HandleProperties()
        {          
            // Assigning through the properties rather than the fields raises change notifications
            // so bound controls update.
            Subject = NewMessage.Subject;

            Message = NewMessage.Message;
                          
            Time = NewMessage.Time;
        }

        /// <summary>
        /// This method updates the view.
        /// </summary>
        public void RefreshView()
        {
            //If no message available, close the app.
            if (NewMessage == null)
            {
                // Shutdown does not end this method, so the return keeps HandleProperties from
                // reading a null NewMessage.
                Application.Current.Shutdown();
                return;
            }

            // Calling RefreshView again re-applies the same loaded message and collapses any open
            // compose panel.
            HandleProperties();
            //Collapse the compose email section.
            HideComposeMail();
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                OnPropertyChanged("Subject");
            }
        }

      
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }
              

        public string Time
        {
            get { return _time; }
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }

        public bool MessageEnabled
        {
            get { return _messageEnabled; }
            set
            {
                _messageEnabled = value;
                OnPropertyChanged("MessageEnabled");
            }
        }

        private void Close_Click(object sender, MouseButtonEventArgs e)
        {
            // Ends the whole application, not just this window.
            Application.Current.Shutdown();
        }

        private void Reply_Click(object sender, MouseButtonEventArgs e)
        {
            ShowComposeMail();
        }

        private void ShowComposeMail()
        {
            // Clearing first keeps text from an earlier reply out of the new one; the subject is
            // then copied unchanged.
            composeMailView.ClearMessage();
            composeMailView.subjectTextbox.Text = Subject;
            composeMailPanel.Visibility = Visibility.Visible;
            MessageEnabled = false; //Diable the old message views.
        }

        private void HideComposeMail()
        {          
            composeMailPanel.Visibility = Visibility.Collapsed;
            MessageEnabled = true; //Enable the old message views.
        }

        /// <summary>
        /// Handles the compose view's exit event by restoring the message view.
        /// </summary>
        private void CloseComposeMail_Click(object sender, ExitEventArgs e)
        {
            HideComposeMail();
        }
    }
}
