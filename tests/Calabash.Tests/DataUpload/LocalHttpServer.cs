using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Calabash.Tests
{
    /// <summary>
    /// Stands in for a server host on a free localhost port: keeps each request's path and body
    /// and answers it with answer(path, body).
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly BlockingCollection<Tuple<string, string>> _requests = new BlockingCollection<Tuple<string, string>>();

        public string Url { get; private set; }

        public LocalHttpServer(Func<string, string, byte[]> answer)
        {
            // Port 0 makes the OS pick a free port; the socket is stopped so HttpListener can bind
            // it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Url = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            // A thread of its own, so a busy thread pool cannot hold up the answers.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx;
                    // GetContext throws once Dispose closes the listener, which ends this thread.
                    try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    // The request is recorded before the answer is built, so Next sees it whatever
                    // answer does.
                    _requests.Add(Tuple.Create(ctx.Request.Url.AbsolutePath, body));
                    byte[] reply = answer(ctx.Request.Url.AbsolutePath, body);
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    // Closing the response sends it to the client.
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The next request (path, body), or null when none came within timeoutMs.</summary>
        public Tuple<string, string> Next(int timeoutMs)
        {
            Tuple<string, string> request;
            // null when nothing came within timeoutMs.
            return _requests.TryTake(out request, timeoutMs) ? request : null;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
