/*
 * Base class for a server listener. The subclass supplies Start, Stop and the blocking
 * AcceptClient, and the base runs the accept loop on a long-running task. It admits clients while
 * fewer than maxClient are tracked, closes any surplus client on a separate task and untracks a
 * client when it raises OnClosed. Start must come before Stop, because Stop waits on the task that
 * Start creates.
 */
namespace Calabash.Transport.Service.Common
{
    using Calabash.Transport.Interface;
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using System.Threading.Tasks;

    internal abstract class CalabashListener : IListener
    {
        /// <summary>
        /// Defaults to 6 and can be changed through MaxAcceptClient, which has no getter.
        /// </summary>
        private int maxClient = 6;
        private ConcurrentBag<Guid> clients = new ConcurrentBag<Guid>();
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private Task acceptTask;
        private Action<IClient> onAcceptClient;


        protected abstract IEndPointProvider GetEndPointProvider();

        protected abstract void Start();

        protected abstract void Stop();

        protected abstract IClient AcceptClient();

        private void AcceptHandler()
        {
            while (!cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    IClient client = AcceptClient();
                    // Admission depends only on the bag's count, so the limit counts tracked
                    // entries, not live connections.
                    if (clients.Count < maxClient)
                    {
                        clients.Add(client.Id);
                        client.OnClosed += (s, e) =>
                        {
                            var id = (s as IClient).Id;
                            // TryTake removes some element of the bag, which lowers Count for the
                            // limit check; the value written into id is not used afterwards.
                            clients.TryTake(out id);
                        };

                        if (onAcceptClient != null)
                        {
                            onAcceptClient(client);
                        }
                    }
                    else
                    {
                        // Closes the rejected client on another task so the accept loop goes
                        // straight back to accepting.
                        Task.Factory.StartNew(() =>
                        {
                            client.Close();
                        });
                    }
                }
                catch (Exception error)
                {
                    // Errors are logged and the loop continues, so a failed accept does not stop
                    // the listener.
                    Console.WriteLine(error.Message);
                }
            }
        }

        IEndPointProvider IListener.EndPointProvider
        {
            get { return GetEndPointProvider(); }
        }

        int IListener.MaxAcceptClient
        {
            set { maxClient = value; }
        }

        Action<IClient> IListener.OnAcceptClient
        {
            get { return onAcceptClient; }
            set { onAcceptClient = value; }
        }

        void IListener.Start()
        {
            Start();
            acceptTask = Task.Factory.StartNew(AcceptHandler, cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
        }

        void IListener.Stop()
        {
            // Calls the subclass Stop before cancelling, because the loop checks the token only
            // between AcceptClient calls.
            Stop();
            cancellationTokenSource.Cancel();
            // Blocks until the loop exits, which needs AcceptClient to return or throw after the
            // subclass has stopped.
            acceptTask.Wait();
        }
    }
}
