// Stands in for CalabashTools.Network of the maker's CalabashTools library: HTTP GET/POST (HttpWebRequest), free ports, local address, browser.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CalabashTools
{
    public static class Network
    {
        private static readonly Random Rand = new Random();

        /// <summary>Body of a GET to url as UTF-8 text; "" when the request fails.</summary>
        public static string HttpGetConnectToServer(string url, int timeout = 15000)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = timeout;
                return ReadResponse(request, Encoding.UTF8);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>Body of a GET to url sent with the bearer token; "" when the request fails.</summary>
        public static string HttpGetConnectToServer(string url, string token, int timeout)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = timeout;
                if (!string.IsNullOrEmpty(token)) request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                return ReadResponse(request, Encoding.UTF8);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>POSTs the fields as a url-encoded form; the reply's text, "" when the request fails.</summary>
        public static string PostWebRequest(string url, Dictionary<string, string> fields)
        {
            string body = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")));
            return Post(url, body, "application/x-www-form-urlencoded", Encoding.UTF8, 15000);
        }

        /// <summary>POSTs data as the body; the reply's text, "" when the request fails.</summary>
        public static string PostWebRequest(string url, string data, Encoding encoding, int timeout)
        {
            return Post(url, data, "application/json", encoding, timeout);
        }

        private static string Post(string url, string body, string contentType, Encoding encoding, int timeout)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.Timeout = timeout;
                request.ContentType = contentType + "; charset=" + encoding.WebName;
                byte[] bytes = encoding.GetBytes(body ?? "");
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
                return ReadResponse(request, encoding);
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string ReadResponse(HttpWebRequest request, Encoding encoding)
        {
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
                return reader.ReadToEnd();
        }

        /// <summary>Saves the file at url to path; false when it could not be fetched.</summary>
        public static bool DownloadImage(string url, string path)
        {
            try
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                using (var client = new WebClient())
                    client.DownloadFile(url, path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>A random port in [min, max] that nothing on this machine listens on.</summary>
        public static int RandomUsableIPPort(int min, int max)
        {
            while (true)
            {
                int port;
                lock (Rand) port = Rand.Next(min, max + 1);
                try
                {
                    var listener = new TcpListener(IPAddress.Loopback, port);
                    listener.Start();
                    listener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        /// <summary>This machine's first IPv4 address; "127.0.0.1" when it has none.</summary>
        public static string GetAddressIP()
        {
            foreach (var address in Dns.GetHostAddresses(Dns.GetHostName()))
                if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
                    return address.ToString();
            return "127.0.0.1";
        }

        public static void OpenSiteByDefaultBrowser(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) Process.Start(url);
            else Process.Start("xdg-open", url);
        }
    }
}
