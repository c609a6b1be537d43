/*
 * Performs a blocking HTTP GET and returns the response body as UTF-8 text, decompressing it when
 * the server reports gzip encoding.
 */
using CalabashTools;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace DanmuPro.BLL
{
    internal class NetworkBLL
    {
        /// <summary>
        /// Any failure gives string.Empty, including a timeout after 15000 ms or an error status,
        /// since GetResponse throws WebException for 4xx and 5xx. Callers cannot tell an empty body
        /// from a failed request.
        /// </summary>
        public static string HttpGetConnectToServer(string serverUrl)
        {
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(serverUrl);
                webRequest.ContentType = Encrypt.TEXT(@"application/json");
                webRequest.Method = Encrypt.TEXT(@"GET");
                webRequest.Timeout = 15000;
                webRequest.Referer = Encrypt.TEXT(@"http://www.vendor.example");
                webRequest.ServicePoint.Expect100Continue = false;
                HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                Stream stream = webResponse.GetResponseStream();
                // ContentEncoding is lower-cased first, so "GZIP" or "gzip" both switch to the
                // decompressing stream.
                if (webResponse.ContentEncoding.ToLower().Contains(Encrypt.TEXT(@"gzip")))
                {
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                }
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string s = reader.ReadToEnd();
                webResponse.Close();
                reader.Close();
                return s;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
