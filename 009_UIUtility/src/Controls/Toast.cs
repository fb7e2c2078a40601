using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace UIUtility.Controls
{
    /// <summary>
    /// Shows a short text in a small top-most window that closes by itself.
    /// </summary>
    public static class Toast
    {
        private static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Safe to call from any thread: the window is made on the application's dispatcher.
        /// </summary>
        public static void ShowToast(string text)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var window = new Window
                {
                    Content = new TextBlock { Text = text, Margin = new Thickness(16, 10, 16, 10) },
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Topmost = true
                };
                var timer = new DispatcherTimer { Interval = ShowTime };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    window.Close();
                };
                window.Show();
                timer.Start();
            }));
        }
    }
}
