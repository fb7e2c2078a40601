/*
 * Asks the user to confirm clearing the stored device ID. OK sets DeviceID to an empty string on
 * the main window's settings object, and Cancel leaves it unchanged. Both buttons then ask the
 * settings view to close this view. Each set of currentDeviceId raises a change notification so
 * bound controls can refresh.
 */
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for ClearDeviceIdView.xaml
    /// </summary>
    public partial class ClearDeviceIdView : UIUtility.Controls.UserControlBase
    {
        private string _currentDeviceId = "";
        public string currentDeviceId
        {
            get { return _currentDeviceId; }
            set
            {
                _currentDeviceId = value;
                OnPropertyChanged("currentDeviceId");
            }
        }

        public ClearDeviceIdView()
        {
            InitializeComponent();
        }

        private void Button_OK(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.WelrevanSettings.DeviceID = "";
            MainWindow.mainWindow.SettingsView.CloseClearDeviceIdView();
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.SettingsView.CloseClearDeviceIdView();
        }
    }
}
