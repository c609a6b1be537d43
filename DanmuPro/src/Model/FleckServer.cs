/*
 * Runs a single local WebSocket server that pushes encrypted JSON to every connected client. The
 * first call to Instance builds the server, gets a key from AppBLL.RandomKey, derives a 16-byte
 * working key from it and starts the server. Each new client first receives the raw generated key.
 * SendWebSocket then sends bytes encrypted by sms4 with the derived key to all open sockets. The
 * open sockets live in one list, guarded by its own lock and copied before any send.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Encryption;
using DanmuPro.Model.Storage;
using Fleck;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DanmuPro.Model
{
    public class FleckServer
    {
        private readonly string LOCATION = string.Format(Encrypt.TEXT("ws://127.0.0.1:{0}"), WSPortStorage.Instance().Port);
        private static FleckServer fleckServer;
        private SMS4 sms4;
        private byte[] generatedKey;
        private byte[] practicalKey;
        private WebSocketServer server;
        private List<IWebSocketConnection> allSockets;
        
        public static FleckServer Instance()
        {
            if (fleckServer == null)
            {
                fleckServer = new FleckServer();
            }
            return fleckServer;
        }

        //初始化并开启服务
        private FleckServer()
        {
            sms4 = new SMS4();
            generatedKey = AppBLL.RandomKey();
            // Must run after generatedKey is set, since GetPracticalKey reads that field.
            practicalKey = GetPracticalKey();
            string localIp = Network.GetAddressIP();
            server = new WebSocketServer(LOCATION);
            ConsoleBLL.WriteLine(string.Format("Start: {0}", LOCATION), ConsoleColor.White);
            allSockets = new List<IWebSocketConnection>();
            StartFleck();
        }

        /// <summary>
        /// Takes the bytes after the first 8 as a block and copies 16 of them, starting at position
        /// (block[16] + 16) mod block length and wrapping around. The generated key must therefore
        /// have at least 25 bytes. For example, with a 32-byte key the block has 24 bytes; if
        /// block[16] is 5, the start is 21, so the result is block bytes 21, 22 and 23, then 0
        /// through 12.
        /// </summary>
        private byte[] GetPracticalKey()
        {
            byte[] practicalKey = new byte[16];//加密key
            byte[] newKey = generatedKey.Skip(8).ToArray();
            int keyBlock = newKey.Length;//尾块大小
            int keyOffset = newKey[16] + 16;//生成一个偏移
            for (int i = 0; i < practicalKey.Length; i++)
            {
                int element = (i + keyOffset) % keyBlock;
                practicalKey[i] = newKey[element];
            }
            return practicalKey;
        }

        //启动服务
        private void StartFleck()
        {
            Fleck.FleckLog.Level = LogLevel.Debug;
            server.Start(socket =>
            {
                socket.OnOpen = () =>
                {
                    ConsoleBLL.LogInfo(string.Format("{0} Opened!", LOCATION));
                    lock (allSockets) allSockets.Add(socket);
                    socket.Send(generatedKey);
                    //OBS推送回退模式，重新发送缓存的显示状态
                    WebServerBLL.ResetOBSShowlist();
                };

                socket.OnClose = () =>
                {
                    ConsoleBLL.LogWraning(string.Format("{0} Closed!", LOCATION));
                    lock (allSockets) allSockets.Remove(socket);
                };

                socket.OnMessage = message =>
                {
                    ConsoleBLL.LogInfo(string.Format("{0}", message));
                    Array.ForEach(SnapshotSockets(), s => s.Send("Echo: " + message));
                };
            });
        }
        #region WebSocket
        //发送消息
        public void SendWebSocket(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            //SMS4加密
            byte[] sms4Json = SMSEncrypt(json);
            foreach (var socket in SnapshotSockets())
            {
                socket.Send(sms4Json);
            }
        }

        private byte[] SMSEncrypt(string originalMessage)
        {
            byte[] plainText = Encoding.UTF8.GetBytes(originalMessage);//明文格式01
            return sms4.Encrypt(plainText, practicalKey);//密文
        }

        /// <summary>
        /// Copies the list under the lock so that sends run without holding it, and a socket
        /// opening or closing mid-send can't disturb the loop.
        /// </summary>
        private IWebSocketConnection[] SnapshotSockets()
        {
            lock (allSockets)
            {
                return allSockets.ToArray();
            }
        }
        #endregion
    }
}
