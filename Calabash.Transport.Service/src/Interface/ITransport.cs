using Calabash.Protocol;
using System;
using System.Collections.Generic;

namespace Calabash.Transport.Interface
{
    /// <summary>
    /// One connected client of a service.
    /// </summary>
    public interface IClient : IEquatable<IClient>
    {
        Guid Id { get; }

        Action<IClient, ReqMessage> OnMessage { get; set; }

        /// <summary>
        /// Raised when the connection ends, whether the peer closed it or reading failed.
        /// </summary>
        event EventHandler OnClosed;

        void Send(RespMessage message);

        void Close();
    }

    /// <summary>
    /// Accepts clients on the end point its provider gives.
    /// </summary>
    public interface IListener
    {
        /// <summary>
        /// Supplies the addresses and the key the listener's port is published under.
        /// </summary>
        IEndPointProvider EndPointProvider { get; }

        /// <summary>
        /// Write-only: the limit is given to the listener and cannot be read back through this
        /// interface.
        /// </summary>
        int MaxAcceptClient { set; }

        /// <summary>
        /// Invoked once for each accepted client.
        /// </summary>
        Action<IClient> OnAcceptClient { get; set; }

        void Start();

        void Stop();
    }

    /// <summary>
    /// Marker of a transport address.
    /// </summary>
    public interface IEndPoint
    {
    }

    /// <summary>
    /// Chooses the service's address and publishes its port under ShareMemoryKey.
    /// </summary>
    public interface IEndPointProvider
    {
        IEndPoint ClientEndPoint { get; }

        IEndPoint ServerEndpoint { get; }

        string ShareMemoryKey { get; set; }

        void Refresh();
    }

    /// <summary>
    /// Starts and stops every listener of the service.
    /// </summary>
    public interface ITransportService
    {
        IEnumerable<IListener> Listeners { get; }

        void Start();

        void Stop();
    }

    /// <summary>
    /// Keeps the accepted clients and hands their requests on to the event bus.
    /// </summary>
    public interface IClientManager
    {
        void Accept(IClient client);
    }
}
