using System.Windows;

namespace WelrevanMessage
{
    /// <summary>
    /// Started as "WelrevanMessage &lt;message id&gt;"; the main window shows that stored message.
    /// </summary>
    public partial class App : Application
    {
        public string MessageID { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            {
                MessageID = e.Args[0];
            }
            base.OnStartup(e);
        }
    }
}
