/*
 * Drives a WPF settings screen whose bound properties mirror the shared
 * MainWindow.mainWindow.WelrevanSettings object, with changes written back through
 * SettingsHelper.Save. The welrevanService flag gates editing: while it is true, most item
 * handlers show a toast and return without changing anything. Selecting the service item flips
 * that flag, disables the panel and shows Loading, then runs StartWelrevanService on a worker task
 * that re-enables the panel when it finishes. Sub-panels for device name, account ID, server path,
 * device ID and password open by setting SettingsPanelEnable to false, and their close or exit
 * methods turn it back on and reload the edited value from the settings. Back saves the settings,
 * calls Pipe.RefreshSettings and closes the screen.
 */
using System;
using System.Linq;
using Utility.IPC;
using Utility.Settings;
using Utility.Common;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;
using System.ServiceProcess;
using UIUtility.Controls;
using UIUtility;

namespace ElneRio.Views
{
    /// <summary>
    /// Logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UIUtility.Controls.UserControlBase
    {
        /// <summary>
        /// Created on the first read of ListView_WelrevanService and reused by every later read.
        /// </summary>
        RelayCommand _listViewWelrevanService;
        string _deviceName = "";
        bool _loading;
        /// <summary>
        /// Static, so every SettingsView instance shares it; it holds the CustomerID from when the
        /// account ID panel was opened, and CheckAccountId compares against it.
        /// </summary>
        private static string currentAccountId = "";
        string _macAddress;
        /// <summary>
        /// Backing store for welrevanService and the read-only WelrevanService wrapper.
        /// </summary>
        bool _value;
        bool _settingsPanelEnable = true;
        bool _useHttps ;
        bool _enableMailbox;
        string _accountId = "";        
        string _serverPath = "";
        string _deviceId = "";
        bool _enableUDID;

        public SettingsView()
        {
            InitializeComponent();
        }

        public bool WelrevanServiceInstalled
        {
            get  {
                    // Enumerates all installed services on every read and matches the name
                    // case-insensitively, so both colour properties below query the service list
                    // again each time they are evaluated.
                    return ServiceController.GetServices().Where(x =>x.ServiceName.Equals("WelrevanService", StringComparison.InvariantCultureIgnoreCase))
                    .FirstOrDefault() == null ? false : true;
            }
        }

        public string List_Service_Background
        {
            get {
                if (WelrevanServiceInstalled)
                {
                    // Background of the service item when WelrevanService is installed; grey is used
                    // otherwise.
                    return "#F0F8FF";
                }
                else
                {
                    return "#E0E0E0";
                }                
            }
        }

        /// <summary>
        /// Black text when the service is installed, an opaque grey otherwise, paired with
        /// List_Service_Background.
        /// </summary>
        public string List_Service_Text
        {
            get
            {
                if (WelrevanServiceInstalled)
                {
                    return "#000000";
                }
                else
                {
                    return "#FF808080";
                }
            }
        }

        public string DeviceName 
        { 
            get { return _deviceName; }
            set 
            { 
                _deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }
        public ICommand ListView_WelrevanService
        {
            get
            {
                if (_listViewWelrevanService == null)
                {
                    // The command parameter is ignored; each execution runs
                    // OnListViewWelrevanService.
                    _listViewWelrevanService = new RelayCommand(
                      (param) =>
                      {
                          OnListViewWelrevanService();
                          return;
                      });
                }
                return _listViewWelrevanService;
            }
        }

        public bool SettingsPanelEnable
        {
            get { return _settingsPanelEnable; }
            set {
                _settingsPanelEnable = value;
                OnPropertyChanged("SettingsPanelEnable");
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
        public string MacAddress
        {
            get { return _macAddress; }
            set
            {
                _macAddress = value;
                OnPropertyChanged("MacAddress");
            }
        }

        /// <summary>
        /// Raises "WelrevanService" rather than its own name, because the XAML binds the read-only
        /// WelrevanService wrapper.
        /// </summary>
        public bool welrevanService
        {
            get { return _value; }
            set { _value = value; 
                    OnPropertyChanged("WelrevanService");
            }
        }

        public bool WelrevanService
        {
            get { return welrevanService; }
        }
        public bool useHttps
        {
            get { return _useHttps; }
            // Each change is written straight into the shared settings and saved at once, so
            // toggling HTTPS persists even if the screen is never left through Back.
            set { 
                _useHttps = value;
                MainWindow.mainWindow.WelrevanSettings.UseHttps = value;
                SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                OnPropertyChanged("useHttps");
            }
        }
        public string AccountId
        {
            get { return _accountId; }
            set
            {
                _accountId = value;                
                OnPropertyChanged("AccountId");
            }
        }
        public string ServerPath
        {
            get { return _serverPath; }
            set
            {
                _serverPath = value;
                OnPropertyChanged("ServerPath");
            }
        }


        public bool EnableMailbox
        {
            get { return _enableMailbox; }
            // Unlike useHttps and EnableUDID, this setter does not save; the value reaches disk
            // only at a later SettingsHelper.Save, such as the one in Back_Selected.
            set {
                _enableMailbox = value;
                MainWindow.mainWindow.WelrevanSettings.EnableMailbox = value;
                OnPropertyChanged("EnableMailbox");
            }
        }

        public bool EnableUDID
        {
            get { return _enableUDID; }
            set
            {
                _enableUDID = value;
                MainWindow.mainWindow.WelrevanSettings.EnableUDID = value;
                SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                OnPropertyChanged("EnableUDID");
            }
        }

        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                _deviceId = value;
                OnPropertyChanged("DeviceId");
            }
        }

        public string AgentVersion
        {
            get { return NorsaVel.Settings.VersionClass.Version;  }
        }

        private void OnListViewWelrevanService()
        {
            // Flips the bound flag, then starts or stops the service off the UI thread; the panel
            // stays disabled until ApplyWelrevanServiceState is done.
            welrevanService = !WelrevanService;
            SettingsPanelEnable = false;
            Loading = true;
            System.Threading.Tasks.Task.Run(() => ApplyWelrevanServiceState());
        }


        /// <summary>
        /// Restores the SettingsView instance held by the main window, not necessarily this one,
        /// and undoes what ChangeDeviceName_Selected set: panel enabled, opacity 1 and the overlay
        /// collapsed.
        /// </summary>
        public void exitChangeDeviceName()
        {
            SettingsPanelEnable = true;
            MainWindow.mainWindow.SettingsView.SettingsMainPanel.Opacity = 1;
            MainWindow.mainWindow.SettingsView.changeDeviceName.Visibility = Visibility.Collapsed;
        }
        private void ChangeDeviceName_Selected(object sender, RoutedEventArgs e)
        {

            // Every editable setting is locked while WelrevanService is true; the toast is the only
            // feedback and nothing opens.
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

            SettingsPanelEnable = false;
            // Half opacity dims the list behind the overlay; each matching exit method sets it
            // back to 1.
            SettingsMainPanel.Opacity = 0.5;
            changeDeviceName.Visibility = Visibility.Visible;
            ChangeDeviceNameView.LoadView();
            return;
        }

        private void AccountID_Selected(object sender, RoutedEventArgs e)
        {         
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

            // Captured before the panel opens so CheckAccountId can later tell whether the
            // customer ID was changed.
            currentAccountId = MainWindow.mainWindow.WelrevanSettings.CustomerID;
            AccountIdView.CurrentAccountID = MainWindow.mainWindow.WelrevanSettings.CustomerID;
            AccountIdView.NewAccountID.Text = MainWindow.mainWindow.WelrevanSettings.CustomerID;
            ShowAccountIDPanel();
        }

        private void PasswordDialogSelected(object sender, RoutedEventArgs e)
        {
            // No service check here, so the password panel opens even while the service flag is
            // set.
            ShowChangePasswordPanel();
        }

        private void ServerPath_Selected(object sender, RoutedEventArgs e)
        {
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

           InitServerPathView();
            SettingsPanelEnable = false;
            SettingsMainPanel.Opacity = 0.5;
            serverPath.Visibility = Visibility.Visible;
        }




        /// <summary>
        /// No service check, and SettingsPanelEnable is left unchanged; CloseImportExportGrid only
        /// collapses the grid again.
        /// </summary>
        private void ImportExport_Selected(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.importExport.Visibility = Visibility.Visible;
        }
      

        private void DeviceID_Selected(object sender, RoutedEventArgs e)
        {
            // An empty or whitespace device ID returns silently, before the service check, so no
            // toast is shown in that case either.
            if (string.IsNullOrWhiteSpace(DeviceId))
                return;
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

            InitClearDeviceIdView();
            SettingsPanelEnable = false;
            SettingsMainPanel.Opacity = 0.5;
            clearDeviceId.Visibility = Visibility.Visible;
        }

        private void InitClearDeviceIdView()
        {
            ClearDeviceIdView.currentDeviceId = MainWindow.mainWindow.WelrevanSettings.DeviceID;
           
        }

        private void UseHttps_Selected(object sender, RoutedEventArgs e)
        {
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

            // Goes through the useHttps setter, which updates the shared settings and saves them.
            useHttps = !useHttps;
        }

        private void WindowsUDID_Selected(object sender, RoutedEventArgs e)
        {
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                return;
            }

            EnableUDID = !EnableUDID;
        }


        private void Back_Selected(object sender, RoutedEventArgs e)
        {
            // Saving first means the settings are on disk before Pipe.RefreshSettings is called
            // and the device name is refreshed.
            SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
            Pipe.RefreshSettings();           
            MainWindow.mainWindow.RefreshDeviceName();
            MainWindow.mainWindow.CloseSettings();
        }

        private void SettingsList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Clearing the selection after each pick lets the same item become selected again, so
            // its Selected handler fires on every click rather than only the first.
            SettingsList.UnselectAll();
        }        

