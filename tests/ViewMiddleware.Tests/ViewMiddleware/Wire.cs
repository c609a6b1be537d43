using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace ViewMiddleware.Tests
{
    /// <summary>
    /// A plugin's side of the Calabash transport: 24-byte header, SM4 (ECB, PKCS7) body of JSON,
    /// with the key the serializer derives (Util.GetKey). It waits for the welcome before it sends, as a plugin does.
    /// </summary>
    public sealed class TcpPeer : IDisposable
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        static readonly byte[] key = Key();

        public TcpPeer(int port)
        {
            client = new TcpClient("127.0.0.1", port);
            stream = client.GetStream();
            stream.ReadTimeout = 10000;
            Receive(1001);
        }

        static byte[] Key()
        {
            string ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalabashTools", "pluginsinfo.ini");
            string info = File.Exists(ini) ? Regex.Match(File.ReadAllText(ini), @"info=[^\r\n]+").Value.Replace("info=", "") : "";
            string str = info + "{Calabash&" + Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return MD5.HashData(Encoding.Default.GetBytes(str));
        }

        static byte[] Sm4(bool encrypt, byte[] data)
        {
            var cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            cipher.Init(encrypt, new KeyParameter(key));
            return cipher.DoFinal(data);
        }

        public void Send(int code, object message)
        {
            byte[] body = Sm4(true, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message)));
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(24 + body.Length);
            w.Write((ulong)0);
            w.Write(code);
            w.Write((uint)0);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write(body);
            stream.Write(ms.ToArray());
        }

        /// <summary>Next packet: its type code and its JSON body.</summary>
        public (int code, JObject body) Receive()
        {
            byte[] head = ReadExactly(24);
            int length = BitConverter.ToInt32(head, 0);
            int code = BitConverter.ToInt32(head, 12);
            byte[] body = Sm4(false, ReadExactly(length - 24));
            return (code, JObject.Parse(Encoding.UTF8.GetString(body)));
        }

        /// <summary>Skips packets until one of the given type comes.</summary>
        public JObject Receive(int code)
        {
            while (true)
            {
                var p = Receive();
                if (p.code == code) return p.body;
            }
        }

        byte[] ReadExactly(int count)
        {
            byte[] buff = new byte[count];
            stream.ReadExactly(buff, 0, count);
            return buff;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    /// <summary>
    /// A layer page's side of /ws: frames of a 4-byte length then UTF-8 JSON.
    /// </summary>
    public sealed class WsPeer : IDisposable
    {
        readonly ClientWebSocket ws = new ClientWebSocket();

        public WsPeer(string httpBase)
        {
            ws.ConnectAsync(new Uri(httpBase.Replace("http://", "ws://") + "/ws"), CancellationToken.None).Wait(10000);
        }

        public void Send(object package)
        {
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(package));
            byte[] frame = BitConverter.GetBytes(json.Length).Concat(json).ToArray();
            ws.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, CancellationToken.None).Wait(10000);
        }

        public JObject Receive()
        {
            var buffer = new byte[40 * 1024];
            var cts = new CancellationTokenSource(10000);
            var result = ws.ReceiveAsync(new ArraySegment<byte>(buffer), cts.Token).Result;
            int length = BitConverter.ToInt32(buffer, 0);
            return JObject.Parse(Encoding.UTF8.GetString(buffer, 4, length));
        }

        public void Dispose()
        {
            ws.Dispose();
        }
    }
}
