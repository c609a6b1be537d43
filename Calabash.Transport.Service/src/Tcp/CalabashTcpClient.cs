/*
 * Connects CalabashClient to an accepted TcpClient. The constructor starts a receive loop that
 * reads up to 1 MB at a time and queues each chunk through ReceiveData, then calls Init. A
 * zero-byte read or a read error counts as a disconnect and raises FireClosed. Send writes
 * straight to the network stream, and Close shuts the socket and waits for the receive loop.
 */
using Calabash.Transport.Service.Common;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Tcp
{
    internal sealed class CalabashTcpClient : CalabashClient, IDisposable
    {
        private TcpClient client;

        private Task receveTask;

        private NetworkStream stream;

        internal CalabashTcpClient(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();

            //启动接收任务

            receveTask = Task.Factory.StartNew(Receve, this.cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);

            // Runs after the receive task starts; chunks that arrive first wait in the base queue
            // until the data loop begins.
            base.Init();
        }

        protected override void Close()
        {
            // Closing the socket first unblocks a pending Read, so the receive loop can end.
            client.Close();

            cancellationTokenSource.Cancel();
            //等待启动的Task退出
            if (receveTask != null && receveTask.Status == TaskStatus.Running)
                receveTask.Wait();
        }

        private void Receve()
        {
            int maxReadBytes = 1024 * 1024;
            byte[] buff = new byte[maxReadBytes];
            int readedBytes = 0;
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    if (stream.CanRead && client.Available >= 0)
                    {
                        // Blocks until data arrives; 0 means the peer closed the connection.
                        readedBytes = stream.Read(buff, 0, maxReadBytes);
                        if (readedBytes > 0)
                        {
                            // Copy only the bytes read, since buff is reused for the next read.
                            var data = buff.Take(readedBytes).ToArray();
                            
                            //添加到读取队列
                            ReceiveData(data);
                        }
                        else
                        {
                            //客户端断开了连接
                            FireClosed();
                            break;
                        }
                    }
                    else
                    {
                        //客户端断开了连接
                        FireClosed();
                        break;
                    }

                }
                catch (Exception )
                {
                    //客户端断开了连接
                    FireClosed();
                    break;
                }
            }
            client.Close();
        }

        

        protected override void Send(byte[] data)
        {
            if (stream.CanWrite)
                stream.Write(data, 0, data.Length);
        }


        #region IDisposable Support
        /// <summary>
        /// Makes Dispose run Close only once.
        /// </summary>
        private bool disposedValue = false;

        private void Dispose(bool disposing)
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
