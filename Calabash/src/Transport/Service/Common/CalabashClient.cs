/*
 * Base class for one transport connection. The subclass passes raw received bytes to ReceiveData.
 * A long-running task drains that byte queue, reassembles length-prefixed frames in mRecvBuff,
 * decrypts and parses them through PacketHelper with an SMS4 transform, and queues each
 * ReqMessage. A second long-running task hands those messages to OnMessage one at a time, in
 * arrival order. The subclass must call Init before the queued data is processed, and Init also
 * creates the transform that Send uses. FireClosed cancels both loops, waits for them and then
 * raises OnClosed.
 */
namespace Calabash.Transport.Service.Common
{
    using Calabash.Protocol;
    using Calabash.Protocol.Serializer;
    using Calabash.Transport.Interface;
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;

    internal abstract class CalabashClient : IClient
    {
        /// <summary>
        /// Random per connection; equality and the listener's client tracking rely on this value
        /// alone.
        /// </summary>
        private Guid id = Guid.NewGuid();
        protected CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private Task dataHanlderTask;
        private Task messageHanlderTask;
        /// <summary>
        /// The two queues decouple the stages: ReceiveData never waits on parsing, and parsing
        /// never waits on a slow OnMessage handler.
        /// </summary>
        private BlockingCollection<byte[]> queue = new BlockingCollection<byte[]>();
        private BlockingCollection<ReqMessage> messasges = new BlockingCollection<ReqMessage>();
        private MemoryStream mRecvBuff = new MemoryStream();
        /// <summary>
        /// mStart is the stream offset of the first unconsumed byte, and mLen is the number of
        /// unconsumed bytes from there on.
        /// </summary>
        private int mStart = 0;
        private int mLen = 0;
        /// <summary>
        /// Scratch space for the 4-byte length prefix, reused for every frame.
        /// </summary>
        private byte[] buffer = new byte[4];

        protected abstract void Send(byte[] data);

        protected abstract void Close();

        Guid IClient.Id
        {
            get { return id; }
        }

        private Action<IClient, ReqMessage> onMessage;
        private event EventHandler onClosed;
        private ICryptoTransform crypto;

        protected void Init()
        {
            // The same transform decrypts incoming frames and encrypts outgoing responses.
            crypto = new SMS4();
            dataHanlderTask = Task.Factory.StartNew(ClientDataHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
            messageHanlderTask = Task.Factory.StartNew(MessageHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
        }

        protected void FireClosed()
        {
            cancellationTokenSource.Cancel();
            try
            {
                // Only running tasks are waited on; a task that has already stopped or never
                // started is skipped.
                if (dataHanlderTask.Status == TaskStatus.Running)
                {
                    dataHanlderTask.Wait();
                }
                // The CurrentId check prevents a self-wait when FireClosed runs on the message
                // task, for example when an OnMessage handler's response fails to send.
                if (messageHanlderTask.Status == TaskStatus.Running && Task.CurrentId != messageHanlderTask.Id)
                {
                    messageHanlderTask.Wait();
                }
            }
            catch { }
            finally
            {
                // Runs in finally, so OnClosed is raised even if a wait threw.
                if (onClosed != null)
                {
                    onClosed(this, new EventArgs());
                }
            }
        }

        event EventHandler IClient.OnClosed
        {
            add
            {
                onClosed += value;
            }
            remove
            {
                onClosed -= value;
            }
        }

        Action<IClient, ReqMessage> IClient.OnMessage
        {
            get
            {
                return onMessage;
            }
            set
            {
                onMessage = value;
            }
        }

        void IClient.Close()
        {
            Close();
        }

        protected void ReceiveData(byte[] data)
        {
            queue.Add(data);
        }

        void IClient.Send(RespMessage req)
        {
            // The packet is built outside the try, so serialisation errors reach the caller; only
            // a failure in the transport's Send closes the connection.
            byte[] data = PacketHelper.ToBytes(PacketHelper.ToPacket(req, crypto));
            try
            {
                Send(data);
            }
            catch
            {
                FireClosed();
            }
        }

        private void ConvertToMessage(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }

            // Appends the new chunk after the bytes still unconsumed, then rewinds to the start of
            // the pending frame.
            mRecvBuff.Position = mStart + mLen; mRecvBuff.Write(data, 0, data.Length);
            mRecvBuff.Position = mStart;
            mLen += data.Length;

            // The prefix counts the whole frame including its own 4 bytes, and the full frame,
            // prefix included, goes to ReadFrom; for example, a 10-byte chunk whose prefix is 6
            // yields one frame and leaves mStart 6 and mLen 4.
            while (mLen >= 4)
            {
                long position = mRecvBuff.Position;
                mRecvBuff.Position = mStart;
                mRecvBuff.Read(buffer, 0, 4);
                // Restores the position to mStart, so the following Read copies the frame from its
                // prefix onward.
                mRecvBuff.Position = position;

                Int32 length = BitConverter.ToInt32(buffer, 0);
                // A non-positive length discards everything buffered, including any frames that
                // follow in this chunk.
                if (length <= 0)
                {
                    mStart = 0; mLen = 0;
                    mRecvBuff.Position = 0;
                    return;
                }
                // The frame is incomplete, so the loop keeps the bytes and waits for the next
                // chunk.
                if (mLen < length) break;

                byte[] reqData = new byte[length];
                mRecvBuff.Read(reqData, 0, length);

                Packet packet = PacketHelper.ReadFrom(reqData, crypto);
                // Frames that do not parse, or that are not requests, are still consumed below, so
                // they are skipped rather than retried.
                if (packet != null)
                {
                    ReqMessage req = PacketHelper.ToMessage(packet) as ReqMessage;
                    if (req != null)
                    {
                        messasges.Add(req);
                    }
                }

                mStart += length;
                mLen -= length;
            }

            if (mLen > 0)
            {
                // Moves the partial frame to offset 0 so the stream does not keep growing; with
                // mStart 6 and mLen 4, four bytes are copied to the front and mStart becomes 0.
                if (mStart > 0)
                {
                    byte[] rest = new byte[mLen];
                    mRecvBuff.Position = mStart;
                    mRecvBuff.Read(rest, 0, mLen);
                    mRecvBuff.Position = 0;
                    mRecvBuff.Write(rest, 0, mLen);
                    mStart = 0;
                }
                return;
            }

            // Everything has been consumed, so the buffer is reused from the start.
            mStart = 0; mLen = 0;
            mRecvBuff.Position = 0;
        }

        private void ClientDataHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    // Take throws OperationCanceledException once the token is cancelled, which
                    // ends the loop; any other error is logged and the loop continues with the
                    // next chunk.
                    byte[] data = queue.Take(cancellationTokenSource.Token);
                    ConvertToMessage(data);
                }
                catch (Exception error)
                {
                    if (error is OperationCanceledException)
                    {
                        break;
                    }
                    Console.WriteLine(error.Message);
                    Console.WriteLine(error.StackTrace);
                }
            }
        }

        private void MessageHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    ReqMessage msg = messasges.Take(cancellationTokenSource.Token);

                    // A message taken while no handler is set is dropped.
                    if (onMessage != null)
                    {
                        onMessage(this, msg);
                    }
                }
                catch (Exception error)
                {
                    if (error is OperationCanceledException)
                    {
                        break;
                    }
                    Console.WriteLine(error.Message);
                    Console.WriteLine(error.StackTrace);
                }
            }
        }

        bool IEquatable<IClient>.Equals(IClient other)
        {
            if (other == null)
            {
                return false;
            }

            // Two clients are equal only when their Ids match.
            return id.Equals(other.Id);
        }
    }
}
