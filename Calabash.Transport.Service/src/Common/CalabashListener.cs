/*
 * Runs a background loop that accepts clients from a subclass's endpoint and hands each one to the
 * OnAcceptClient handler, up to a connection limit. Start opens the endpoint through the subclass
 * and then starts the loop. Stop closes the endpoint, cancels the loop and waits for it. Clients
 * over the limit are closed at once, and a client's OnClosed frees its place.
 */
using Calabash.Common;
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Common
{
    internal abstract class CalabashListener : IListener
    {
        private Task acceptTask;

        private Action<IClient> onAcceptClient;

        /// <summary>
        /// 服务端最大接收客户端连接数量
        /// </summary>
        private int maxClient = 60; //默认60个

        protected readonly Log4 log4;

        protected internal CalabashListener(Log4 log4)
        {
            this.log4 = log4;
        }

        /// <summary>
        /// Holds one entry per accepted client and is used only for its count against maxClient;
        /// when a client closes, one entry is taken out so the count drops by one.
        /// </summary>
        private ConcurrentBag<System.Guid> clients = new ConcurrentBag<Guid>();

        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();


        IEndPointProvider IListener.EndPointProvider
        {
            get
            {

                return GetEndPointProvider();
            }
        }

        int IListener.MaxAcceptClient
        {
            set
            {
                maxClient = value;
            }
        }


        Action<IClient> IListener.OnAcceptClient
        {
            get
            {
                return onAcceptClient;
            }

            set
            {
                onAcceptClient = value;
            }
        }

        void IListener.Start()
        {
            log4.Info($"TCP 服务启动成功");
            //启动终结点监听
            Start();
            //启动监听Task
            acceptTask = Task.Factory.StartNew(AcceptHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);

        }

        void IListener.Stop()
        {
            // The endpoint is stopped first so a blocked AcceptClient call returns and the loop
            // can see the cancellation, letting the Wait below finish.
            Stop();
            cancellationTokenSource.Cancel();
            acceptTask.Wait();
        }

        private void AcceptHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    // Blocks until a connection arrives; exceptions from it or from the handler
                    // are printed by the catch below, and the loop tries again.
                    var client = AcceptClient();
                    if (clients.Count < maxClient)
                    {
                        clients.Add(client.Id);
                        // Registered before the handler runs, so a client that closes at any later
                        // point frees its slot.
                        client.OnClosed += (s, e) =>
                        {
                            Guid removedFromDatabase = (s as IClient).Id;
                            clients.TryTake(out removedFromDatabase);
                        };
                        onAcceptClient?.Invoke(client);
                    }
                    else
                    {
                        log4.Info($"TCP 客户端已超过最大连接数");
                        // Closed on another task so the accept loop is not held up.
                        Task.Factory.StartNew(() => client.Close());
                    }


                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.Message);
                }
            }
        }

        protected abstract IEndPointProvider GetEndPointProvider();

        protected abstract void Start();

        protected abstract void Stop();

        protected abstract IClient AcceptClient();
    }
}
