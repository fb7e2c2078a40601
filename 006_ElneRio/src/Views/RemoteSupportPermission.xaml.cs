/*
 * Popup for choosing the remote support permission: Allow, Deny or Prompt. On construction, the
 * entry that matches the saved RSPermission is marked selected. Setting SelectedItem saves the
 * choice to the shared settings, tells the IPC pipe to refresh, and closes the popup. Cancel only
 * closes it, giving the privacy grid back its full opacity and input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utility;
using Utility.Common;
using Utility.Enums;
using Utility.IPC;
using Utility.Model;
using Utility.Settings;

namespace ElneRio.Views
{
    public partial class RemoteSupportPermission : UIUtility.Controls.UserControlBase
    {
        #region Members
        private RSPermissionModel _selectedItem;
        private readonly List<RSPermissionModel> _permissions = new List<RSPermissionModel>
        {
            new RSPermissionModel("Allow", RSPermission.Allow),
            new RSPermissionModel("Deny", RSPermission.Deny),
            new RSPermissionModel("Prompt", RSPermission.Prompt)
        };
        private RelayCommand _cancel;
        #endregion

        #region Properties
        public RSPermissionModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");
                // Runs on every set, including null; the popup is closed in both cases, so any
                // selection change ends the popup.
                SaveSelection();
            }
        }

        public List<RSPermissionModel> Permissions
        {
            get { return _permissions; }
        }
        #endregion

        #region Commands
        public ICommand Cancel
        {
            get
            {
                // Created on first access and then reused.
                if (_cancel == null) _cancel = new RelayCommand(param => OnCancel());
                return _cancel;
            }
        }
        #endregion

        #region Action Handlers
        public RemoteSupportPermission()
        {
            InitializeComponent();
            SetCurrentSelection();
        }
        #endregion

        #region Initialization
        private void SetCurrentSelection()
        {
            var settings = MainWindow.mainWindow.WelrevanSettings;
            if (settings != null)
            {
                var selectedModel =
                    Permissions.Where(x => x.RSPermission == settings.RSPermission).FirstOrDefault();

                // Marks the model itself rather than assigning SelectedItem, so SaveSelection is
                // not called directly during construction.
                if (selectedModel != null)
                    selectedModel.IsSelected = true;
            }
        }

        private void SaveSelection()
        {
            var settings = MainWindow.mainWindow.WelrevanSettings;
            if (SelectedItem != null && settings != null)
            {
                settings.RSPermission = SelectedItem.RSPermission;
                SettingsHelper.Save(settings);
                // Sent only after the settings file has been saved.
                Pipe.RefreshSettings();
            }
            CloseRSPermissionPopup();
        }

        private void CloseRSPermissionPopup()
        {
            var permissionView = MainWindow.mainWindow.UserPrivacyView;
            Grid grid = permissionView.UserPrivacyGrid;
            grid.Opacity = 1.0;
            grid.IsEnabled = true;
            // The popup is hidden only after the underlying grid is usable again.
            permissionView.RSPermissionPanel.Visibility = Visibility.Hidden;
        }

        private void OnCancel()
        {
            CloseRSPermissionPopup();
        }
        #endregion
    }
}
