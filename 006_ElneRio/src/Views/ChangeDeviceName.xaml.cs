/*
 * Edits the device name kept in the shared settings, taking it from the machine name, the first
 * MAC address or manual entry. Setting DeviceNameSelection runs HandleDeviceNameSelection, which
 * fills DeviceName from that source and locks or unlocks the text box. LoadView seeds the
 * selection from the saved NameType. Clicking Set writes both the source and the trimmed name
 * back, saves them, pushes the name to the settings view and closes the panel.
 */
using System;
using System.Linq;
using System.Windows;
using UIUtility.Controls;
using Utility;
using Utility.Common;
using Utility.Enums;
using Utility.Settings;

namespace ElneRio.Views
{
    public partial class ChangeDeviceName : UIUtility.Controls.UserControlBase
    {

        public ChangeDeviceName()
        {
            InitializeComponent();
            // Binds the XAML to this control's own properties.
            DataContext = this;

        }
        private string deviceName;
        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }
        private DeviceNameType deviceNameSelection;
        public DeviceNameType DeviceNameSelection
        {
            get { return deviceNameSelection; }
            set
            {
                deviceNameSelection = value;
                // Runs before the change notification, so DeviceName and DeviceNameReadOnly
                // already hold their new values when bindings react to the new selection.
                HandleDeviceNameSelection(value);
                OnPropertyChanged("DeviceNameSelection");
            }
        }
        private bool deviceNameEnable;
        public bool DeviceNameEnable
        {
            get { return deviceNameEnable; }
            set
            {
                deviceNameEnable = value;
                OnPropertyChanged("DeviceNameEnable");
            }
        }
        private bool deviceNameReadOnly;
        public bool DeviceNameReadOnly
        {
            get { return deviceNameReadOnly; }
            set
            {
                deviceNameReadOnly = value;
                OnPropertyChanged("DeviceNameReadOnly");
            }
        }
        private void HandleDeviceNameSelection(DeviceNameType deviceNameType)
        {
            switch (deviceNameType)
            {
                case DeviceNameType.MachineName:
                    {
                        DeviceNameReadOnly = true;
                        DeviceName = Environment.MachineName;
                    }
                    break;
                case DeviceNameType.MacAddress:
                    {
                        DeviceNameReadOnly = true;
                        // Only the first MAC address is used; if none is returned, DeviceName
                        // keeps whatever value it had before.
                        var macDetails = AssetTrackingInfo.GetMacAddresses().FirstOrDefault();
                        if (macDetails != null)
                            DeviceName = macDetails.MacAddress;
                    }
                    break;
                case DeviceNameType.Manual:
                    {
                        DeviceNameReadOnly = false;
                        if (MainWindow.mainWindow != null && MainWindow.mainWindow.WelrevanSettings != null)
                        {
                            // Manual mode restores the saved name, so switching back to it drops
                            // any machine name or MAC address shown a moment before.
                            DeviceName = MainWindow.mainWindow.WelrevanSettings.DeviceName;
                        }
                    }
                    break;
                default:
                    break;
            }
            return;
        }
        public void LoadView()
        {
            // Without a saved NameType the selection is not set from here, so
            // HandleDeviceNameSelection does not run and DeviceName keeps its current value.
            if (MainWindow.mainWindow.WelrevanSettings.NameType.HasValue)
                DeviceNameSelection = MainWindow.mainWindow.WelrevanSettings.NameType.Value;
        }
        private void SetDeviceName_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(DeviceName))
            {
                Toast.ShowToast("Enter Device Name");
            }
            else
            {
                MainWindow.mainWindow.WelrevanSettings.NameType = DeviceNameSelection;
                MainWindow.mainWindow.WelrevanSettings.DeviceName = DeviceName.Trim();
                if (!string.IsNullOrWhiteSpace(MainWindow.mainWindow.WelrevanSettings.DeviceName))
                {
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                    MainWindow.mainWindow.SettingsView.DeviceName = MainWindow.mainWindow.WelrevanSettings.DeviceName;
                    // The panel closes only after a save; a blank name shows a toast and leaves it
                    // open.
                    MainWindow.mainWindow.SettingsView.exitChangeDeviceName();
                }
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.SettingsView.exitChangeDeviceName();
        }
    }
}
