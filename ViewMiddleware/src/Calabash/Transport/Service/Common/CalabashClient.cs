/*
 * Base class for one connection. Subclasses send bytes, close the connection and feed received
 * chunks to ReceiveData. Init must run first: it sets the SMS4 transform and starts two
 * long-running tasks. One task reassembles chunks into packets and decodes ReqMessages; the other
 * passes each message to OnMessage. Outgoing RespMessages are packed with the same transform, and
 * a failed send counts as a disconnect. FireClosed stops both tasks and raises OnClosed.
 */
using Calabash.Protocol;
using Calabash.Protocol.Serializer;
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Common
{
    internal abstract class CalabashClient : IClient, IEquatable<IClient>
    {
        Guid id = Guid.NewGuid();
        Guid IClient.Id => this.id;
        protected CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Holds raw transport chunks, filled by ReceiveData and drained by ClientDataHandler.
        /// </summary>
        BlockingCollection<byte[]> queue = new BlockingCollection<byte[]>();
        /// <summary>
        /// Holds decoded requests, filled by ConvertToMessage and drained by MessageHandler.
        /// </summary>
        BlockingCollection<ReqMessage> messasges = new BlockingCollection<ReqMessage>();
        Task dataHanlderTask;
        Task messageHanlderTask;
        MemoryStream mRecvBuff = new MemoryStream();
        /// <summary>
        /// mStart is the offset of the first unconsumed byte in mRecvBuff, and mLen is the number
        /// of unconsumed bytes after it.
        /// </summary>
        int mStart;
        int mLen;
        /// <summary>
        /// Scratch space for peeking at the 4-byte length prefix.
        /// </summary>
        byte[] buffer = new byte[4];
        private Action<IClient, ReqMessage> onMessage;
        private ICryptoTransform crypto;



        protected abstract void Send(byte[] data);
        protected abstract void Close();

        protected void Init()
        {
            // Until Init runs, crypto is null, so a send before that goes out unencrypted.
            this.crypto = new SMS4();
            dataHanlderTask = Task.Factory.StartNew(ClientDataHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
            messageHanlderTask = Task.Factory.StartNew(MessageHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);

        }

        protected void FireClosed()
        {
            // Cancelling first makes the blocking Take calls throw OperationCanceledException,
            // which ends both loops.
            cancellationTokenSource.Cancel();
            try
            {
                // The CurrentId check stops a task from waiting on itself. For example, when an
                // OnMessage handler's send fails, FireClosed runs on the message task.
                if (dataHanlderTask.Status == TaskStatus.Running && Task.CurrentId != dataHanlderTask.Id)
                {
                    dataHanlderTask.Wait();
                }
                if (messageHanlderTask.Status == TaskStatus.Running && Task.CurrentId != messageHanlderTask.Id)
                {
                    messageHanlderTask.Wait();
                }
            }
            catch { }
            finally
            {
                // OnClosed is raised from finally, so subscribers are told even if waiting on a
                // task throws.
                if (OnClosed != null)
                {
                    OnClosed(this, new EventArgs());
                }
            }



        }

        protected void ReceiveData(byte[] data)
        {
            this.queue.Add(data);
        }

        /// <summary>
        /// Example: a 30-byte chunk whose prefix says 124 leaves mLen at 30 and returns. The next
        /// chunk of 100 bytes is appended at offset 30, making mLen 130. One 124-byte packet is
        /// read, then mStart becomes 124 and mLen 6, and the loop waits for more data.
        /// </summary>
        private void ConvertToMessage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            // New data is appended right after the bytes still unconsumed.
            mRecvBuff.Position = mStart + mLen;
            mRecvBuff.Write(data, 0, data.Length);
            mRecvBuff.Position = mStart;
            mLen += data.Length;
            while (mLen > 0)
            {
                if (mLen < 4)
                    return;
                // The prefix is peeked: the position is saved, the 4 bytes are read and the
                // position is restored, so the packet read below starts at the prefix.
                var start = mRecvBuff.Position;
                mRecvBuff.Position = mStart;
                mRecvBuff.Read(buffer, 0, 4);
                mRecvBuff.Position = start;
                // The prefix is the packet's own Length field, which includes the 24-byte header,
                // so packLen is the whole packet size.
                int packLen = BitConverter.ToInt32(buffer, 0);
                if (mLen < packLen)
                    return;
                byte[] rdBuf = new byte[packLen];
                mRecvBuff.Read(rdBuf, 0, packLen);
                // Packets that ReadFrom rejects, and messages that are not ReqMessage, are
                // consumed but dropped.
                var cur = PacketHelper.ReadFrom(rdBuf, crypto);
                if (cur != null)
                {
                    var req = cur.ToMessage() as ReqMessage;
                    if (req != null)
                    {
                        messasges.Add(req);
                    }
                }
                mStart += packLen;
                mLen -= packLen;
            }
            // Reached only once every byte has been consumed, so the buffer is reused from offset
            // zero; a partial packet keeps its offset until it completes.
            mStart = 0;
            mLen = 0;
            mRecvBuff.Position = 0;
        }

        /// <summary>
        /// Errors other than cancellation are logged and the loop goes on, so one bad chunk does
        /// not end the client.
        /// </summary>
        private void ClientDataHandler()
        {
            while (!this.cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    var data = this.queue.Take(this.cancellationTokenSource.Token);
                    this.ConvertToMessage(data);
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException)
                    {
                        break;
                    }
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// OnMessage runs on this single task, so each client's requests are handled one at a time
        /// in arrival order.
        /// </summary>
        private void MessageHandler()
        {

            while (!this.cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    var data = this.messasges.Take(this.cancellationTokenSource.Token);
                    if (this.onMessage != null)
                    {
                        this.onMessage(this, data);
                    }
                }
                catch (Exception ex)
                {
                    if (ex is OperationCanceledException)
                    {
                        break;
                    }
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);

                }

            }
            
        }

        private event EventHandler OnClosed;

        /// <summary>
        /// The interface event forwards to the private event that FireClosed raises.
        /// </summary>
        event EventHandler IClient.OnClosed
        {
            add => this.OnClosed += value;
            remove => this.OnClosed -= value;
        }

        Action<IClient, ReqMessage> IClient.OnMessage { get => this.onMessage; set => this.onMessage = value; }

        void IClient.Close()
        {
            this.Close();
        }

        /// <summary>
        /// Any exception from the transport send is treated as a lost connection and triggers
        /// FireClosed.
        /// </summary>
        void IClient.Send(RespMessage req)
        {
            var packet = req.ToPacket(crypto);
            var data = packet.ToBytes();
            try
            {
                this.Send(data);
            }
            catch
            {
                this.FireClosed();
            }
        }

        /// <summary>
        /// Two clients are equal only when their Ids match.
        /// </summary>
        bool IEquatable<IClient>.Equals(IClient other)
        {
            if (other == null)
            {
                return false;
            }
            return this.id.Equals(other.Id);
        }
    }
}
