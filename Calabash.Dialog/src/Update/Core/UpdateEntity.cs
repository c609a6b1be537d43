using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Calabash.Dialog.Update.Core
{
    /// <summary>
    /// 自动更新：从 URL 下载安装文件到临时目录并报告进度（完成时只报告一次 100），Install 运行下载的安装文件
    /// </summary>
    public class UpdateEntity
    {
        public event ProgressChangedHandler OnProgressChanged;

        public string URL { get; set; }

        private string _file;

        private bool _downloading;

        public void Update()
        {
            if (_downloading || string.IsNullOrEmpty(URL))
            {
                return;
            }
            _downloading = true;
            // Keeps the file name from the URL and saves into the temp folder, replacing any file
            // of the same name.
            _file = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(URL).LocalPath));
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (s, e) =>
            {
                // Values under 100 pass through; 100 comes only from the completion handler, so it
                // is reported once.
                if (e.ProgressPercentage < 100)
                {
                    OnProgressChanged?.Invoke(this, e.ProgressPercentage);
                }
            };
            client.DownloadFileCompleted += (s, e) =>
            {
                _downloading = false;
                client.Dispose();
                // A failed or cancelled download reports no 100, and the flag is still cleared.
                if (e.Error == null && !e.Cancelled)
                {
                    OnProgressChanged?.Invoke(this, 100d);
                }
            };
            client.DownloadFileAsync(new Uri(URL), _file);
        }

        public void Install()
        {
            // Does nothing before a download starts, while one is running, or if the file is gone.
            if (string.IsNullOrEmpty(_file) || _downloading || !File.Exists(_file))
            {
                return;
            }
            Process.Start(_file);
        }
    }
}
