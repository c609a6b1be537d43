using System;
using System.Collections.Generic;
using System.Text;
using CalabashShare;
using Calabash.Business.DataUpload.Model.Response;
using Calabash.Business.DataUpload.Model;
using Calabash.Log;
using System.IO;
using CalabashTools;
using DataUpload.Model;
namespace DataUpload
{
    //业务处理类
    public class HandlerBLL
    {
        //从共享内存中取出resid
        public static String GetResourceID(ShareMemory shareMemory)
        {
            // A null handle returns "" instead of throwing, so callers must treat "" as "not
            // available".
            if (shareMemory == null)
            {
                return "";
            }
            // Each getter reads and parses the whole buffer on its own, so calling two getters in
            // a row can return fields from different records if the memory is rewritten between
            // the calls.
            byte[] buf = new byte[DataConfig.BUF_SIZE];
            shareMemory.Read(ref buf, 0, DataConfig.BUF_SIZE);

            // Trailing zero bytes of the fixed buffer are stripped before splitting, so an unused
            // region yields an empty string and too few fields.
            String str = Encoding.Unicode.GetString(buf).Replace("\0", "");
            // The shared memory holds one '|'-separated record; field 2 is the platform ID, 3 the
            // room, 4 the resource ID and 6 the gid. Each getter returns "" when the record has
            // too few fields.
            String[] args = str.Split(new char[] { '|' });
            if (args == null || args.Length < 5)
            {
                return "";
            }
            // Fields are counted from zero, so the resource ID is the fifth field and the record
            // needs at least five.
            String resID = args[4];
            return resID;
        }
        //取gid
        public static String GetGid(ShareMemory shareMemory)
        {
            if (shareMemory == null)
            {
                return "";
            }
            byte[] buf = new byte[DataConfig.BUF_SIZE];
            shareMemory.Read(ref buf, 0, DataConfig.BUF_SIZE);

            // The buffer is decoded as UTF-16, so whatever writes the record must store it in that
            // encoding for the fields to split correctly.
            String str = Encoding.Unicode.GetString(buf).Replace("\0", "");
            String[] args = str.Split(new char[] { '|' });
            // Six fields or fewer means the gid field is absent, e.g. "a|b|c|d|e|f" gives ""; the
            // other getters apply the same count rule for their own index.
            if (args == null || args.Length < 7)
            {
                return "";
            }
            String gid = args[6];
            return gid;

        }

        /// <summary>
        /// 获得直播平台ID
        /// </summary>
        public static string GetPlatformId(ShareMemory shareMemory)
        {
            if (shareMemory == null)
            {
                return "";
            }
            byte[] buf = new byte[DataConfig.BUF_SIZE];
            shareMemory.Read(ref buf, 0, DataConfig.BUF_SIZE);

            String str = Encoding.Unicode.GetString(buf).Replace("\0", "");
            String[] args = str.Split(new char[] { '|' });
            if (args == null || args.Length < 3)
            {
                return "";
            }
            // Index 2 is the third field, which is why three fields are the minimum.
            String platformId = args[2];
            return platformId;
        }

        /// <summary>
        /// 获得直播间
        /// </summary>
        public static string GetRoom(ShareMemory shareMemory)
        {
            if (shareMemory == null)
            {
                return "";
            }
            byte[] buf = new byte[DataConfig.BUF_SIZE];
            shareMemory.Read(ref buf, 0, DataConfig.BUF_SIZE);

            String str = Encoding.Unicode.GetString(buf).Replace("\0", "");
            String[] args = str.Split(new char[] { '|' });
            if (args == null || args.Length < 4)
            {
                return "";
            }
            // Index 3 is the fourth field, which is why four fields are the minimum.
            String room = args[3];
            return room;
        }

        //创建资源复制文件夹
        public static string GetDataUploadCopyFolder(string resourceID)
        {
            // Each resource gets its own subfolder under the copy directory; an empty string is
            // returned if the folder cannot be created, so callers must check for it.
            String path = System.IO.Path.Combine(DataConfig.SCORE_COPY_DATA_DIRECTORY,
                    String.Format("{0}", resourceID));
            try
            {
                DirectoryBLL.CreateFolder(path, System.IO.FileAttributes.Normal);
                return path;
            }
            catch
            {
                // The bare catch swallows every exception from folder creation, so the cause of
                // the failure is lost.
                return String.Empty;
            }
        }

        public static string GetPackDataCacheFilePath(string resourceID)
        {
            try
            {
                // The folder is created before the cache file inside it; any failure in either
                // step returns an empty string.
                string path = System.IO.Path.Combine(DataConfig.SCORE_PACK_DATA_DIRECTORY,
                String.Format("{0}", resourceID));
                DirectoryBLL.CreateFolder(path, System.IO.FileAttributes.Normal);
                // This rebuilds the same folder path as above and adds the file name, so the file
                // always sits inside the folder that was just created.
                string fileName = System.IO.Path.Combine(DataConfig.SCORE_PACK_DATA_DIRECTORY,
                        String.Format("{0}", resourceID), Encrypt.TEXT("packDataCache"));
                FileIO.CreateFile(fileName);
                return fileName;
            }
            catch
            {
                return String.Empty;
            }
        }


