/*
 * Runs the change-password form in settings. It checks the old password against the stored one and
 * checks that the new password matches its confirmation. It then stores the new password
 * encrypted, or empty, in MainWindow's shared settings, saves them and closes the panel. All three
 * boxes are cleared after every OK click, whether or not the change succeeded.
 */
using System;
using System.Windows;
using UIUtility.Controls;
using Utility.Settings;

namespace ElneRio.Views
{
    public partial class ChangePasswordView : UserControlBase
    {
        public ChangePasswordView()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            String password = null;
            // If decryption throws, the stored value is compared as it is, so a password saved
            // without encryption still matches.
            try
            {
                password = global::Utility.Common.MD5.DecryptString(MainWindow.mainWindow.WelrevanSettings.Password, "ENCRYPTION_KEY_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                password = MainWindow.mainWindow.WelrevanSettings.Password;
            }
            // string.Equals is an ordinal, case-sensitive comparison.
            if (this.oldPassword.Password.Equals(password))
            {
                if (this.newPassword.Password.Equals(this.confirmation.Password))
                {
                    // An empty new password is stored as an empty string instead of being
                    // encrypted, which removes the password.
                    if (String.IsNullOrEmpty(newPassword.Password))
                    {
                        MainWindow.mainWindow.WelrevanSettings.Password = String.Empty;
                    }
                    else
                    {
                        MainWindow.mainWindow.WelrevanSettings.Password = global::Utility.Common.MD5.EncryptString(this.newPassword.Password, "ENCRYPTION_KEY_PLACEHOLDER");
                    }
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                    MessageBox.Show("New password saved successfully", "Change password", MessageBoxButton.OK, MessageBoxImage.Information);
                    MainWindow.mainWindow.SettingsView.CloseChangePasswordPanel();
                }
                else
                {
                    MessageBox.Show("Password don't match", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("Old Password does not match the existing password", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs after all three outcomes: saved, mismatch and wrong old password.
            ClearTextBox();
        }

        public void ClearTextBox()
        {
            oldPassword.Password = String.Empty;
            newPassword.Password = String.Empty;
            confirmation.Password = String.Empty;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the panel without saving and without clearing the boxes.
            MainWindow.mainWindow.SettingsView.CloseChangePasswordPanel();
        }
    }
}
