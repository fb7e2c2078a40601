/*
 * Hosts the panel for importing, exporting and resetting settings. Import and export each open an
 * ExportSettingsView in ImportExportDialog with the chosen mode. ImportExport takes a path and
 * mode, runs ImportSettings or ExportSettings, and clears the dialog. Reset shows a confirmation
 * dialog, and ResetSettings swaps in freshly built settings on a background thread.
 * ImportExportPanelEnable and Loading are the shared busy state: ShowRing and HideRing flip them
 * together, and opening any dialog disables the panel until HideRing or CloseWarningMessageDialog
 * enables it again.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using Utility;
using Utility.Common;
using Utility.Enums;
using Utility.Settings;
using ElneRio.Utility;
using ElneRio.Views;
using LoggerdotNET;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for ImportExportSettings.xaml
    /// </summary>
    public partial class ImportExportSettings : UserControlBase
    {
        #region Member Variables
        /// <summary>
        /// Starts true; set false while a dialog or the loading ring is showing.
        /// </summary>
        private bool importExportPanelEnable = true;
        private bool _loading;
        #endregion
        #region Properties
        public bool ImportExportPanelEnable
        {
            get { return importExportPanelEnable; }
            set
            {
                importExportPanelEnable = value;
                OnPropertyChanged("ImportExportPanelEnable");
            }
        }

        public bool Loading
        {
            get { return _loading; }
            set
            {
                _loading = value;
                OnPropertyChanged("Loading");
            }
        }
        #endregion

        #region Constructor
        public ImportExportSettings()
        {
            InitializeComponent();
        }
        #endregion

        #region User Actions
        private void Back_Selected(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.SettingsView.CloseImportExportGrid();
        }

        private void ImportFile(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            // A new view is created on each click; CloseExportSettingsView removes it again by
            // clearing every child of the dialog.
            ImportExportDialog.Children.Add(new ExportSettingsView(ImportExportEnum.Import));
            this.ImportExportDialog.Visibility = System.Windows.Visibility.Visible;
        }

        private void ExportFile(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            ImportExportDialog.Children.Add(new ExportSettingsView(ImportExportEnum.Export));
            this.ImportExportDialog.Visibility = System.Windows.Visibility.Visible;
        }

        private void ResetSettings(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            resetSettingsDialog.Visibility = Visibility.Visible;

        }

        private void SettingsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection right away lets the same list entry be chosen again.
            ImportExportList.UnselectAll();
        }
        #endregion

        #region Member Methods
        public void CloseExportSettingsView()
        {
            ImportExportDialog.Children.Clear();
            ImportExportDialog.Visibility = System.Windows.Visibility.Hidden;
        }

        public void CloseWarningMessageDialog()
        {
            resetSettingsDialog.Visibility = Visibility.Hidden;
            ImportExportPanelEnable = true;
        }

        public void ImportExport(string path, ImportExportEnum type)
        {
            switch (type)
            {
                case ImportExportEnum.Import:
                    ImportSettings(path);
                    break;

                case ImportExportEnum.Export:
                    ExportSettings(path);
                    break;
            }
            // For an import this runs as soon as the server check has started, so the dialog
            // closes while the response is still pending.
            CloseExportSettingsView();
        }

        public void ResetSettings()
        {
            // Runs on its own thread, holding the ring visible for 3000 ms before building and
            // saving default settings and clearing the agent's stored data.
            new Thread(() =>
            {
                ShowRing();
                Thread.Sleep(3000);
                WelrevanSettings settings = new WelrevanSettings();
                settings.CheckSettings();
                MainWindow.mainWindow.SettingsView.welrevanService = settings.EnableWelrevan;
                MainWindow.mainWindow.WelrevanSettings = settings;
                SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                MainWindow.mainWindow.RefreshSettings();
                WelrevanAgentUtility.ClearAllData();
                HideRing();
            }).Start();
        }
        #endregion

        #region Private Methods
        private void ExportSettings(string path)
        {
            // The target folder must already exist; for example, C:\out\s.xml is accepted only if
            // C:\out exists.
            if (!string.IsNullOrWhiteSpace(path) && Directory.Exists(Path.GetDirectoryName(path)))
            {
                bool overrideFile = true;
                if (File.Exists(path))
                {
                    // Answering No skips the save without any further message.
                    overrideFile = (MessageBox.Show("File already exists." + "\n" + "Do you want to overwrite the existing file?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
                }

                if (overrideFile)
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings, path);
            }
            else
            {
                Toast.ShowToast("Invalid Path Location");
            }
            // Runs on every branch, so the panel is enabled again after an export attempt.
            HideRing();
        }

        private void ImportSettings(string path)
        {
            // When Load returns null, a generic error toast is shown and the panel is enabled
            // again.
            WelrevanSettings _settings = SettingsHelper.Load(path);
            if (_settings != null)
            {
                bool loadSettings = false;
                // Before the imported settings are applied, their server path is probed with a
                // 20-second timeout.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UtilityClass.GetServerPath(_settings, true));
                request.Timeout = 20000;
                request.KeepAlive = true;
                ShowRing();
                // The callback runs when the request completes or fails; loadSettings becomes true
                // only for an HTTP 200 response.
                request.BeginGetResponse(delegate (IAsyncResult result)
                {
                    try
                    {
                        if (result != null)
                        {
                            using (HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result))
                                loadSettings = response.StatusCode == HttpStatusCode.OK;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                    finally
                    {
                        // Any other outcome, such as an error status (EndGetResponse throws for
                        // those) or a timeout, leads to the prompt, and answering Yes imports
                        // anyway.
                        if (!loadSettings)
                        {
                            MessageBoxResult continueImport =  ShowServerErrorMessage();
                            loadSettings = (continueImport == MessageBoxResult.Yes);
                        }
                        if (loadSettings)
                            LoadNewSettings(_settings);
                        HideRing();
                    }

                }, null);
            }
            else
            {
                Toast.ShowToast("Error: Unknown");
                ImportExportPanelEnable = true;
            }
        }
       
        private MessageBoxResult ShowServerErrorMessage()
        {
            return MessageBox.Show("Unable to reach server." + "\n" + "Do you want to continue import settings?", "Error", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
        }

        private void LoadNewSettings(WelrevanSettings settings)
        {
            try
            {
                WelrevanAgentUtility.StartWelrevanService(false);
                // The imported DeviceID is discarded before the settings are stored.
                settings.DeviceID = string.Empty;
                MainWindow.mainWindow.WelrevanSettings = settings;
                SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                MainWindow.mainWindow.SettingsView.welrevanService = settings.EnableWelrevan;
                // LoadMainView goes through the dispatcher because this method is called from the
                // request callback rather than from the UI thread.
                Dispatcher.BeginInvoke((Action)delegate ()
                {
                    LoadMainView();
                });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void LoadMainView()
        {
            MainWindow.mainWindow.importExport.Visibility = Visibility.Hidden;
            MainWindow.mainWindow.CloseSettings();
        }

        public void ShowRing()
        {
            ImportExportPanelEnable = false;
            Loading = true;
        }

        public void HideRing()
        {
            ImportExportPanelEnable = true;
            Loading = false;
        }
        #endregion
    }
}
