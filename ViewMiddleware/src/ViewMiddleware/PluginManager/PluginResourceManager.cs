/*
 * Keeps three plugin layers of script files in step with a remote package. For each layer, SetUpJS
 * has CheckLayer fetch a JSON descriptor and compare its MD5 with the cached zip. When they
 * differ, CheckLayer downloads and caches a new zip. The zip is then extracted next to the cache,
 * and ReadConfigAndCopy copies every listed file whose MD5 matches into the layer folder. When a
 * layer changes, UrlRefresh gives that layer's URL in the shared setting a fresh query string and
 * writes the serialized setting through the injected shared-memory service. All HTTP work blocks
 * on each task's Result.
 */
using Calabash.Common;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using ViewMiddleware.ShareMemory;

namespace ViewMiddleware.PluginManager
{
    [Inject]
    public class PluginResourceManager : IPluginResourceManager
    {
        public void SendRefreshCommand()
        {
        }

        public void SetUpJS()
        {
            // Layers are handled in order 1 to 3, and layer N maps to URL index N-1 in UrlRefresh,
            // so only the URL of a layer that CheckLayer reports as changed is rewritten.
            if (CheckLayer(LayerConfig.JsQueryUrl1, LayerConfig.JsSaveFileLayer1, LayerConfig.ViewMiddlewareLayer1))
            {
                UrlRefresh(0);
            }
            if (CheckLayer(LayerConfig.JsQueryUrl2, LayerConfig.JsSaveFileLayer2, LayerConfig.ViewMiddlewareLayer2))
            {
                UrlRefresh(1);
            }
            if (CheckLayer(LayerConfig.JsQueryUrl3, LayerConfig.JsSaveFileLayer3, LayerConfig.ViewMiddlewareLayer3))
            {
                UrlRefresh(2);
            }

        }

