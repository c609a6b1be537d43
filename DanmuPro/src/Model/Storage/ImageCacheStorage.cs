/*
 * Maps image URLs to files in a local cache folder and downloads each image the first time it is
 * requested. The constructor first resolves the cache folder and the JSON index path into static
 * fields, then loads the URL-to-file dictionary from that index, so GetPath must run before
 * GetDic. GetCachePath reads and extends the dictionary in memory and fetches missing files over
 * HTTP. The index is written to disk only when SaveDic is called.
 */
namespace DanmuPro.Model.Storage
{
    using CalabashTools;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;

    class ImageCacheStorage
    {
        private static string ImageCacheJson;

        private static string ImageCacheFolder;

        private static ImageCacheStorage _instance;
        /// <summary>
        /// Keys are the original URLs and values are full local file paths.
        /// </summary>
        private Dictionary<string, string> _imageCacheDic = new Dictionary<string, string>();

        private ImageCacheStorage()
        {
            GetPath();
            GetDic();
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns>内存数据</returns>
        public static ImageCacheStorage Instance()
        {
            if (null == ImageCacheStorage._instance)
            {
                ImageCacheStorage._instance = new ImageCacheStorage();
            }
            return ImageCacheStorage._instance;
        }

        /// <summary>
        /// 获取缓存控制列表和图片存放路径
        /// </summary>
        private void GetPath()
        {
            string cache = System.IO.Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"), Encrypt.TEXT("Cache"));

            FileIO.CreateFolder(cache);
            ImageCacheJson = System.IO.Path.Combine(cache, Encrypt.TEXT("ImageCache.json"));
            ImageCacheFolder = System.IO.Path.Combine(cache, Encrypt.TEXT("Images"));
            FileIO.CreateFolder(ImageCacheFolder);
        }

        /// <summary>
        /// 读取配置文件，如果为空，那么初始化缓存列表
        /// </summary>
        private void GetDic()
        {
            if (ImageCacheJson != null)
            {
                if (!FileIO.ExistFile(ImageCacheJson))
                {
                    FileIO.CreateFile(ImageCacheJson);
                }

                string _jsonReadFromFile = FileIO.ReadFromFile(ImageCacheJson, false);
                // If the index does not parse to a dictionary, the empty one from the field
                // initializer stays in place.
                if (SerializeJson<Dictionary<string, string>>.Instance(_jsonReadFromFile) != null)
                {
                    this._imageCacheDic = SerializeJson<Dictionary<string, string>>.Instance(_jsonReadFromFile);
                }
            }
        }

        /// <summary>
        /// 从缓存获取图片的本地地址，如果没有，就去服务器下载；地址为空时返回默认图片
        /// </summary>
        /// <param name="url">图片在服务器的地址</param>
        /// <returns>缓存的本地地址</returns>
        public string GetCachePath(string url)
        {
            if (!string.IsNullOrEmpty(url) && this._imageCacheDic != null)
            {
                string name = Regex.Replace(url, "[<>/\\|:\"?*]", "");
                string img = System.IO.Path.Combine(ImageCacheFolder, name);

                // A URL is recorded only after DownloadPicture returns without throwing. A failed
                // request leaves it unrecorded, and it is tried again on the next call. A text/
                // response returns false without throwing, and its URL is still recorded.
                if (!this._imageCacheDic.ContainsKey(url))
                {
                    try
                    {
                        this.DownloadPicture(url, img, -1);
                        this._imageCacheDic.Add(url, img);
                    }
                    catch
                    {
                        ConsoleBLL.WriteLine("下载图片失败！", System.ConsoleColor.White);
                    }
                }
                else
                {
                    // A recorded URL whose file is missing, for example after a text/ response or
                    // a deleted file, is downloaded again and the dictionary is left as it is.
                    if (!FileIO.ExistFile(img))
                    {
                        try
                        {
                            this.DownloadPicture(url, img, -1);
                        }
                        catch
                        {
                            ConsoleBLL.WriteLine("下载图片失败！", System.ConsoleColor.White);
                        }
                    }
                }
                // The local path is returned even when the download failed, so a caller can get a
                // path to a file that does not exist.
                return img;
            }
            return DanmuPro.ViewBLL.MainViewBLL.GetMarketBlockLoadingDefaultImage();
        }

        /// <summary>
        /// 将数据存储到Json并写入文件
        /// </summary>
        public void SaveDic()
        {
            if (this._imageCacheDic != null)
            {
                if (!FileIO.ExistFile(ImageCacheJson))
                {
                    FileIO.CreateFile(ImageCacheJson);
                }

                // Writes the whole dictionary, including URLs whose download returned false.
                string _jsonConvert = SerializeJson<Dictionary<string, string>>.ConvertJson(_imageCacheDic);
                FileIO.Write2File(ImageCacheJson, _jsonConvert, false);
            }
        }

        private bool DownloadPicture(string picUrl, string savePath, int timeOut)
        {
            bool isSaved = false;
            WebResponse response = null;
            Stream stream = null;
            try
            {
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(picUrl);
                // Timeout is in milliseconds; -1 keeps the request default. GetCachePath passes
                // -1, and a request that times out throws and its caller catches it.
                if (timeOut != -1)
                {
                    req.Timeout = timeOut;
                }

                response = req.GetResponse();
                stream = response.GetResponseStream();

                // Responses with a text/ content type, such as an HTML error page, are not saved,
                // and the method returns false.
                if (!response.ContentType.ToLower().StartsWith("text/"))
                {
                    isSaved = SaveBinaryFile(response, savePath);
                }
                return isSaved;
            }
            finally
            {
                // Both the stream and the response are closed whether the request succeeded or
                // threw. Any exception still propagates to GetCachePath, which catches it.
                if (stream != null)
                {
                    stream.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        private bool SaveBinaryFile(WebResponse response, string savePath)
        {
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {
                // An existing file at savePath is deleted first so the new download replaces it
                // completely.
                if (System.IO.File.Exists(savePath))
                {
                    System.IO.File.Delete(savePath);
                }
                outStream = System.IO.File.Create(savePath);
                inStream = response.GetResponseStream();
                int l;
                // Copies in chunks of at most 1024 bytes until Read returns 0. For example, a
                // 2500-byte body arrives as 1024, 1024, 452 and then 0 when each read fills what
                // it can.
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                    {
                        outStream.Write(buffer, 0, l);
                    }
                }
                while (l > 0);
                return true;
            }
            finally
            {
                if (outStream != null)
                {
                    outStream.Close();
                }
                if (inStream != null)
                {
                    inStream.Close();
                }
            }
        }
    }
}