        public void ShowChangePasswordPanel()
        {
            SettingsPanelEnable = false;
            ChangePasswordPanel.Visibility = Visibility.Visible;
        }
        public void CloseChangePasswordPanel()
        {
            SettingsPanelEnable = true;
            ChangePasswordPanel.Visibility = Visibility.Collapsed;
        }

        public void CloseImportExportGrid()
        {       
            MainWindow.mainWindow.importExport.Visibility = Visibility.Collapsed;
        }

        public void ShowAccountIDPanel()
        {
            // Unlike the other sub-panels, this does not dim SettingsMainPanel;
            // exitChangeAccountID still sets the opacity to 1.
            SettingsPanelEnable = false;
            AccountIdPanel.Visibility = Visibility.Visible;
        }

        public void CloseAccountIDPanel()
        {
            SettingsPanelEnable = true;
            AccountIdPanel.Visibility = Visibility.Collapsed;
            // Reloads the displayed value from the settings, so whatever the account panel stored
            // in CustomerID is what the list shows.
            AccountId = MainWindow.mainWindow.WelrevanSettings.CustomerID;
        }

        public void exitChangeAccountID()
        {           
            // Runs before the panel is hidden, so any device ID reset is already saved by the time
            // the list becomes usable again.
            CheckAccountId();
            SettingsPanelEnable = true;
            SettingsMainPanel.Opacity = 1;
            AccountIdPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void CheckAccountId()
        {
            if (MainWindow.mainWindow != null)
            {
                WelrevanSettings s = MainWindow.mainWindow.WelrevanSettings;
                // Only a changed customer ID clears the device ID. For example, opened with "A1"
                // and left as "A1": nothing happens; changed to "B2": DeviceID becomes "" in the
                // settings and in the bound property, and the settings are saved.
                if (!currentAccountId.Equals(s.CustomerID)) {
                    s.DeviceID = "";
                    DeviceId = s.DeviceID;
                    SettingsHelper.Save(s);
                }
            }
        }

        /// <summary>
        /// Passes the current flag to StartWelrevanService, then re-enables the panel and clears
        /// Loading.
        /// </summary>
        private void ApplyWelrevanServiceState()
        {
            // Runs on the task started by OnListViewWelrevanService and receives the already
            // flipped flag, so the value passed says whether the service should now run.
            ElneRio.Utility.WelrevanAgentUtility.StartWelrevanService(welrevanService);
            // Raised again after the call completes so bindings re-read the flag once the service
            // work is done.
            OnPropertyChanged("WelrevanService");
            SettingsPanelEnable = true;
            Loading = false;
        }

        public void InitServerPathView()
        {
            // Hands the current path to ServerPathView before the overlay becomes visible in
            // ServerPath_Selected.
            ServerPathView.currentServerPath = MainWindow.mainWindow.WelrevanSettings.ServerPath;
        }
        public void exitServerPath()
        {
            SettingsPanelEnable = true;
            SettingsMainPanel.Opacity = 1;
            serverPath.Visibility = System.Windows.Visibility.Collapsed;
            // Reloads the bound path from the settings, picking up whatever the server path view
            // stored.
            ServerPath = MainWindow.mainWindow.WelrevanSettings.ServerPath;
        }

        public void CloseClearDeviceIdView()
        {
            SettingsPanelEnable = true;
            SettingsMainPanel.Opacity = 1;
            clearDeviceId.Visibility = System.Windows.Visibility.Collapsed;
            // Re-reads DeviceID, which the clear view may have emptied, and saves the settings at
            // once.
            DeviceId = MainWindow.mainWindow.WelrevanSettings.DeviceID;
            SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
        }

        private void Mailbox_Selected(object sender, RoutedEventArgs e)
        {
            // No service check, so the mailbox option toggles even while the service flag is set.
            EnableMailbox = !EnableMailbox;
        }

        private void UseHttps_Click(object sender, RoutedEventArgs e)
        {
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                // While the service flag is set, useHttps is inverted a second time after the
                // click; the setter saves that value too.
                useHttps = !useHttps;
                return;
            }
        }

        private void EnableUDID_Click(object sender, RoutedEventArgs e)
        {
            if (WelrevanService == true)
            {
                Toast.ShowToast("Disable Welrevan Service to modify settings");
                // Same pattern as UseHttps_Click: the toast is shown and EnableUDID is inverted,
                // which also saves the settings through its setter.
                EnableUDID = !EnableUDID;
                return;
            }
        }

        private void UserPrivacy_Selected(object sender, RoutedEventArgs e)
        {
            // Opens the privacy overlay on the main window without checking the service flag or
            // disabling this panel.
            MainWindow.mainWindow.userPrivacy.Visibility = Visibility.Visible;
        }
    }
}
