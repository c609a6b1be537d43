using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using CalabashShare;
using DataUpload;
using Xunit;

namespace Calabash.Tests.DataUpload
{
    public class UploadTests
    {
        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 bytes, 32 characters, the form in which resid and tag
        /// are posted.
        /// </summary>
        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
        }

        [Fact]
        public void Start_PostsTheCopiedFilesOfTheData2SHRecordToTheUploadServer()
        {
            using (LocalHttpServer server = new LocalHttpServer((path, body) => Encoding.UTF8.GetBytes("{\"Code\":0,\"Msg\":\"ok\",\"Data\":{\"IsFull\":false}}")))
            {
                // The upload server is a host: DataConfig's address points at the listener.
                typeof(DataConfig).GetField("DATA_UPLOAD_UPLOAD", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, server.Url + "/upload");
                // The copy folder AccountFramework fills is pointed at a folder of this test's own.
                string copyData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                typeof(DataConfig).GetField("SCORE_COPY_DATA_DIRECTORY", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, copyData);
                string resid = Guid.NewGuid().ToString("N");
                // The record as AccountFramework leaves it: UTF-16 fields joined by '|', ended by "\0".
                byte[] record = Encoding.Unicode.GetBytes("主播|1001|douyu|9527|" + resid + "|token|gid42\0");
                using (ShareMemory memory = ShareBLL.GenerateShareMemory("Data2SH", 40960))
                {
                    // The whole 40960-byte region is zeroed first so that a longer record left by
                    // an earlier run leaves no bytes after this record's "\0".
                    memory.Write(new byte[40960], 0, 40960);
                    memory.Write(record, 0, record.Length);
                }
                string folder = HandlerBLL.GetDataUploadCopyFolder(resid);
                // One data file named "0" in the resid's copy folder; its '+' is expected to be
                // posted as "#2B" (see the data assertion).
                File.WriteAllText(Path.Combine(folder, "0"), "{\"fans\":\"a+b\"}");
                try
                {
                    Assert.Equal(1, UploadBLL.Start());

                    Tuple<string, string> request = server.Next(5000);
                    Assert.Equal("/upload", request.Item1);
                    Dictionary<string, string> form = new Dictionary<string, string>();
                    // Each pair is split before unescaping, so an escaped '&' or '=' inside a
                    // value stays inside that value.
                    foreach (string pair in request.Item2.Split('&'))
                        form[pair.Split('=')[0]] = Uri.UnescapeDataString(pair.Split('=')[1]);
                    Assert.Equal("{\"fans\":\"a#2B#b\"}", form["data"]);
                    Assert.Equal(Md5(resid), form["resid"]);
                    Assert.Equal("gid42", form["gid"]);
                    // Only the lower-case tag is compared: the MD5 of gid, platform and room
                    // joined by '|'.
                    Assert.Equal(Md5("gid42|douyu|9527"), form["tag"].ToLower());
                    Assert.Equal("1", form["no"]);
                    Assert.Equal("1", form["total"]);
                }
                finally
                {
                    // Removed even when an assertion fails; the DataConfig fields stay pointed at
                    // this path.
                    Directory.Delete(copyData, true);
                }
            }
        }
    }
}
