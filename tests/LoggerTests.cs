using System.IO;
using System.Threading;
using LoggerdotNET;
using Xunit;

namespace Welrevan.Tests
{
    [Collection("BASE_PATH")]
    public class LoggerTests
    {
        [Fact]
        public void MessageIsWrittenToTheSetLogFile()
        {
            using (var folder = new TempFolder())
            {
                string path = Path.Combine(folder.Path, "agent.log");
                Logger.SetFileStoreLogPath(path);
                Logger.LogMessage("first line");

                Assert.Contains("first line", WaitForLog(path, "first line"));
            }
        }

        /// <summary>
        /// The log is written on its own thread: waits up to five seconds for the text to appear.
        /// </summary>
        internal static string WaitForLog(string path, string expected)
        {
            string text = "";
            for (int i = 0; i < 100 && !text.Contains(expected); i++)
            {
                Thread.Sleep(50);
                text = File.Exists(path) ? File.ReadAllText(path) : "";
            }
            return text;
        }
    }
}
