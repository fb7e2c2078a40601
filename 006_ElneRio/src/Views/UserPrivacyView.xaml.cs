/*
 * Shows the privacy settings and lets each list entry act as a one-shot action: Back hides this
 * view on the main window, and the unattended remote support entry dims this view and shows a
 * permission panel on top.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for UserPrivacyView.xaml
    /// </summary>
    public partial class UserPrivacyView : UserControl
    {
        public UserPrivacyView()
        {
            InitializeComponent();
        }

        private void Back_Selected(object sender, RoutedEventArgs e)
        {
            // Hides this view through the static main window reference, which must already be set.
            MainWindow.mainWindow.userPrivacy.Visibility = Visibility.Collapsed;
        }

        private void Unattended_RS_Selected(object sender, RoutedEventArgs e)
        {
            OpenRSPermissionPopup();
        }

        private void OpenRSPermissionPopup()
        {
            Grid UserPrivacyGrid = this.UserPrivacyGrid;
            // Disabling and dimming the grid blocks input beneath the panel while it is shown.
            UserPrivacyGrid.IsEnabled = false;
            UserPrivacyGrid.Opacity = 0.5;

            Grid RSPermissionPanel = this.RSPermissionPanel;
            RSPermissionPanel.Visibility = Visibility.Visible;
            RemoteSupportPermission remoteSupportPermission = new RemoteSupportPermission();
            // Clearing first keeps a single permission control in the panel, even when it is
            // opened repeatedly.
            RSPermissionPanel.Children.Clear();
            RSPermissionPanel.Children.Add(remoteSupportPermission);
        }

        private void UserPrivacyList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection lets the same entry fire its Selected handler again on the
            // next click.
            UserPrivacyList.UnselectAll();
        }
    }
}
