/*
 * Provides a single dialog for both importing and exporting settings. The ImportExportEnum passed
 * to the constructor sets the heading and decides which file dialog Browse opens. OK hands the
 * chosen path and type to MainWindow's ImportExportView, which does the actual import or export.
 * Heading and DefaultPath raise property-change notifications for binding.
 */
using System;
using System.Windows;
using UIUtility.Controls;
using Utility.Enums;
using Microsoft.Win32;

namespace ElneRio.Views
{
    public partial class ExportSettingsView : UserControlBase
    {
        private ImportExportEnum _dialogType;
        private string _heading;
        private string defaultPath;

        public ExportSettingsView(ImportExportEnum type)
        {
            InitializeComponent();
            // DialogType must be set before InitValues, whose switch reads it.
            DialogType = type;
            InitValues();
        }
        private void InitValues()
        {
            switch (DialogType)
            {
                case ImportExportEnum.Import:
                    Heading = "Import From File";
                    break;
                case ImportExportEnum.Export:
                    Heading = "Export To File";
                    break;
            }
            // Set for both types; the Browse dialogs use their own initial directory and do not
            // read it.
            DefaultPath = "C:\\Users\\WelrevanSettings.settings";
        }

        /// <summary>
        /// Raises no change notification; it is only set in the constructor.
        /// </summary>
        public ImportExportEnum DialogType
        {
            get { return _dialogType; }
            set { _dialogType = value; }
        }

        public string Heading
        {
            get { return _heading; }
            set { _heading = value; OnPropertyChanged("Heading"); }
        }

        public string DefaultPath
        {
            get { return defaultPath; }
            set { defaultPath = value; OnPropertyChanged("DefaultPath"); }
        }

        void SaveFileDialog()
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Welrevan Settings(.settings)|*.settings";
            saveFileDialog.InitialDirectory = @"C:\Users";
            var result = saveFileDialog.ShowDialog();

            // SafeFileName is only the name part, but the full FileName path is what goes into the
            // box.
            if (result == true && !String.IsNullOrWhiteSpace(saveFileDialog.SafeFileName))
                this.exportPath.Text = saveFileDialog.FileName;
        }

        void OpenFileDialog()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Welrevan Settings(.settings)|*.settings";
            openFileDialog.InitialDirectory = @"C:\Users";
            var result = openFileDialog.ShowDialog();

            // Cancelling the dialog leaves result not true, so the box keeps its previous text.
            if (result == true && !String.IsNullOrWhiteSpace(openFileDialog.FileName))
                this.exportPath.Text = openFileDialog.FileName;
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            switch (DialogType)
            {
                case ImportExportEnum.Import:
                    OpenFileDialog();
                    break;
                case ImportExportEnum.Export:
                    SaveFileDialog();
                    break;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The box text is passed as it is, so a typed or empty path also reaches ImportExport.
            MainWindow.mainWindow.ImportExportView.ImportExport(exportPath.Text, DialogType);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            var importExportSettings = MainWindow.mainWindow.ImportExportView;
            // Re-enables the parent panel before closing this view.
            importExportSettings.ImportExportPanelEnable = true;
            importExportSettings.CloseExportSettingsView();
        }
    }
}
