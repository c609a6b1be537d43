/*
 * Base class for a listener that accepts clients and caps how many it holds. IListener.Start calls
 * the subclass Start and then runs AcceptHandler on a long-running task. Each accepted client's Id
 * goes into a bag whose size serves as the connection count, with a default limit of 60. A client
 * that closes lowers the count, and clients over the limit are closed. IListener.Stop stops the
 * subclass, cancels the loop and waits for it.
 */
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Calabash.Transport.Service.Common
{
    internal abstract class CalabashListener : IListener
    {
        private int maxClient = 60;
        private Task acceptTask;
        private ConcurrentBag<Guid> clients = new ConcurrentBag<Guid>();
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private Action<IClient> onAcceptClient;

        protected abstract IEndPointProvider GetEndPointProvider();

        protected abstract void Start();
        protected abstract void Stop();
        protected abstract IClient AcceptClient();


        private void AcceptHandler()
        {
            while (!this.cancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    var client = AcceptClient();
                    // Only this loop adds to the bag, so the check and the add do not race with
                    // other adds.
                    if (this.clients.Count < this.maxClient)
                    {
                        this.clients.Add(client.Id);
                        client.OnClosed += (s, e) =>
                        {
                            var id = (s as IClient).Id;
                            // Each close removes one entry from the bag, so the count drops by
                            // one.
                            this.clients.TryTake(out id);
                        };
                        if (this.onAcceptClient != null)
                        {

                            this.onAcceptClient(client);

                        }
                    }
                    else
                    {
                        // Rejected clients are closed on another task, so the accept loop goes
                        // straight back to accepting.
                        Task.Factory.StartNew(() =>
                        {
                            client.Close();
                        });
                    }
                }
                catch (Exception ex)
                {

                    // Errors are logged and the loop continues; cancellation is checked only at
                    // the top of the loop.
                    Console.WriteLine(ex.Message);
                }
            }
                
        }

        IEndPointProvider IListener.EndPointProvider => GetEndPointProvider();

        /// <summary>
        /// Write-only; the new limit applies from the next accepted client.
        /// </summary>
        int IListener.MaxAcceptClient { set => this.maxClient = value; }

        Action<IClient> IListener.OnAcceptClient { get => onAcceptClient; set => onAcceptClient = value; }

        void IListener.Start()
        {
            this.Start();
            // The loop starts only after the subclass Start has returned.
            this.acceptTask = Task.Factory.StartNew(AcceptHandler, this.cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
        }
        void IListener.Stop()
        {
            // The subclass Stop runs before cancellation, and the wait then blocks until
            // AcceptHandler leaves its loop.
            this.Stop();
            this.cancellationTokenSource.Cancel();
            this.acceptTask.Wait();
        }
    }
}
