using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Utility.Common;
using Utility.Enums;
using Utility.IPC;
using Utility.Job;
using Utility.Model;
using Utility.Support;
using Xunit;

namespace Welrevan.Tests
{
    public class LibraryJobsTests
    {
        [Fact]
        public void DeviceFactsUseTheWireForms()
        {
            Assert.Equal("1", AssetTrackingInfo.GetProtocol(true));
            Assert.Equal("0", AssetTrackingInfo.GetProtocol(false));
            foreach (var mac in AssetTrackingInfo.GetMacAddresses())
            {
                Assert.Matches("^([0-9A-F]{2}:){5}[0-9A-F]{2}$", mac.MacAddress);
            }
        }

        [Fact]
        public void PipeCallsReportAnUnreachableService()
        {
            Assert.False(Pipe.AddJob(new JobInfo { jobXml = "<Request/>", jobName = JobName.SENDMAIL }));
            Assert.Equal(ConnectionStatus.STOPPED, Pipe.GetDeviceStatus());
        }

        [Fact]
        public void LaunchProcessTellsWhetherAProcessStarted()
        {
            Assert.True(JobProcessor.LaunchProcess("/bin/true", null, true));
            Assert.False(JobProcessor.LaunchProcess("/nonexistent/welrevan-program", null, true));
        }
    
        [Fact]
        public void SocketSendsMessageAndDataAsOneBinaryFrameAndSkipsABlankMessage()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var socket = new CalnevanSocket(string.Format("ws://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port));
                var opened = new ManualResetEventSlim();
                socket.Opened += (sender, e) => opened.Set();
                socket.Open();

                using (var client = listener.AcceptTcpClient())
                {
                    client.ReceiveTimeout = 5000;
                    var stream = client.GetStream();
                    AnswerHandshake(stream);
                    Assert.True(opened.Wait(5000));

                    socket.SendData("  ", new byte[] { 9 });
                    socket.SendData("RS:HS", new byte[] { 0, 0, 0, 1 });

                    Assert.Equal(0x82, stream.ReadByte());
                    int length = stream.ReadByte() & 0x7F;
                    byte[] mask = ReadExactly(stream, 4);
                    byte[] payload = ReadExactly(stream, length).Select((b, i) => (byte)(b ^ mask[i % 4])).ToArray();
                    Assert.Equal(Encoding.UTF8.GetBytes("RS:HS").Concat(new byte[] { 0, 0, 0, 1 }), payload);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        private static void AnswerHandshake(NetworkStream stream)
        {
            var request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                request.Append((char)stream.ReadByte());
            }
            string key = Regex.Match(request.ToString(), "Sec-WebSocket-Key: *(\\S+)", RegexOptions.IgnoreCase).Groups[1].Value;
            string accept;
            using (var sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            }
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                Assert.True(n > 0);
                read += n;
            }
            return buffer;
        }
    }
}
