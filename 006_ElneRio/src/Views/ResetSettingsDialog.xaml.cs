/*
 * Confirmation dialog for resetting settings, acting on the main window's ImportExportView. OK
 * hides the dialog and enables the panel, then starts ResetSettings, whose loading ring disables
 * it again. Cancel only hides the dialog.
 */
using System.Windows;

namespace ElneRio.Views
{
    public partial class ResetSettingsDialog : UIUtility.Controls.UserControlBase
    {
        #region Constructor
        public ResetSettingsDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region User Actions
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            ImportExportSettings importExportSettings = MainWindow.mainWindow.ImportExportView;
            importExportSettings.CloseWarningMessageDialog();
            importExportSettings.ResetSettings();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseWarningMessageDialog();
        }
        #endregion
        #region Member Methods
        private void CloseWarningMessageDialog()
        {
            MainWindow.mainWindow.ImportExportView.CloseWarningMessageDialog();
        }
        #endregion
    }
}
