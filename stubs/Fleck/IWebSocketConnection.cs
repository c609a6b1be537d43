// Stand-in for Fleck.IWebSocketConnection (Fleck package not served): one client connection.
using System;
using System.Threading.Tasks;

namespace Fleck
{
    public interface IWebSocketConnection
    {
        Action OnOpen { get; set; }
        Action OnClose { get; set; }
        Action<string> OnMessage { get; set; }
        Task Send(string message);
        Task Send(byte[] message);
    }
}
