// Stand-in for the maker's Calabash.Transport.Client (not shipped): the client end of the
// transport that Calabash.Transport.Service serves. The port is read from the 4 bytes the service
// publishes in shared memory (on other systems than Windows, a file of that name in the temp
// folder, as the service side maps it); packets are the serializer's (24-byte header, SM4 body).
// A common heartbeat is sent every 20 seconds, since the service drops clients idle for 60.
using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Protocol.Serializer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace Calabash.Transport.Client
{
    internal class TcpTransportClient<TReq, TResp> : ITransportClient<TReq, TResp>
        where TReq : IMessage
        where TResp : IMessage
    {
        private const int HEARTBEAT_MILLIS = 20 * 1000;

        private readonly string shareMemoryName;
        private readonly ICryptoTransform crypto = new SMS4();
        private readonly ConcurrentDictionary<Type, List<Action<object>>> handlers = new ConcurrentDictionary<Type, List<Action<object>>>();
        private readonly object sendLock = new object();
        private TcpClient tcpClient;
        private NetworkStream stream;
        private Timer heartbeatTimer;
        private int closed;

        public event EventHandler OnClosed;

        internal TcpTransportClient(string shareMemoryName)
        {
            this.shareMemoryName = shareMemoryName;
        }

        public void Connect()
        {
            try
            {
                int port = ReadPort(shareMemoryName);
                tcpClient = new TcpClient();
                tcpClient.Connect(IPAddress.Loopback, port);
                stream = tcpClient.GetStream();
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0}: connect failed: {1}", shareMemoryName, ex.Message));
                FireClosed();
                return;
            }
            new Thread(Receive) { IsBackground = true, Name = shareMemoryName }.Start();
            heartbeatTimer = new Timer(x => Send(new HeartBeatReq()), null, 0, HEARTBEAT_MILLIS);
        }

        public void Close()
        {
            FireClosed();
        }

        public void SendMessage(TReq message)
        {
            Send(message);
        }

        public void AddHandler<T>(Action<T> handler) where T : TResp
        {
            Add(handler);
        }

        public void AddCommonHandler<T>(Action<T> handler) where T : ICommonRespMessage
        {
            Add(handler);
        }

        private void Add<T>(Action<T> handler)
        {
            if (handler == null)
                return;
            List<Action<object>> list = handlers.GetOrAdd(typeof(T), key => new List<Action<object>>());
            lock (list)
            {
                list.Add(x => handler((T)x));
            }
        }

        private void Send(IMessage message)
        {
            if (message == null || stream == null || closed != 0)
                return;
            byte[] data = PacketHelper.ToBytes(PacketHelper.ToPacket(message, crypto));
            try
            {
                lock (sendLock)
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                FireClosed();
            }
        }

        /// <summary>Reads length-prefixed packets (the length counts the header) until the stream ends.</summary>
        private void Receive()
        {
            var pending = new MemoryStream();
            byte[] buff = new byte[64 * 1024];
            try
            {
                while (closed == 0)
                {
                    int read = stream.Read(buff, 0, buff.Length);
                    if (read <= 0)
                        break;
                    pending.Write(buff, 0, read);
                    byte[] data = pending.ToArray();
                    int start = 0;
                    while (data.Length - start >= 4)
                    {
                        int length = BitConverter.ToInt32(data, start);
                        if (length <= 24)
                            throw new InvalidDataException("bad packet length " + length);
                        if (data.Length - start < length)
                            break;
                        byte[] packetData = new byte[length];
                        Buffer.BlockCopy(data, start, packetData, 0, length);
                        start += length;
                        Dispatch(packetData);
                    }
                    pending = new MemoryStream();
                    pending.Write(data, start, data.Length - start);
                }
            }
            catch (Exception ex)
            {
                if (closed == 0)
                    Console.WriteLine(string.Format("{0}: {1}", shareMemoryName, ex.Message));
            }
            FireClosed();
        }

        private void Dispatch(byte[] packetData)
        {
            Packet packet = PacketHelper.ReadFrom(packetData, crypto);
            IMessage message = packet == null ? null : PacketHelper.ToMessage(packet);
            if (message == null)
                return;
            List<Action<object>> list;
            if (!handlers.TryGetValue(message.GetType(), out list))
                return;
            Action<object>[] copy;
            lock (list)
            {
                copy = list.ToArray();
            }
            foreach (Action<object> handler in copy)
            {
                try
                {
                    handler(message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        private void FireClosed()
        {
            if (Interlocked.Exchange(ref closed, 1) != 0)
                return;
            heartbeatTimer?.Dispose();
            try
            {
                tcpClient?.Close();
            }
            catch (Exception)
            {
            }
            OnClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The 4 bytes the service wrote: its port, little-endian.</summary>
        private static int ReadPort(string name)
        {
            byte[] buff = new byte[4];
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                using (var mmf = MemoryMappedFile.OpenExisting(name))
                using (var view = mmf.CreateViewStream(0, 4, MemoryMappedFileAccess.Read))
                {
                    view.Read(buff, 0, 4);
                }
            }
            else
            {
                using (var file = new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    file.Read(buff, 0, 4);
                }
            }
            int port = BitConverter.ToInt32(buff, 0);
            if (port <= 0 || port > 65535)
                throw new InvalidOperationException("no port published under " + name);
            return port;
        }
    }
}
