/*
 * Starts a single-instance WPF agent. Main creates the App, logs unhandled dispatcher exceptions,
 * then acts on the command-line arguments. "/uninstall" unblocks mobile data and skips everything
 * else. "-forcestart" and "-silent" enable and start the Windows service without running the UI.
 * Otherwise a named global mutex decides the role: the first instance opens a named-pipe endpoint
 * and runs the message loop, while a later instance tries to bring the existing window forward and
 * then shuts down.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using LoggerdotNET;
using Utility.Common;
using Utility.Interfaces;
using Utility.Settings;
using ElneRio.IPC;
using ElneRio.Utility;

namespace ElneRio
{
    public partial class App : Application
    {
        /// <summary>
        /// Held for the life of the process so that later launches find the mutex already created;
        /// it is set to null when this instance is not the first.
        /// </summary>
        public static Mutex welrevanAgentMutex;
        public static IntPtr welrevanAgentWindowHandle = IntPtr.Zero;

        private App()
        {
            InitializeComponent();
        }

        [STAThread]
        private static void Main(string[] args)
        {
            // Constructing the App sets Application.Current, which the following lines and
            // CheckMutex rely on.
            new App();
            Current.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            CheckArgs(args);
        }

        private static void CheckArgs(string[] args)
        {
            // Uninstall handling runs first, and CheckMutex returns early for the same argument,
            // so an uninstall run never creates the mutex or the UI.
            CheckUninstall(args);
            CheckMutex(args);
        }

        private static void CheckUninstall(string[] args)
        {
            try
            {
                if (args != null && args.Contains("/uninstall"))
                    global::Utility.UtilityClass.UnblockMobileData();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private static void CheckMutex(string[] args)
        {
            if (args == null || args.Contains("/uninstall"))
                return;

            bool forceStart = args.Contains("-forcestart");
            bool silent = args.Contains("-silent");
            bool createdNew;
            // Requests initial ownership; createdNew is true only when no other process had
            // already created a mutex with this name.
            welrevanAgentMutex = new Mutex(true, "Global\\WelrevanAgentMutex", out createdNew);

            // Force start acts whatever createdNew is, and returns without calling Run, so Main
            // ends after the service is started.
            if (forceStart)
            {
                WelrevanSettings settings = SettingsHelper.Load();
                settings.EnableWelrevan = true;
                SettingsHelper.Save(settings);
                WelrevanAgentUtility.StartWelrevanService(true);
                return;
            }

            if (silent)
            {
                CheckWelrevanStatus(SettingsHelper.Load(), args);
                return;
            }

            // Only the first instance opens the pipe and enters the message loop; Run blocks until
            // the application shuts down.
            if (createdNew)
            {
                InitPipe();
                Current.Run();
                return;
            }

            welrevanAgentWindowHandle = Win32.FindWindow(null, "Welrevan Agent");
            // The error box appears only when the running window cannot be found by its title or
            // cannot be brought to the foreground.
            if (welrevanAgentWindowHandle == IntPtr.Zero || !Win32.SetForegroundWindow(welrevanAgentWindowHandle))
            {
                Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("Welrevan Agent is already running.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }));
            }

            welrevanAgentMutex = null;
            Current.Shutdown();
        }

        private static void CheckWelrevanStatus(WelrevanSettings settings, string[] args)
        {
            // Expects exactly two arguments, such as "-silent true"; args[1] is parsed with
            // bool.TryParse, and unparsable text leaves enable false. For example, "-silent false"
            // still starts the service when EnableWelrevan is already true.
            if (args.Length == 2)
            {
                bool enable = false;
                bool.TryParse(args[1], out enable);
                if (settings != null && (settings.EnableWelrevan || enable))
                {
                    settings.EnableWelrevan = true;
                    SettingsHelper.Save(settings);
                    WelrevanAgentUtility.StartWelrevanService(true);
                }
            }
        }

        private static void InitPipe()
        {
            // The host is opened on its own thread so opening it does not hold up Current.Run;
            // incoming calls are not on the UI thread, which is why AgentCallback marshals UI work
            // to the dispatcher.
            new Thread(() =>
            {
                ServiceHost serviceHost = new ServiceHost(typeof(AgentCallback));
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                serviceHost.AddServiceEndpoint(typeof(IAgent), binding, "net.pipe://localhost/selriren/nixui");
                serviceHost.Open();
            }).Start();
        }

        /// <summary>
        /// Only logs; e.Handled stays false, so WPF still treats the exception as unhandled.
        /// </summary>
        private static void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.LogException(e.Exception);
        }
    }
}
