/*
 * Lets the user enter a new server path. OK stores the trimmed text in the main window's settings
 * and saves them through SettingsHelper, and it skips both steps when the text is blank. Cancel
 * does not touch the settings. Both buttons close the view through SettingsView.exitServerPath,
 * and OK reaches that call from a finally block even when saving throws, after the exception is
 * logged.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Utility.Settings;

using LoggerdotNET;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for ServerPath.xaml
    /// </summary>
    public partial class ServerPath : UIUtility.Controls.UserControlBase
    {
        private string _currentServerPath = "";
        public string currentServerPath
        {
            get { return _currentServerPath; }
            set
            {
                _currentServerPath = value;
                OnPropertyChanged("currentServerPath");
            }
        }

        public ServerPath()
        {
            InitializeComponent();
        }

        private void Button_OK(object sender, RoutedEventArgs e)
        {
            try
            {
                // The property receives the untrimmed text, while the setting is trimmed. For
                // example, "  srv " is notified as "  srv " but saved as "srv".
                currentServerPath = NewServerPath.Text;

                if (NewServerPath.Text.Trim() != string.Empty)
                {
                    MainWindow.mainWindow.WelrevanSettings.ServerPath = NewServerPath.Text.Trim();
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings, null);
                }
            }
            catch (Exception except)
            {
                Logger.LogException(except);
            }
            finally
            {
                // Running in finally means the view closes on success, on blank input, and after a
                // logged exception.
                MainWindow.mainWindow.SettingsView.exitServerPath();
            }
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.SettingsView.exitServerPath();
        }
    }
}
