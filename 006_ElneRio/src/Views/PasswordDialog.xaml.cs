/*
 * Guards the settings view with the stored password. OK decrypts the saved password and compares
 * it exactly with the typed text. A match opens settings and a mismatch shows an error; both close
 * the dialog and, like Cancel, clear the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public partial class PasswordDialog : UIUtility.Controls.UserControlBase
    {
        public PasswordDialog()
        {
            InitializeComponent();
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            // Decryption runs on every click, before the typed text is checked.
            string settingsPwd = global::Utility.Common.MD5.DecryptString(MainWindow.mainWindow.WelrevanSettings.Password, "ENCRYPTION_KEY_PLACEHOLDER");
            // With an empty box the click does nothing and the dialog stays open.
            if (!string.IsNullOrEmpty(txtPassword.Password))
            {
                if (settingsPwd.Equals(txtPassword.Password))
                {
                    MainWindow.mainWindow.ClosePasswordDialogPanel();
                    MainWindow.mainWindow.InitSettingsView();
                    ClearPasswordBox();
                }
                else
                {
                    MainWindow.mainWindow.ClosePasswordDialogPanel();
                    ClearPasswordBox();
                    MessageBox.Show("Incorrect password", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ClosePasswordDialogPanel();
            ClearPasswordBox();
        }

        private void ClearPasswordBox()
        {
            txtPassword.Password = string.Empty;
        }
    }
}
