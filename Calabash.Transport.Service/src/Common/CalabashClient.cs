/*
 * Turns a client's raw byte stream into request messages and sends encrypted responses back,
 * leaving the actual transport to a subclass. The subclass calls Init once it can receive, and
 * hands each received chunk to ReceiveData. One long-running task reassembles length-prefixed
 * packets from those chunks, decrypts them with the crypto set in Init and queues the requests. A
 * second task, started when OnMessage is set, passes each request to the handler. FireClosed
 * cancels the shared token that ends both loops, waits for them and then raises OnClosed.
 */
using Calabash.Protocol;
using Calabash.Protocol.Serializer;
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Common
{
    internal abstract class CalabashClient : IClient, IEquatable<IClient>
    {
        /// <summary>
        /// Identifies the client for equality and for the keys other code stores clients under;
        /// each instance gets a new Guid.
        /// </summary>
        private Guid id = Guid.NewGuid();

        /// <summary>
        /// Shared by both handler loops and by the subclass's own tasks; cancelling it ends all of
        /// them.
        /// </summary>
        protected CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Raw chunks from ReceiveData, in arrival order, waiting for the data task.
        /// </summary>
        private BlockingCollection<byte[]> queue = new BlockingCollection<byte[]>();

        /// <summary>
        /// Decoded requests waiting for the message task; they build up here until OnMessage is
        /// set.
        /// </summary>
        private BlockingCollection<ReqMessage> messages = new BlockingCollection<ReqMessage>();

        //处理客户端处理的任务

        private Task dataHanlderTask;

        private Task messageHanlderTask;

        /// <summary>
        /// Reassembly buffer: mStart is the offset of the first unconsumed byte and mLen how many
        /// bytes from there are still unconsumed. Only the data task touches these three fields.
        /// </summary>
        private MemoryStream mRecvBuff = new MemoryStream();

        private int mStart = 0;
        private int mLen = 0;

        Guid IClient.Id
        {
            get { return id; }
        }

        //消息处理程序

        private Action<IClient, ReqMessage> onMessage;

        // The message task starts once a handler is set: a request read before that waits in the queue.
        Action<IClient, ReqMessage> IClient.OnMessage { get => onMessage; set { onMessage = value; messageHanlderTask = messageHanlderTask ?? Task.Factory.StartNew(MessageHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current); } }

        //客户端关闭

        private event EventHandler OnClosed;

        /// <summary>
        /// Scratch space for the 4-byte length header of the next packet.
        /// </summary>
        private byte[] buffer = new byte[4];

        event EventHandler IClient.OnClosed
        {
            add
            {
               OnClosed += value;
            }

            remove
            {
                OnClosed -= value;
            }
        }

        //通讯协议加密器
        private ICryptoTransform crypto;

        protected CalabashClient()
        {
        }

        void IClient.Close()
        {
            Close();
        }

        protected abstract void Send(byte[] data);


        protected abstract void Close();

        /// <summary>
        /// Must run before any Send, since it sets the crypto used to encode and decode packets; it
        /// also starts the loop that drains queue.
        /// </summary>
        protected void Init()
        {
            crypto = new SMS4();
            dataHanlderTask = Task.Factory.StartNew(ClientDataHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
        }

        void IClient.Send(RespMessage req)
        {
            byte[] data = PacketHelper.ToBytes(PacketHelper.ToPacket(req, crypto));

            try
            {
                Send(data);
            }
            catch
            {
                // A failed write is treated as a lost connection.
                FireClosed();
            }
            
        }

        protected void FireClosed()
        {
            // Cancelling first lets both loops leave their blocking Take, so the waits below can
            // finish.
            cancellationTokenSource.Cancel();
            try
            {
                if (dataHanlderTask.Status == TaskStatus.Running)
                    dataHanlderTask.Wait();
                // Skipped when FireClosed runs on the message task itself, for example from a
                // handler's Send, since a task waiting on itself would never finish.
                if (messageHanlderTask?.Status == TaskStatus.Running && Task.CurrentId != messageHanlderTask.Id)
                    messageHanlderTask.Wait();
            }
            catch 
            {
            }
            finally
            {
                // Raised even if a wait threw, so subscribers learn of the close either way.
                OnClosed?.Invoke(this, new EventArgs());
            }
        }

        protected void ReceiveData(byte[] data)
        {
            queue.Add(data);
        }

        /// <summary>
        /// Appends data after the unconsumed bytes, then cuts out every complete packet. Each
        /// packet starts with a 4-byte length, in the machine's byte order, that counts the header
        /// too. For example, with 10 bytes buffered and a header of 6, the first 6 bytes are
        /// decoded, mStart becomes 6 and mLen 4, the loop stops, and the 4 leftover bytes are moved
        /// to the front of the buffer.
        /// </summary>
        private void ConvertToMessage(byte[] data)
        {
            if (data == null || data.Length == 0) return;

            // Write after the unconsumed bytes, then put the read position back on the first of
            // them.
            mRecvBuff.Position = mStart + mLen;
            mRecvBuff.Write(data, 0, data.Length);
            mRecvBuff.Position = mStart;
            mLen += data.Length;

            while (mLen > 4)
            {
                // Peek at the header without moving the read position, so the full packet read
                // below starts at the header.
                long lPos = mRecvBuff.Position;
                mRecvBuff.Position = mStart;
                mRecvBuff.Read(buffer, 0, 4);
                mRecvBuff.Position = lPos;
                int length = BitConverter.ToInt32(buffer, 0);
                // A length under 4 cannot even cover its own header, so the stream is out of step:
                // the buffer is dropped, the loops are cancelled and the connection is closed on
                // another task.
                if (length < 4)
                {
                    mStart = 0;
                    mLen = 0;
                    mRecvBuff.SetLength(0);
                    cancellationTokenSource.Cancel();
                    Task.Factory.StartNew(() => Close());
                    return;
                }
                // The packet is not complete yet; wait for the next chunk.
                if (mLen < length)
                    break;

                byte[] packetBytes = new byte[length];
                mRecvBuff.Read(packetBytes, 0, length);
                // Packets that fail to decode, and messages that are not requests, are skipped,
                // but their bytes are still consumed.
                var packet = PacketHelper.ReadFrom(packetBytes, crypto);
                if (packet != null)
                {
                    var msg = PacketHelper.ToMessage(packet);
                    var reqMessage = msg as ReqMessage;
                    if (reqMessage != null)
                    {
                        messages.Add(reqMessage);
                    }
                }
                mStart = mStart + length;
                mLen = mLen - length;
            }
            if (mLen > 0)
            {
                // Move the partial packet to the start so the buffer does not keep growing.
                if (mStart > 0)
                {
                    byte[] rest = new byte[mLen];
                    mRecvBuff.Position = mStart;
                    mRecvBuff.Read(rest, 0, mLen);
                    mRecvBuff.SetLength(0);
                    mRecvBuff.Write(rest, 0, mLen);
                    mStart = 0;
                    mRecvBuff.Position = 0;
                }
                return;
            }
            // Everything is consumed, so the buffer is reused from the start.
            mStart = 0;
            mLen = 0;
            mRecvBuff.Position = 0;
        }


        private void ClientDataHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    // Take blocks until a chunk arrives and throws OperationCanceledException once
                    // the token is cancelled, which ends the loop.
                    var data = queue.Take(this.cancellationTokenSource.Token);
                    ConvertToMessage(data);
                }
                catch (Exception exc)
                {
                    if (exc is OperationCanceledException)
                        break;

                    // Any other error is printed, and the loop goes on with the next chunk.
                    Console.WriteLine(exc.Message);
                    Console.WriteLine(exc.StackTrace);
                }
            }

        }

        /// <summary>
        /// 消息处理
        /// </summary>
        private void MessageHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    var message = messages.Take(this.cancellationTokenSource.Token);

                    // An exception from the handler is printed by the catch below and does not
                    // stop later messages.
                    onMessage?.Invoke(this, message);
                }
                catch (Exception exc)
                {
                    if (exc is OperationCanceledException)
                        break;

                    Console.WriteLine(exc.Message);
                    Console.WriteLine(exc.StackTrace);
                }
            }
        }


        /// <summary>
        /// Clients are equal when their ids match.
        /// </summary>
        bool IEquatable<IClient>.Equals(IClient other)
        {
            if (other == null)
                return false;
            return id.Equals(other.Id);
        }
    }
}
