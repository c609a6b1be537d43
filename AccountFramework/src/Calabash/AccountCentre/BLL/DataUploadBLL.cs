using Calabash.AccountCentre.Conf;
using Calabash.Business.DataUpload.Model;
using Calabash.Business.Score.Model;
using CalabashShare;
using CalabashTools;
using System;
using System.Text;

namespace Calabash.AccountCentre.BLL
{
    //数据上报公共使用方法
    public class DataUploadBLL
    {
        /// <summary>
        /// 启动指定名称的进程
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="exeName"></param>
        /// <param name="pName"></param>
        /// <param name="tryTimes">not used: one launch is made</param>
        public static void StartupProcessByName(string dir, string exeName, string pName, int tryTimes = 5)
        {
            // Any failure while checking or launching is ignored.
            try
            {
                // Launches once if the process is not seen running; the call does not wait, so
                // the launched process may not be visible yet and is not launched again.
                if (!SysCtrl.IsProcessRunning(pName))
                {
                    // pName must be the name the launched program runs under, or the check never
                    // sees it and every call starts another copy; the call passes an empty
                    // argument string.
                    SysCtrl.StartupAppUnlockWithoutWait(dir, exeName, ""); 
                }
            }
            catch { } 
        }

        /// <summary>
        /// 获取直播间资源缓存模型
        /// </summary>
        /// <param name="cacheStorage"></param>
        /// <param name="anchor"></param>
        /// <returns></returns>
        public static ResourceCacheModel GetResourceCacheModel(ResourceCacheStorage cacheStorage, Anchor anchor)
        {
            // Null name, id, platform or room fields are passed on as empty strings, so the lookup
            // always gets four non-null keys.
            if (anchor == null || anchor.UniqueRoom == null || cacheStorage == null) return null;
            string anchorName = anchor.Name == null ? "" : anchor.Name;
            string anchorId = anchor.Id == null ? "" : anchor.Id;
            string platformId = anchor.UniqueRoom.PlatformId == null ? "" : anchor.UniqueRoom.PlatformId;
            string roomName = anchor.UniqueRoom.RoomName == null ? "" : anchor.UniqueRoom.RoomName;
            // The four keys go in the order name, id, platform, room; all are strings, so swapping
            // two still compiles.
            return cacheStorage.GetCacheModel(anchorName, anchorId, platformId, roomName);
        }
 
        /// <summary>
        /// 发送文本内容
        /// </summary>
        /// <param name="shareMemory"></param>
        /// <param name="cacheModel"></param>
        /// <param name="gid"></param>
        public static void SendTextContent(ShareMemory shareMemory, ResourceCacheModel cacheModel, string gid)
        {
            // With either one null nothing is written, so the previous record stays readable in
            // the block.
            if (shareMemory == null || cacheModel == null) return;
            string record = string.Empty;
            try
            {
                // The seven fields are joined with '|' in this exact order, the gid of the upload
                // check last; the reading side (DataUpload's HandlerBLL) splits on the same separator.
                record = string.Format(Encrypt.TEXT("{0}|{1}|{2}|{3}|{4}|{5}|{6}"), cacheModel.AnchorName, cacheModel.AnchorID, cacheModel.PlatformID, cacheModel.RoomName, cacheModel.ResourceID, cacheModel.Token, gid); 
                // UTF-16 bytes with a trailing null character mark the end of the string inside
                // the shared memory block; the reader drops every null, so the block is zeroed
                // first, or a longer earlier record would leave its tail behind this one.
                byte[] send = Encoding.Unicode.GetBytes(record + Encrypt.TEXT("\0"));
                shareMemory.Write(new byte[DataUploadConfig.BUF_SIZE], 0, DataUploadConfig.BUF_SIZE);
                // Zeroing covers BUF_SIZE bytes, 40960 / 2 = 20480 UTF-16 characters, so a record
                // of up to 20479 characters plus its null lies inside the cleared area.
                shareMemory.Write(send, 0, send.Length);
            }
            catch (Exception ex)
            {
                // Errors are shown and not rethrown. If the second write fails, the block is left
                // zeroed with no record in it.
                Error.ShowError(ex);
            }
        }

        /// <summary>
        /// 距上次检测时间是否已满足检测休眠时间
        /// checkSleepTime：要求的相隔秒数
        /// checkTime：上次检测的秒级时间戳
        /// </summary>
        /// <param name="checkSleepTime"></param>
        /// <param name="checkTime"></param>
        /// <returns></returns>
        public static bool CanCheckSuccessByTime(int checkSleepTime, int checkTime)
        {
            // Both sides are second stamps; for a 300 second sleep and a last check at 1000, true
            // is returned from 1300 on.
            int interval = DateTimeBLL.CurrentSecondStamp() - checkTime;
            // The bound is inclusive: exactly checkSleepTime seconds after the check counts. A
            // checkTime ahead of now gives a negative interval, so any non-negative sleep returns
            // false.
            return checkSleepTime <= interval ? true : false;
        }

        /// <summary>
        /// 获取检测数据上报程序最大休眠时间
        /// </summary>
        /// <returns></returns>
        public static int GetStartSleepTime()
        {
            // The reply is expected as three '|' separated fields; the first is the maximum sleep.
            // Any other shape, a bad number or a network failure gives -1.
            try
            {
                // The query value "2" equals DataUploadConfig.TypeConfig. A null reply makes Split
                // throw, and the catch turns that into -1.
                string res = Network.HttpGetConnectToServer(string.Format("{0}?t={1}", DataUploadConfig.DATA_UPLOAD_CONFIG_URL, "2"), 15000);
                string[] sArray = res.Split('|');
                // For a reply of "600|60|x" this gives 600. A trailing separator makes four fields
                // and gives -1. A server value of -1 cannot be told apart from a failure.
                if (sArray == null || sArray.Length != 3) return -1;
                else return Convert.ToInt32(sArray[0]);
            }
            catch (Exception) { return -1; }
        }

        /// <summary>
        /// 获取检测数据上报程序最小休眠时间
        /// </summary>
        /// <returns></returns>
        public static int GetCheckSleepTime()
        {
            // Same request and reply as GetStartSleepTime, but the second field is returned; each
            // call makes its own request.
            try
            {
                string res = Network.HttpGetConnectToServer(string.Format("{0}?t={1}", DataUploadConfig.DATA_UPLOAD_CONFIG_URL, "2"), 15000);
                string[] sArray = res.Split('|');
                // For "600|60|x" this returns 60.
                if (sArray == null || sArray.Length != 3) return -1;
                else return Convert.ToInt32(sArray[1]);
            }
            catch (Exception) { return -1; }
        }

        /// <summary>
        /// 获取直播间标识
        /// </summary>
        /// <param name="gid"></param>
        /// <param name="paltformId"></param>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetTag(string gid, string paltformId, string room)
        { return MD5.MD5String(gid + '|' + paltformId + '|' + room); }
    }
}
