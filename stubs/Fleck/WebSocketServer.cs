// Stand-in for Fleck.WebSocketServer (Fleck package not served): serves through WebSocketSharp's
// server, one WebSocketSharp behaviour per connection handed to the caller as IWebSocketConnection.
using System;
using System.Threading.Tasks;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Fleck
{
    public class WebSocketServer : IDisposable
    {
        private readonly WebSocketSharp.Server.WebSocketServer server;

        public WebSocketServer(string location)
        {
            Location = location;
            server = new WebSocketSharp.Server.WebSocketServer(location);
        }

        public string Location { get; private set; }

        public void Start(Action<IWebSocketConnection> config)
        {
            server.Log.Level = ToLogLevel(FleckLog.Level);
            // Only "/" is served here; Fleck hands a connection on any path to config.
            server.AddWebSocketService<Behavior>("/", () => new Behavior(config));
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        private static WebSocketSharp.LogLevel ToLogLevel(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug: return WebSocketSharp.LogLevel.Debug;
                case LogLevel.Info: return WebSocketSharp.LogLevel.Info;
                case LogLevel.Warn: return WebSocketSharp.LogLevel.Warn;
                default: return WebSocketSharp.LogLevel.Error;
            }
        }

        private class Behavior : WebSocketBehavior
        {
            private readonly Connection connection;

            public Behavior(Action<IWebSocketConnection> config)
            {
                connection = new Connection(this);
                config(connection);
            }

            protected override void OnOpen()
            {
                connection.OnOpen?.Invoke();
            }

            protected override void OnClose(CloseEventArgs e)
            {
                connection.OnClose?.Invoke();
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                // Binary frames are dropped in this stub; Fleck passes them to OnBinary, which is
                // absent here.
                if (e.IsText)
                    connection.OnMessage?.Invoke(e.Data);
            }

            internal void SendText(string message)
            {
                Send(message);
            }

            internal void SendBinary(byte[] message)
            {
                Send(message);
            }
        }

        private class Connection : IWebSocketConnection
        {
            private readonly Behavior behavior;

            public Connection(Behavior behavior)
            {
                this.behavior = behavior;
            }

            public Action OnOpen { get; set; } = () => { };
            public Action OnClose { get; set; } = () => { };
            public Action<string> OnMessage { get; set; } = x => { };

            public Task Send(string message)
            {
                behavior.SendText(message);
                return Task.FromResult(0);
            }

            public Task Send(byte[] message)
            {
                behavior.SendBinary(message);
                return Task.FromResult(0);
            }
        }
    }
}
