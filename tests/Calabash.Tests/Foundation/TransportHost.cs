using Calabash.Protocol;
using Calabash.Protocol.Serializer;
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Common;
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using AppContext = Calabash.Infrastructure.AppContext;

// Mono has crashed resolving assembly references loaded from test classes run side by side: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Calabash.Tests.Foundation
{
    /// <summary>
    /// Starts the transport service once per run the way a service's Program does (GameCapture's
    /// handlers loaded), and reads its port from the shared memory it publishes.
    /// </summary>
    internal static class TransportHost
    {
        internal const string ShareMemoryKey = "Calabash.Tests.Transport";

        /// <summary>
        /// Lazy runs the factory once per test run, on the first Connect, so every test class
        /// shares one service and one port.
        /// </summary>
        private static readonly Lazy<int> port = new Lazy<int>(() =>
        {
            // The container and the type-code map scan only the assemblies already loaded.
            Assembly.Load("Calabash.GameCapture");
            Assembly.Load("Calabash.Protocol.GameCapture");
            // Set before Start, because the port is published under this key and read back under
            // the same key below.
            AppContext.Instance.Get<IEndPointProvider>().ShareMemoryKey = ShareMemoryKey;
            AppContext.Instance.Get<ITransportService>().Start();
            // The first 4 bytes hold the port as an int in the machine's byte order.
            return BitConverter.ToInt32(ShareMemoryManagerHelper.Read(ShareMemoryKey), 0);
        });

        internal static TestClient Connect()
        {
            return new TestClient(port.Value);
        }
    }

    /// <summary>
    /// A TCP client speaking the packet format (24-byte header, SMS4-encrypted JSON body).
    /// </summary>
    internal sealed class TestClient : IDisposable
    {
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        /// <summary>
        /// One transform per client, used both to encrypt sends and to decrypt receives.
        /// </summary>
        private readonly ICryptoTransform crypto = new SMS4();

        internal TestClient(int port)
        {
            // A 10-second timeout makes a missing answer fail the test rather than hang it.
            tcp = new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 };
            stream = tcp.GetStream();
        }

        internal int ReceiveTimeout
        {
            set { tcp.ReceiveTimeout = value; }
        }

        internal void Send(IMessage message)
        {
            byte[] data = PacketHelper.ToBytes(PacketHelper.ToPacket(message, crypto));
            stream.Write(data, 0, data.Length);
        }

        internal T Receive<T>() where T : class, IMessage
        {
            byte[] head = Read(4);
            // The first 4 bytes give the whole packet length including themselves: a length of 100
            // means 96 more bytes.
            byte[] rest = Read(BitConverter.ToInt32(head, 0) - 4);
            return PacketHelper.ToMessage(PacketHelper.ReadFrom(head.Concat(rest).ToArray(), crypto)) as T;
        }

        private byte[] Read(int count)
        {
            byte[] buff = new byte[count];
            // NetworkStream.Read may return fewer bytes than asked, so read until count is
            // reached. A return of 0 means the peer closed, and G2 relies on the
            // EndOfStreamException.
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buff, read, count - read);
                if (n == 0) throw new EndOfStreamException();
                read += n;
            }
            return buff;
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }
}
