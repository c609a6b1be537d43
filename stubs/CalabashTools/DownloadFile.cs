// Stands in for CalabashTools.DownloadFile and DownloadResult of the maker's CalabashTools library (HttpWebRequest download with progress and MD5 check),
// and for Calabash.Net.Download of the maker's libraries (the same download on a background thread).
using System;
using System.IO;
using System.Net;

namespace CalabashTools
{
    public enum DownloadResult
    {
        OK,
        DownloadApkOK = OK,
        EmptyUrl,
        NoHttpRes,
        NoRes,
        ErrorInDownload,
        ErrorInMD5
    }

    public class DownloadFile
    {
        public string url;
        public string fullname;
        public string md5;

        /// <summary>Progress in percent (0..100) while the file comes in.</summary>
        public event Action<object, double> OnProgressChanged;

        public DownloadFile(string url, string directory, string fileName, string md5 = "")
        {
            this.url = url;
            this.fullname = Path.Combine(directory, fileName);
            this.md5 = md5;
        }

        /// <summary>Saves url to fullname; with an md5 given, the file must match it (any case).</summary>
        public DownloadResult Download()
        {
            if (string.IsNullOrEmpty(url)) return DownloadResult.EmptyUrl;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)WebRequest.Create(url).GetResponse();
            }
            catch (Exception)
            {
                return DownloadResult.NoHttpRes;
            }
            using (response)
            {
                if (response.StatusCode != HttpStatusCode.OK) return DownloadResult.NoRes;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fullname));
                    long total = response.ContentLength, done = 0;
                    using (var input = response.GetResponseStream())
                    using (var output = File.Create(fullname))
                    {
                        var buffer = new byte[81920];
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            done += n;
                            if (total > 0) OnProgressChanged?.Invoke(this, done * 100.0 / total);
                        }
                    }
                    OnProgressChanged?.Invoke(this, 100.0);
                }
                catch (Exception)
                {
                    return DownloadResult.ErrorInDownload;
                }
            }
            if (!string.IsNullOrEmpty(md5) && !MD5.Md5File2(fullname).Equals(md5, StringComparison.OrdinalIgnoreCase))
                return DownloadResult.ErrorInMD5;
            return DownloadResult.OK;
        }
    }
}

namespace Calabash.Net
{
    /// <summary>Stands in for Calabash.Net.Download of the maker's libraries: a download on a background thread that reports progress
    /// (percent) and, once the file is complete, its path.</summary>
    public class Download
    {
        public Action<object, double> OnProgressChanged;
        public Action<object, string> OnDownloadCompleted;

        private readonly string _url;
        private readonly string _fullname;

        public Download(string url, string directory, string fileName)
        {
            _url = url;
            _fullname = Path.Combine(directory, fileName);
        }

        /// <summary>Starts the download; the file is written as name.tmp and renamed when complete.</summary>
        public void Start()
        {
            new System.Threading.Thread(() =>
            {
                var file = new CalabashTools.DownloadFile(_url, Path.GetDirectoryName(_fullname), Path.GetFileName(_fullname) + ".tmp");
                file.OnProgressChanged += (s, p) => OnProgressChanged?.Invoke(this, p);
                if (file.Download() != CalabashTools.DownloadResult.OK) return;
                if (File.Exists(_fullname)) File.Delete(_fullname);
                File.Move(file.fullname, _fullname);
                OnDownloadCompleted?.Invoke(this, _fullname);
            }) { IsBackground = true }.Start();
        }
    }
}
