/*
 * Window that shows the system Information icon beside its XAML content. The constructor converts
 * the GDI icon handle into a WPF BitmapSource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using ElneRio;

namespace ElneRio.Views
{
    /// <summary>
    /// Interaction logic for LoadingView.xaml
    /// </summary>
    public partial class LoadingView : Window
    {
        public LoadingView()
        {
            InitializeComponent();
            // Int32Rect.Empty takes the whole icon, and empty size options keep the icon's own
            // size.
            BitmapSource info = Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Information.Handle,
            System.Windows.Int32Rect.Empty,
            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

            informationIcon.Source = info;
        }
    }
}
