/*
 * Represents one browser WebSocket connection, with an id and a list of WebClient entries. Add
 * locks the list and ignores an entry whose PluginId is already present. Send pushes a binary
 * frame synchronously under its own lock, so concurrent callers on this connection never
 * interleave frames. Any send failure is swallowed, and the payload is logged afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;

namespace ViewMiddleware.Domain
{
    public class WebClientConnection
    {
        public String Id { get; private set; }
        public WebSocket WebSocket { get; private set; }
        public List<WebClient> WebClientList { get; private set; }
        private readonly object sendLock = new object();

        public WebClientConnection(string id, WebSocket webSocket)
        {
            this.Id = id;
            this.WebSocket = webSocket;
            this.WebClientList = new List<WebClient>();
        }

        public void Add(WebClient webClient)
        {
            lock (WebClientList)
            {
                if (WebClientList.FirstOrDefault(x => x.PluginId == webClient.PluginId) == null)
                {
                    WebClientList.Add(webClient);
                }
            }
        }


        public void Send(byte[] data)
        {
            lock (sendLock)
            {
                try
                {
                    // A WebSocket allows only one outstanding send at a time, so the call blocks
                    // on its result while the lock is held.
                    this.WebSocket.SendAsync(new ArraySegment<byte>(data, 0, data.Length), WebSocketMessageType.Binary, true, CancellationToken.None).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                }
            }
            // Logging runs outside the lock and also runs after a failed send.
            showLog(data);
        }


        private void showLog(byte[] data)
        {
            // The payload is read as a 4-byte length prefix followed by UTF-8 text. For example,
            // 05 00 00 00 68 65 6C 6C 6F is logged as hello. Fewer than 4 bytes makes ToInt32
            // throw.
            var dataLength = BitConverter.ToInt32(data, 0);
            var bytes = data.Skip(4).ToArray();
            var str = Encoding.UTF8.GetString(bytes);
            Console.ForegroundColor = ConsoleColor.DarkGreen;
            Console.WriteLine("Send to(" + this.Id + "):" + str);
            Console.ForegroundColor = ConsoleColor.Gray;
        }
    }
}
