/*
 * Lets the user enter a new account ID and then looks up the matching DNS server path for it.
 * Button_OK stores the ID as the customer ID in the shared settings and clears the device ID. It
 * then awaits the lookup while LoadingDNS and ButtonHitVisible show the busy state, and passes the
 * response to SetServerPath. SetServerPath saves and applies a server path only when the response
 * holds a non-empty DNS value. Both buttons end by closing the account ID panel in the settings
 * view.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Xml.Linq;
using UIUtility.Controls;
using Utility;
using Utility.Settings;
using ElneRio.Utility;
using ElneRio.Views;

namespace ElneRio.Views
{
    public partial class AccountID : UIUtility.Controls.UserControlBase
    {
        #region Constructor

        public AccountID()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        string _currentAccountID = "";
        public string CurrentAccountID
        {
            get { return _currentAccountID; }
            set
            {
                _currentAccountID = value;
                OnPropertyChanged("CurrentAccountID");
            }
        }

        bool _buttonHitVisible = true;
        public bool ButtonHitVisible
        {
            get { return _buttonHitVisible; }
            set
            {
                _buttonHitVisible = value;
                OnPropertyChanged("ButtonHitVisible");
            }
        }

        /// <summary>
        /// True only while the DNS lookup is awaited; it always changes together with
        /// ButtonHitVisible set to the opposite value.
        /// </summary>
        bool _loadingdns;
        public bool LoadingDNS
        {
            get { return _loadingdns; }
            set
            {
                _loadingdns = value;
                OnPropertyChanged("LoadingDNS");
            }
        }
        #endregion

        #region UserActions

        private async void Button_OK(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(NewAccountID.Text))
            {
                    // The ID is saved and the device ID cleared before the lookup, so the new
                    // customer ID stays stored even when no server path can be fetched.
                    MainWindow.mainWindow.WelrevanSettings.CustomerID = NewAccountID.Text;
                    MainWindow.mainWindow.WelrevanSettings.DeviceID = null;
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                    LoadingDNS = true;
                    ButtonHitVisible = false;
                    //Fetching DNS path
                    string result = await WelrevanAgentUtility.GetDNSPath(NewAccountID.Text);
                    SetServerPath(result);
                    LoadingDNS = false;
                    ButtonHitVisible = true;
            }
            // Runs whether or not an ID was entered; a blank or whitespace entry closes the panel
            // and changes nothing.
            MainWindow.mainWindow.SettingsView.CloseAccountIDPanel();
        }

        private void SetServerPath(string result)
        {
            bool success = false;
            if (!string.IsNullOrWhiteSpace(result))
            {
                // Reads the DNS child of the XML root; for example, a root holding <DNS>host</DNS>
                // gives "host", which becomes the new ServerPath.
                string dnsResult = XDocument.Parse(result).Root.Element("DNS").Value;
                if (!string.IsNullOrWhiteSpace(dnsResult))
                {
                    success = true;
                    MainWindow.mainWindow.WelrevanSettings.ServerPath = dnsResult;
                    SettingsHelper.Save(MainWindow.mainWindow.WelrevanSettings);
                    MainWindow.mainWindow.RefreshSettings();
                }
            }

            // One toast covers both an empty response and an empty DNS value.
            if (!success)
            {
                Toast.ShowToast(string.Format("Unable to fetch Server Path, please check the Account ID."));
            }
        }

        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.SettingsView.CloseAccountIDPanel();
        }
        #endregion
    }
}
