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

                string text = "";
                for (int i = 0; i < 100 && !text.Contains("first line"); i++)
                {
                    Thread.Sleep(50);
                    text = File.Exists(path) ? File.ReadAllText(path) : "";
                }
                Assert.Contains("first line", text);
            }
        }
    }
}
