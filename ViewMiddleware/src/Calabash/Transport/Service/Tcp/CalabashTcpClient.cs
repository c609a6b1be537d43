/*
 * Wraps an accepted TcpClient as a CalabashClient. The constructor takes the socket's
 * NetworkStream, starts a long-running receive loop and then calls Init. The loop reads chunks of
 * up to 1 MiB and passes each one to ReceiveData. It calls FireClosed and stops when the peer ends
 * the stream, when reading is not possible, or when any exception occurs. Send writes to the same
 * stream. Dispose calls Close, which closes the socket, cancels the shared token and waits for the
 * loop if it is still running.
 */
using Calabash.Transport.Service.Common;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Tcp
{
    sealed class CalabashTcpClient : CalabashClient, IDisposable
    {
        TcpClient client;
        Task receveTask;
        NetworkStream stream;

        internal CalabashTcpClient(TcpClient client)
        {
            this.client = client;
            this.stream = client.GetStream();
            // The loop starts before Init runs, so data can reach ReceiveData while Init is still
            // executing.
            receveTask = Task.Factory.StartNew(Receve, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
            Init();
        }

        protected override void Close()
        {
            client.Close();
            client.Client.Close();
            // Closing the socket first makes a blocked Read in the loop throw, so the loop ends
            // through its catch; cancelling the token alone would not interrupt Read.
            cancellationTokenSource.Cancel();
            if (receveTask != null && receveTask.Status == TaskStatus.Running)
            {
                receveTask.Wait();
            }
        }

        private void Receve()
        {
            // One Read returns at most 1,048,576 bytes, so a larger message arrives over several
            // ReceiveData calls. Chunk boundaries need not match message boundaries.
            var bufferSize = 1024 * 1024;
            var buffer = new byte[bufferSize];
            var count = 0;

            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    if (stream.CanRead && client.Available >= 0)
                    {
                        count = stream.Read(buffer, 0, bufferSize);
                        if (count > 0)
                        {
                            // Only the bytes just read are copied, so the next Read can reuse the
                            // buffer without changing data already handed on. For example, a
                            // 300-byte read yields a 300-byte array.
                            var data = buffer.Take(count).ToArray();
                            ReceiveData(data);
                        }
                        else
                        {
                            // Read returns 0 when the peer has closed its side of the connection.
                            FireClosed();
                            break;
                        }
                    }
                    else
                    {
                        FireClosed();
                        break;
                    }
                }
                catch (Exception)
                {
                    // Any failure, including the one caused by Close shutting the socket, is
                    // reported as a closed connection and ends the loop.
                    FireClosed();
                    break;
                }
            }
        }

        protected override void Send(byte[] data)
        {
            if (stream.CanWrite)
            {
                stream.Write(data, 0, data.Length);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// The disposedValue flag turns a second Dispose into a no-op, so this path runs Close at
        /// most once.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    Close();
                }
                disposedValue = true;
            }
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
