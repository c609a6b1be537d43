// Stand-in for the maker's Calabash.Transport.Client (not shipped): a client of one of the
// product's loopback services (AccountFramework, the hotkey service, the Daemon).
using Calabash.Protocol;
using System;

namespace Calabash.Transport.Client
{
    public interface ITransportClient<TReq, TResp>
        where TReq : IMessage
        where TResp : IMessage
    {
        /// <summary>Raised once when the connection is lost or closed.</summary>
        event EventHandler OnClosed;

        /// <summary>Reads the service's port from its shared memory and connects.</summary>
        void Connect();

        void Close();

        void SendMessage(TReq message);

        /// <summary>Calls handler for each message of type T the service sends.</summary>
        void AddHandler<T>(Action<T> handler) where T : TResp;

        /// <summary>The same for the common messages every service sends (welcome, heartbeat).</summary>
        void AddCommonHandler<T>(Action<T> handler) where T : ICommonRespMessage;
    }
}