        /// <summary>
        /// 调用该业务上传数据并解析返回的json字符串
        /// </summary>
        /// <param name="jsonData">被上传的json数据</param>
        /// <returns>业务服务端返回的数据信息</returns>
        public static UploadResponse DataUploadRequest(string gid, string jsonData, string resid, int num, int total, string tag)
        {
            // Empty data returns null without any request; null also means an empty server reply,
            // so callers cannot tell the two apart.
            if (String.IsNullOrEmpty(jsonData))
            {
                return null;
            }
            // '+' and '&' are replaced before the MD5 is taken, so the hash covers the escaped
            // text that is actually posted, not the caller's original JSON.
            Dictionary<string, string> dict = GetSpecialChar();
            foreach (string key in dict.Keys)
            {
                jsonData = jsonData.Replace(key, dict[key]);
            }
 
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("clientid", DataConfig.CLIENT_ID);
            param.Add("gid", gid);
            param.Add("type", DataConfig.TYPE);
            param.Add("data", jsonData);
            param.Add("md5", MD5.MD5String(jsonData).ToLower());
            // The resource ID is sent only as its lowercase MD5, while the data hash uses the same
            // lowercase form.
            param.Add("resid", MD5.MD5String(resid).ToLower());
            // The part number and the total are sent as decimal strings, e.g. 2 and 5 become "2"
            // and "5".
            param.Add("no", num.ToString());
            param.Add("total", total.ToString());
            param.Add("tag", tag);

            // Unlike the other network calls in this class, nothing here catches exceptions, so an
            // exception from the post or from the JSON parse reaches the caller.
            string result = Network.PostWebRequest(DataConfig.DATA_UPLOAD_UPLOAD, param);

            if (String.IsNullOrEmpty(result))
            {
                return null;
            }

            return SerializeJson< UploadResponse>.Instance(result) ;
 
        }

        /// <summary>
        /// 获得上传时间
        /// </summary>
        /// <returns></returns>
        public static int GetUploadSleepTime()
        {
            try
            {
                // A null reply makes the Split below throw, and the catch turns that into 0.
                string result = Network.HttpGetConnectToServer(string.Format("{0}?t={1}",DataConfig.DATA_UPLOAD_CONFIG_URL , DataConfig.TypeConfig), 15000);
                // The reply must have exactly three '|'-separated fields with the interval in the
                // third, e.g. "x|y|30" gives 30. Any other shape, a non-numeric value or a network
                // error gives 0.
                string[] p = result.Split('|');
                if (p == null || p.Length != 3)
                {
                    return 0;
                }
                // A value such as "x|y|-5" is returned as -5 and "x|y|" throws and gives 0, so
                // callers must handle zero and negative intervals.
                return Convert.ToInt32(p[2]);
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 服务器上传数据前的验证
        /// </summary>
        /// <param name="stateModel">状态信息</param>
        /// <returns></returns>
        public static Boolean CheckState(StateModel stateModel)
        {
            // Only the exact reply "1" counts as passing; empty replies, other text and exceptions
            // all give false.
            if (stateModel == null)
            {
                return false;
            }
            try
            {
                string data = SerializeJson<StateModel>.ConvertJson(stateModel);
                // The model is posted as a JSON body in UTF-8 with a 10000 timeout. A
                // serialization error is caught below like a network error.
                string result = Network.PostWebRequest(DataConfig.DATA_UPLOAD_CHECK_STATE_URL, data, Encoding.UTF8, 10000);
                // The comparison is exact and case-sensitive, so a reply such as "1\r\n" or " 1"
                // counts as failing.
                if (!string.IsNullOrEmpty(result) && result.Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 服务器上传数据前的验证
        /// </summary>
        /// <param name="auditModel">审核信息</param>
        /// <returns></returns>
        public static Boolean CheckAudit(AuditModel auditModel)
        {
            // Same rule as CheckState: only the exact reply "1" passes, and every failure path
            // returns false.
            if (auditModel == null)
            {
                return false;
            }
            try
            {
                string data = SerializeJson<AuditModel>.ConvertJson(auditModel);
                // This posts to the total-check URL rather than the state-check URL. Otherwise it
                // is the same request as CheckState.
                string result = Network.PostWebRequest(DataConfig.DATA_UPLOAD_CHECK_TOTAL_URL, data, Encoding.UTF8, 10000);
                if (!string.IsNullOrEmpty(result) && result.Equals("1"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获得TAG标识
        /// </summary>
        /// <param name="gid"></param>
        /// <param name="paltformId"></param>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetTag(string gid, string paltformId, string room)
        {
            // The tag hashes gid, platform ID and room joined by '|', so changing the separator or
            // order changes every tag sent with uploads.
            return MD5.MD5String(gid + '|' + paltformId + '|' + room);

        }

        /// <summary>
        /// A new dictionary is built on each call; keys are replaced in dictionary order, so a new
        /// replacement must not create text that a later key would match again.
        /// </summary>
        public static Dictionary<string ,string > GetSpecialChar()
        {
            // A collection initializer throws ArgumentException on a duplicate key, so adding an
            // entry whose key equals an existing one makes every call fail.
            return new Dictionary<string, string > { { Encrypt.TEXT("+"),Encrypt.TEXT("#2B#")}, 
                                                     {Encrypt.TEXT("&"),Encrypt.TEXT("#26#")} };
        }
    }
}