        /// <summary>
        /// 1.去地址拉取下js层
        /// 2.在本地先探测js层是否更新
        /// 3.记录需要更新的js层
        /// 4.替换对应的js
        /// 
        /// 1 检测是否更新
        /// 2 下载压缩包完成后解压，根据需要更新的文件的md5替换临时文件中的md5，此后再次刷新同样的页面，可以通过临时文件获取
        /// 3 如果只更新了部分文件，则只更新这几个文件列表，此后再次刷新同样的页面，可以通过临时文件获取
        /// </summary>
        bool CheckLayer(string jsQueryUrl, string jsSaveFile, string layerPath)
        {
            // Any failure, including a bad descriptor, a network error or a missing config.json,
            // is logged and becomes false, so the caller skips the URL refresh for this layer.
            try
            {
                if (!IsSecureUrl(jsQueryUrl))
                {
                    return false;
                }
                // Starts true, so a descriptor without an MD5, or a missing cached zip, leads to a
                // download.
                bool refreshFlag = true;
                using (HttpClient client = new HttpClient())
                {
                    // The descriptor is parsed as a JSON object; its MD5 property is read here and
                    // its Download property in DownAndUnZip.
                    JObject jobject = JsonConvert.DeserializeObject<JObject>(client.GetAsync(jsQueryUrl).Result.Content.ReadAsStringAsync().Result);
                    var token = jobject.GetValue("MD5");
                    if (token != null)
                    {
                        string md5 = token.Value<string>();

                        if (File.Exists(jsSaveFile))
                        {
                            using (FileStream stream = new FileStream(jsSaveFile, FileMode.Open, FileAccess.Read))
                            {
                                // A matching hash means the cached zip is already current, so no
                                // download is made.
                                if (this.verifyMd5Hash(stream, md5))
                                {
                                    refreshFlag = false;
                                }
                            }
                        }
                    }

                    if (refreshFlag)
                    {
                        // This branch returns true whatever the download and copy produce, so the
                        // layer's URL is refreshed after every download attempt.
                        DownAndUnZip(jobject, client, jsSaveFile, layerPath);
                        return true;
                    }
                    else
                    {
                        // The cached zip is extracted again and its files are recopied, so
                        // installed files that were deleted or altered since the last run are
                        // restored; true here means at least one file was copied.
                        this.UnZipFile(jsSaveFile);
                        return ReadConfigAndCopy(jsSaveFile, layerPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"J处理资源文件异常S{ex}");
            }

            return false;
        }

        void DownAndUnZip(JObject jobject, HttpClient client, string jsSaveFile, string layerPath)
        {
            var token = jobject.GetValue("Download");
            var md5Token = jobject.GetValue("MD5");
            // Nothing happens unless the descriptor has a Download URL that passes IsSecureUrl.
            if (token != null)
            {
                string copyUrl = token.Value<string>();
                if (!string.IsNullOrWhiteSpace(copyUrl) && IsSecureUrl(copyUrl))
                {
                    // When an MD5 is present, the package is written only after the stream's hash
                    // is checked. WriteJsZip then rewinds the stream, because hashing has read it
                    // to the end.
                    Stream stream = client.GetAsync(copyUrl).Result.Content.ReadAsStreamAsync().Result;
                    if (md5Token != null)
                    {
                        string md5 = md5Token.Value<string>();
                        if (string.IsNullOrWhiteSpace(md5))
                        {
                            this.WriteJsZip(stream, jsSaveFile);//将包写入缓存路径
                            this.UnZipFile(jsSaveFile);
                            this.ReadConfigAndCopy(jsSaveFile, layerPath);
                        }
                        if (verifyMd5Hash(stream, md5))
                        {
                            this.WriteJsZip(stream, jsSaveFile);//将包写入缓存路径
                            this.UnZipFile(jsSaveFile);
                            this.ReadConfigAndCopy(jsSaveFile, layerPath);
                        }
                    }
                    else
                    {
                        // Without an MD5 in the descriptor, the package is cached and installed
                        // with no hash check.
                        this.WriteJsZip(stream, jsSaveFile);//将包写入缓存路径
                        this.UnZipFile(jsSaveFile);
                        this.ReadConfigAndCopy(jsSaveFile, layerPath);
                    }
                }
            }
        }

        private void WriteJsZip(Stream file, string jsSaveFile)
        {
            var directory = Path.GetDirectoryName(jsSaveFile);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // FileMode.Create truncates an existing cache file, so the new package fully replaces
            // the old one.
            using (var fileStreamObj = new FileStream(jsSaveFile, FileMode.Create))
            {
                // Rewinds because the MD5 check may already have read the stream to its end.
                file.Position = 0;
                file.CopyTo(fileStreamObj);
            }
        }

        private void UnZipFile(string jsSaveFile)
        {
            if (File.Exists(jsSaveFile))
            {

                // Entries go into the cache folder beside the zip, where ReadConfigAndCopy later
                // looks for config.json and the listed files.
                string extractDir = Path.GetDirectoryName(jsSaveFile);
                using (ZipFile zip = ZipFile.Read(jsSaveFile))
                {
                    foreach (ZipEntry e in zip)
                    {
                        // Entries whose names resolve outside that folder, such as ..\x.js, are
                        // skipped instead of being extracted.
                        if (!IsWithinDirectory(extractDir, Path.Combine(extractDir, e.FileName)))
                        {
                            continue;
                        }
                        // Files left from an earlier package are overwritten without prompting.
                        e.Extract(extractDir, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
        }

        private bool ReadConfigAndCopy(string jsSaveFile, string layerPath)
        {
            bool ret = false;
            var dir = Path.GetDirectoryName(jsSaveFile);
            string configJson = string.Empty;
            // config.json must have been unpacked from the package; if it is absent, the reader
            // throws and CheckLayer reports false.
            using (var reader = new StreamReader(Path.Combine(dir, "config.json")))
            {
                configJson = reader.ReadToEnd();
            }
            if (!string.IsNullOrWhiteSpace(configJson))
            {
                // The expected shape is a FileList object holding a filelist array of entries with
                // fullname and md5; any other shape, or an empty file, yields false.
                var token = JsonConvert.DeserializeObject<JObject>(configJson).GetValue("FileList");
                if (token != null && token is JObject)
                {
                    var fileListToken = (token as JObject).GetValue("filelist");
                    if (fileListToken != null && fileListToken is JArray)
                    {
                        foreach (JToken jtoken in (fileListToken as JArray))
                        {
                            // Each array item is cast to JObject, so an item that is not an object
                            // throws.
                            JObject jFileObject = (JObject)jtoken;
                            var fullnameToken = jFileObject.GetValue("fullname");
                            var md5Token = jFileObject.GetValue("md5");
                            if (fullnameToken != null && md5Token != null)
                            {
                                string fullname = fullnameToken.Value<string>();
                                string md5 = md5Token.Value<string>();
                                string orgPath = Path.Combine(dir, fullname);
                                // TrimStart with a character array drops any leading run of the
                                // letters in BrowserView, then any leading backslashes; for
                                // example BrowserView\js\app.js becomes js\app.js under the layer
                                // folder.
                                string destPath = Path.Combine(layerPath, fullname.TrimStart("BrowserView".ToArray()).TrimStart(@"\".ToArray()));
                                // An entry whose source or destination climbs out of its root, for
                                // example through .., is skipped.
                                if (!IsWithinDirectory(dir, orgPath) || !IsWithinDirectory(layerPath, destPath))
                                {
                                    continue;
                                }
                                bool isCopied = ValidateNeedCopyAndCopy(orgPath, destPath, md5);
                                // ret becomes true as soon as any one file is copied.
                                ret |= isCopied;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The package and its MD5 come only over https, which proves the update host; plain http
        /// only from this machine (the local stand-in of the update host).
        /// </summary>
        private static bool IsSecureUrl(string url)
        {
            Uri uri;
            // Relative or malformed strings fail TryCreate and return false; a loopback host
            // passes whatever its scheme.
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttps || uri.IsLoopback);
        }

        private static bool IsWithinDirectory(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir);
            // The trailing separator keeps out siblings that share a prefix: with root
            // C:\app\Layer1\, the path C:\app\Layer10\a.js does not match.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // Both paths are made absolute first, so .. segments are resolved before the
            // comparison, which ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool ValidateNeedCopyAndCopy(string orgPath, string destPath, string md5)
        {
            // A source file that is missing, or whose hash differs from the listed md5, is not
            // copied, so the installed file stays as it was.
            if (File.Exists(orgPath) && verifyMd5Hash(orgPath, md5))
            {
                var destDirectory = Path.GetDirectoryName(destPath);
                if (!Directory.Exists(destDirectory))
                {
                    Directory.CreateDirectory(destDirectory);
                }
                if (File.Exists(destPath))
                {
                    // An installed file that already matches md5 is left alone and counts as no
                    // change.
                    if (verifyMd5Hash(destPath, md5))
                        return false;
                }

                File.Copy(orgPath, destPath, true);

                Console.WriteLine("Copy to:" + destPath);
                // true tells ReadConfigAndCopy that the layer changed.
                return true;
            }
            return false;
        }

        string getMd5Hash(Stream stream)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Hashes from the stream's current position to its end.
            byte[] data = md5.ComputeHash(stream);
            StringBuilder sBuilder = new StringBuilder();
            // Loop through each byte of the hashed data  
            // and format each one as a hexadecimal string.    
            for (int i = 0; i < data.Length; i++)
            {
                // x2 gives two lower-case hex digits per byte, so the 16-byte digest becomes a
                // 32-character string.
                sBuilder.Append(data[i].ToString("x2"));
            }
            // Return the hexadecimal string.  
            return sBuilder.ToString();
        }

        /// <summary>
        /// Reads the stream to its end without rewinding it. The comparison ignores case, so
        /// upper-case md5 values in a descriptor still match.
        /// </summary>
        bool verifyMd5Hash(Stream stream, string hash)
        {
            // Hash the input.  
            string computedHash = getMd5Hash(stream);
            // Create a StringComparer an compare the hashes.  
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (0 == comparer.Compare(computedHash, hash))
            {
                return true;
            }
            return false;
        }

        bool verifyMd5Hash(string path, string hash)
        {
            // Opens the file read-only just for the hash; a file that cannot be opened makes this
            // throw.
            using (FileStream jsFile = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                string computedHash = getMd5Hash(jsFile);
                StringComparer comparer = StringComparer.OrdinalIgnoreCase;
                if (0 == comparer.Compare(computedHash, hash))
                {
                    return true;
                }
            }
            return false;
        }

        public void UrlRefresh(int layerIndex)
        {
            Console.WriteLine("UrlRefresh:" + layerIndex);
            // Does nothing when there is no current setting or when there are fewer than
            // layerIndex+1 URLs.
            if (Config.CurrentSetting != null && Config.CurrentSetting.Urls.Count > layerIndex)
            {
                string url = Config.CurrentSetting.Urls[layerIndex];
                string layerParam = "Layer" + (layerIndex + 1).ToString();
                // Example: with layerIndex 1, a URL ending in .../Layer2?r=abc loses everything
                // after its last Layer2 and becomes .../Layer2?r=<new guid>, a value that differs
                // on each call.
                int index = url.LastIndexOf(layerParam);
                url = url.Substring(0, index + layerParam.Length) + "?r=" + Guid.NewGuid();
                Config.CurrentSetting.Urls[layerIndex] = url;
                // The whole setting is serialized and written, not just the changed URL.
                broswerShareMemoryService.Write(Config.CurrentSetting.Serialize());
            }
        }


        /// <summary>
        /// Set once by the constructor and used only by UrlRefresh.
        /// </summary>
        IBroswerShareMemoryService broswerShareMemoryService;
        public PluginResourceManager(IBroswerShareMemoryService broswerShareMemoryService)
        {
            this.broswerShareMemoryService = broswerShareMemoryService;
        }
    }
}
