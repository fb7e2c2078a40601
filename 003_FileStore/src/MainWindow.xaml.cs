using System.IO;
using System.Windows;
using FileStore.Common;
using Utility.Serializer;

namespace FileStore
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The server settings of the paired client, which the request builders read.
        /// </summary>
        public static WelrevanSettings WelrevanSettings { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            // Without a saved file the settings are empty, and the builders return null.
            string settingsPath = Path.Combine(ApplicationConstants.DefaultFolderPath, ApplicationConstants.WelrevanServerSettings);
            WelrevanSettings = File.Exists(settingsPath) ? ObjectXMLSerializer<WelrevanSettings>.Load(settingsPath, true) : new WelrevanSettings();
        }
    }
}
