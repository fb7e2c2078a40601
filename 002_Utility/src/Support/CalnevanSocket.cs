/*
 * A WebSocket4Net client socket whose two constructors pass every argument straight to the base
 * WebSocket, adding one helper that sends a UTF-8 text header, followed by optional raw bytes, as
 * a single binary message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Text;
using WebSocket4Net;

namespace Utility.Support
{
    public class CalnevanSocket : WebSocket
    {
        public CalnevanSocket(string uri, string subProtocol, WebSocketVersion version) : base(uri, subProtocol, version) { }

        public CalnevanSocket(string uri, string subProtocol = "", List<KeyValuePair<string, string>> cookies = null, List<KeyValuePair<string, string>> customHeaderItems = null,
            string userAgent = "", string origin = "", WebSocketVersion version = WebSocketVersion.None,
            EndPoint httpConnectProxy = null, SslProtocols sslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12)
            : base(uri, subProtocol, cookies, customHeaderItems, userAgent, origin, version, httpConnectProxy, sslProtocols)
        { }

        /// <summary>
        /// Joins the message bytes and binData into one array, so the receiver gets the text and
        /// payload in one frame rather than two.
        /// </summary>
        public void SendData(string message, byte[] binData = null)
        {
            byte[] data = null;
            // A null, empty or whitespace message sends nothing at all, even when binData holds
            // bytes.
            if (!string.IsNullOrWhiteSpace(message))
            {
                data = Encoding.UTF8.GetBytes(message);
                if (binData != null)
                {
                    data = data.Concat(binData).ToArray();
                }
                Send(data, 0, data.Length);
            }
        }
    }
}
