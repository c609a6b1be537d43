/*
 * Buffers chat, gift and other room events and appends them as timestamped text lines to log files
 * grouped by day and room, starting a new numbered file once one reaches 10 MB. OnDanmuListReceive
 * copies each incoming item into up to three bounded queues (all events, chat only, gift only),
 * depending on the settings flags. One background loop drains those queues once a second, formats
 * each item and appends the line to the matching StringBuilder. A second loop, at the configured
 * save rate, appends each builder to its current file and then clears it. Queues and builders are
 * shared between the caller's thread and both loops and are guarded with lock on each object, and
 * ClearObject empties everything and ends both loops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calabash.Platform.Model;
using CalabashTools;
using System.Threading;
using DanmuPro.Distribute;
using DanmuPro.BLL;
using DanmuPro.Log;

namespace DanmuPro.Log
{
    /// <summary>
    /// Each instance starts its own pair of background loops in the constructor, so one instance
    /// per room session is expected to feed and flush the three logs.
    /// </summary>
    public class RecordLogHandler
    {
        /// <summary>
        /// 文件最大为10M
        /// </summary>
        private const double MAX_FILE_SIZE = 10;
        /// <summary>
        /// 每5分钟 检查一次
        /// </summary>
        private const int TIMER_INTERVAL = 300000;
        /// <summary>
        /// Read-only source of every flag, path and rate used here; each method re-reads it, so
        /// setting changes take effect on the next item or flush.
        /// </summary>
        private Settings settings;
        /// <summary>
        /// Pending items for the combined log; filled by OnDanmuListReceive and drained one at a
        /// time by InitAllLogBuilder, both under lock(allQueue).
        /// </summary>
        private Queue<ShowItem> allQueue = new Queue<ShowItem>();
        /// <summary>
        /// Pending chat items for the chat-only log, guarded by lock(danmuQueue).
        /// </summary>
        private Queue<ShowItem> danmuQueue = new Queue<ShowItem>();
        /// <summary>
        /// Pending gift items for the gift-only log, guarded by lock(giftQueue).
        /// </summary>
        private Queue<ShowItem> giftQueue = new Queue<ShowItem>();
        /// <summary>
        /// Trim threshold: the oldest item is dropped only when Count is already above this value
        /// before an enqueue, so the queue settles at 1001 items (1001 &gt; 1000, dequeue to 1000,
        /// enqueue back to 1001).
        /// </summary>
        private int allQueueMax = 1000;
        private int danmuQueueMax = 1000;
        private int giftQueueMax = 1000;
        /// <summary>
        /// Formatted lines waiting to be flushed; appended to by the formatting loop and cleared by
        /// WriteLogDetail, both under lock on the builder itself.
        /// </summary>
        private StringBuilder allBuilder = new StringBuilder();
        private StringBuilder danmuBuilder = new StringBuilder();
        private StringBuilder giftBuilder = new StringBuilder();
        /// <summary>
        /// Current file sequence number, shared by all three log types; only GetFileIndex changes
        /// it, and it only ever increments.
        /// </summary>
        private int index;
        /// <summary>
        /// Platform id and room name joined by a dot, used as the sub-folder under each day's
        /// folder.
        /// </summary>
        private string pathPaltform;
        /// <summary>
        /// Checked at the top of both loop iterations; once ClearObject sets it, each loop ends
        /// after its current pass and sleep.
        /// </summary>
        private bool isStop;

        public RecordLogHandler()
        {
            // Settings must be ready before the threads start, because both loops and the folder
            // name read it immediately.
            settings = Settings.Instance("settings.ini");
            pathPaltform = string.Format("{0}{1}{2}", settings.FindPlatformId(), ".", settings.FindRoomName());
            // The formatting loop and the flushing loop are handed to AppBLL.StartThread
            // separately so that file I/O never delays draining the queues.
            AppBLL.StartThread(StartupInitBuilderAsync);
            AppBLL.StartThread(StartupWriteLogAsync);
        }

        /// <summary>
        /// 记录日志 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_OnRecordLogDistribute(object sender, RecordLogMessageEventArgs e)
        {
            // Enqueues the same item instances it receives, with no size cap and no settings flag
            // check, unlike OnDanmuListReceive.
            if (e == null || e.danmus == null)
                return;
            for (int i = 0; i < e.danmus.Count; i++)
            {
                ShowItem item = e.danmus[i];
                // A null entry ends the whole method, so the entries after it in the list are not
                // queued.
                if (item == null)
                    return;
                //添加到队列
                allQueue.Enqueue(item);
                if (item.type == ShowItem.Type.Chat)
                {
                    danmuQueue.Enqueue(item);
                }
                else if (item.type == ShowItem.Type.Gift)
                {
                    giftQueue.Enqueue(item);
                }
            }


        }

        /// <summary>
        /// 记录日志 事件
        /// </summary>
        /// <param name="e"></param>
        internal void OnDanmuListReceive(RecordLogMessageEventArgs e)
        {
            // Without settings the per-log flags cannot be read, so nothing is queued.
            if (e == null || e.danmus == null || settings == null)
                return;
            try
            {
                // The three locks are always taken in the order all, chat, gift and cover the
                // whole loop, so the formatting thread, which locks one queue at a time, never
                // sees a batch half added.
                lock (allQueue) lock (danmuQueue) lock (giftQueue)
                for (int i = 0; i < e.danmus.Count; i++)
                {
                    ShowItem item = e.danmus[i];
                    // Returning here leaves the rest of the batch unqueued; the lock statements
                    // still release all three locks.
                    if (item == null)
                        return;
                    //添加到队列 如果大于最大值 则清除
                    if (allQueue.Count > allQueueMax)
                    {
                        // Trimming runs even when the matching flag is off, so turning a log off
                        // lets its backlog shrink by one per incoming item instead of growing.
                        allQueue.Dequeue();
                    }
                    if (settings.FindSetLogAllFlag())
                    {
                        // Queues the result of AppBLL.GetNewItem rather than the incoming object,
                        // so the queued item is what the formatting thread later reads.
                        allQueue.Enqueue(AppBLL.GetNewItem(item));
                    }
                    // A chat item lands in both the all queue and the chat queue, and a gift in
                    // both the all queue and the gift queue; any other type goes to the all queue
                    // only.
                    if (item.type == ShowItem.Type.Chat)
                    {
                        //添加到队列 如果大于最大值 则清除
                        if (danmuQueue.Count > danmuQueueMax)
                        {
                            danmuQueue.Dequeue();
                        }
                        if (settings.FindSetLogDanmuFlag())
                        {
                            danmuQueue.Enqueue(AppBLL.GetNewItem(item));
                        }
                    }
                    else if (item.type == ShowItem.Type.Gift)
                    {
                        //添加到队列 如果大于最大值 则清除
                        if (giftQueue.Count > giftQueueMax)
                        {
                            giftQueue.Dequeue();
                        }
                        if (settings.FindSetLogGiftFlag())
                        {
                            giftQueue.Enqueue(AppBLL.GetNewItem(item));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so a bad batch cannot break the caller;
                // items queued before the failure stay queued.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
                /////////////////////////////////调试用
                Console.WriteLine("--------------OnRecordLogDanmuListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
                /////////////////////////////////调试用
            }
        }

        /// <summary>
        /// 线程操作 添加到队列
        /// </summary>
        private void StartupInitBuilderAsync()
        {
            //一直循环执行
            while (!isStop)
            {
                // Each pass moves the items that were queued when it began and then sleeps one
                // second.
                for (int n = allQueue.Count; n > 0; n--) InitAllLogBuilder();
                // Each Init call dequeues at most one item, so the count read at the start of the
                // pass bounds the work, and items arriving during the pass wait for the next one.
                for (int n = danmuQueue.Count; n > 0; n--) InitDanmuLogBuilder();
                for (int n = giftQueue.Count; n > 0; n--) InitGiftLogBuilder();
                // Items reach a builder at most about one second after being queued, plus the time
                // of the pass.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 线程操作 写入日志
        /// </summary>
        private void StartupWriteLogAsync()
        {
            //一直循环执行
            while (!isStop)
            {
                // All, chat and gift buffers are flushed in that order in every pass, each to its
                // own folder.
                WriteAllLog();
                WriteDanmuLog();
                WriteGiftLog();
                //线程睡眠 按设置里面表现速度 为秒
                Thread.Sleep(settings.FindSetLogSaveRate() * 1000);
            }
        }

        /// <summary>
        /// 写入所有日志
        /// </summary>
        private void WriteAllLog()
        {
            // Path pieces are computed before the flag check, but nothing is written while the
            // combined log is disabled, and the buffer is kept until the next enabled flush.
            if (allBuilder == null || settings == null)
                return;
            //是否现在记录弹幕
            bool isRecordLogStatus = settings.FindSetLogAllFlag();
            //弹幕 保存路径
            string logPath = settings.FindSetLogAll();
            // The folder is logPath, then a day folder named yyyyMMdd, then the platform-and-room
            // folder.
            string directioryInfo = Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd"), pathPaltform);
            if (isRecordLogStatus)
            {
                // The enum tells WriteLogDetail which file prefix to use for the name.
                WriteLogDetail(logPath, directioryInfo, allBuilder, LogType.all);
            }
        }
        /// <summary>
        /// 写入弹幕日志
        /// </summary>
        private void WriteDanmuLog()
        {
            if (danmuBuilder == null || settings == null)
                return;
            //是否现在记录弹幕
            bool isRecordLogStatus = settings.FindSetLogDanmuFlag();
            //弹幕 保存路径
            string logPath = settings.FindSetLogDanmu();
            // The chat log uses its own base path from settings, so the three logs may live under
            // different roots.
            string directioryInfo = Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd"), pathPaltform);
            if (isRecordLogStatus)
            {
                WriteLogDetail(logPath, directioryInfo, danmuBuilder, LogType.danmu);
            }
        }
        /// <summary>
        /// 写入日志
        /// </summary>
        private void WriteGiftLog()
        {
            if (giftBuilder == null || settings == null)
                return;
            //是否现在记录弹幕
            bool isRecordLogStatus = settings.FindSetLogGiftFlag();
            //弹幕 保存路径
            string logPath = settings.FindSetLogGift();
            // Same day and room sub-folders as the other logs, under the gift base path.
            string directioryInfo = Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd"), pathPaltform);
            if (isRecordLogStatus)
            {
                WriteLogDetail(logPath, directioryInfo, giftBuilder, LogType.gift);
            }
        }
        /// <summary>
        /// 日志
        /// </summary>
        private enum LogType
        {
            /// <summary>
            /// Only used to choose the file name prefix in GetFilePrefix.
            /// </summary>
            danmu = 1,
            gift = 2,
            all = 3
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        private void WriteLogDetail(string logPath, string directioryInfo, StringBuilder builder, LogType type)
        {
            // An empty base or folder path skips the flush and leaves the buffer untouched.
            if (builder == null || settings == null || string.IsNullOrEmpty(logPath) || string.IsNullOrEmpty(directioryInfo))
                return;
            //得到序列号
            GetFileIndex(logPath, type);
            //序列号格式化 不足前面补0
            string idx = index.ToString().PadLeft(3, '0');
            //写入弹幕
            string prefix = GetFilePrefix(type);
            // The file name is prefix + yyyyMMdd + "-" + index padded to three digits + ".Log";
            // for example, index 7 gives "-007", while index 1234 stays "1234" because PadLeft
            // never shortens.
            logPath = Path.Combine(logPath
                , DateTime.Now.ToString("yyyyMMdd")
                , pathPaltform
                , prefix + DateTime.Now.ToString("yyyyMMdd") + Encrypt.TEXT("-") + idx + Encrypt.TEXT(".Log"));
            // The builder is cleared only after the append call returns; if any step throws, the
            // empty catch keeps the text so the next flush writes it again.
            try
            {
                //检查是否存在文件夹 不存便写入
                FileIO.CreateFolder(directioryInfo);
                //检查是否存在文件 不存便写入
                FileIO.CreateFile(logPath);
                //追加写入文件
                FileIO.Write2FileAppend(logPath, builder, false);
                // Locking the builder here matches the formatting thread's lock, so no line can be
                // appended between the clear and the lock release.
                lock (builder)
                {
                    builder.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 得到文件序列
        /// </summary>
        /// <param name="logPath"></param>
        /// <param name="type"></param>
        private void GetFileIndex(string logPath, LogType type)
        {
            // Errors while probing (for example, reading file info) are swallowed and the current
            // index is kept.
            try
            {
                // Probes the file names starting from the current index and stops at the first one
                // that is missing or under the size limit.
                while (true)
                {
                    //序列号格式化 不足前面补0
                    string idx = index.ToString().PadLeft(3, '0');
                    //弹幕 文件前缀
                    string prefix = GetFilePrefix(type);
                    //根据文件序列 循环查找 如果没有超过大小 则退出
                    logPath = Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd"), pathPaltform, prefix +  DateTime.Now.ToString("yyyyMMdd") + Encrypt.TEXT("-") + idx + Encrypt.TEXT(".Log"));
                    // A missing file ends the search, because WriteLogDetail will create it with
                    // this index.
                    if (!FileIO.ExistFile(logPath))
                        break;
                    FileInfo fileInfo = new FileInfo(logPath);
                    // Size is compared in MiB; a file of exactly 10,485,760 bytes gives 10.0,
                    // which is not below 10, so the index moves to the next file.
                    if ((fileInfo.Length / 1024.00 / 1024.00) < MAX_FILE_SIZE)
                        break;
                    else
                        index++;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 得到文件前缀
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetFilePrefix(LogType type)
        {
            // Any value not matched below yields an empty prefix.
            string prefix = string.Empty;
            switch (type)
            {
                case LogType.danmu:
                    prefix = Encrypt.TEXT("[Danmu]");
                    break;
                case LogType.gift:
                    prefix = Encrypt.TEXT("[Gift]");
                    break;
                case LogType.all:
                    prefix = Encrypt.TEXT("[All]");
                    break;
            }
            return prefix;
        }

        /// <summary>
        /// 初始化日志
        /// </summary>
        private void InitAllLogBuilder()
        {
            //判断是否弹幕
            if (settings == null || allQueue == null || allQueue.Count == 0 || allBuilder == null)
                return;
            //如果开启记录日志
            if (settings.FindSetLogAllFlag())
            {
                //得到弹幕列表
                ShowItem item;
                // Count is checked again inside the lock because another thread may have emptied
                // the queue since the check above.
                lock (allQueue)
                {
                    item = allQueue.Count > 0 ? allQueue.Dequeue() : null;
                }
                if (item == null)
                    return;
                //日期
                string content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Encrypt.TEXT("：");

                //根据不同的类型 格式化输入
                if (item.type == ShowItem.Type.Chat)
                {
                    // A payload of the wrong type is dropped here; the item has already been taken
                    // off the queue, so it is never logged.
                    ChatMessage chatMessage = item.danmu as ChatMessage;
                    if (chatMessage == null)
                        return;
                    content += GetDanmuFormat(chatMessage);
                    //加锁
                    lock (allBuilder)
                    {
                        allBuilder.AppendLine(content);
                    }
                }
                else if (item.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage giftMessage = item.danmu as SendGiftMessage;
                    if (giftMessage == null)
                        return;
                    content += GetGiftFormat(giftMessage);
                    //加锁
                    lock (allBuilder)
                    {
                        allBuilder.AppendLine(content);
                    }
                }
                else if (item.type == ShowItem.Type.Join)
                {
                    JoinRoomMessage joinMessage = item.danmu as JoinRoomMessage;
                    if (joinMessage == null)
                        return;
                    content += GetJoinFormat(joinMessage);
                    //加锁
                    lock (allBuilder)
                    {
                        allBuilder.AppendLine(content);
                    }
                }
                else if (item.type == ShowItem.Type.Follow)
                {
                    FollowMessage followMessage = item.danmu as FollowMessage;
                    if (followMessage == null)
                        return;
                    content += GetFollowFormat(followMessage);
                    //加锁
                    lock (allBuilder)
                    {
                        allBuilder.AppendLine(content);
                    }
                }
                else
                {
                    // Types other than chat, gift, join and follow are logged with their plain
                    // message text.
                    content += item.message;
                    //加锁
                    lock (allBuilder)
                    {
                        allBuilder.AppendLine(content);
                    }
                }
                // The item reference is cleared at the end of every path through this branch.
                item = null;
            }
        }

        /// <summary>
        /// 初始化日志
        /// </summary>
        private void InitDanmuLogBuilder()
        {
            //判断是否弹幕
            if (settings == null || danmuQueue == null || danmuQueue.Count == 0 || danmuBuilder == null)
                return;
            //如果开启记录日志
            if (settings.FindSetLogDanmuFlag())
            {
                //得到弹幕列表
                ShowItem item;
                // Dequeued under the same lock that OnDanmuListReceive holds while adding a batch.
                lock (danmuQueue)
                {
                    item = danmuQueue.Count > 0 ? danmuQueue.Dequeue() : null;
                }
                if (item == null)
                    return;
                //日期
                string content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Encrypt.TEXT("：");

                //根据不同的类型 格式化输入
                if (item.type == ShowItem.Type.Chat)
                {
                    // Only chat items are written to the chat log; any other item reaching this
                    // queue is dequeued and discarded.
                    ChatMessage chatMessage = item.danmu as ChatMessage;
                    if (chatMessage == null)
                        return;
                    content += GetDanmuFormat(chatMessage);
                    //加锁
                    lock (danmuBuilder)
                    {
                        danmuBuilder.AppendLine(content);
                    }
                }
                // Clears the reference once the chat line has been buffered.
                item = null;
            }
        }

        /// <summary>
        /// 初始化日志
        /// </summary>
        private void InitGiftLogBuilder()
        {
            //判断是否弹幕
            if (settings == null || giftQueue == null || giftQueue.Count == 0 || giftBuilder == null)
                return;
            //如果开启记录日志
            if (settings.FindSetLogGiftFlag())
            {
                //得到弹幕列表
                ShowItem item;
                lock (giftQueue)
                {
                    item = giftQueue.Count > 0 ? giftQueue.Dequeue() : null;
                }
                if (item == null)
                    return;
                //日期
                string content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Encrypt.TEXT("：");

                //根据不同的类型 格式化输入
                if (item.type == ShowItem.Type.Gift)
                {
                    // Only gift items are written; anything else taken from this queue is
                    // discarded without a line.
                    SendGiftMessage giftMessage = item.danmu as SendGiftMessage;
                    if (giftMessage == null)
                        return;
                    content += GetGiftFormat(giftMessage);
                    //加锁
                    lock (giftBuilder)
                    {
                        giftBuilder.AppendLine(content);
                    }
                }
                item = null;
            }
        }

        /// <summary>
        /// 得到弹幕格式
        /// </summary>
        /// <param name="chatMessage"></param>
        /// <returns></returns>
        private string GetDanmuFormat(ChatMessage chatMessage)
        {
            // FromUser is read without a null check, so the message must carry a sender.
            if (chatMessage == null)
                return string.Empty;
            // Builds, in order: role tag, grade text, bracketed titles, bracketed VIP, nickname, a
            // separator, then the chat text.
            string content = string.Empty;
            //判断角色
            if (chatMessage.FromUser.Role == UserRole.Viewer)
            {
                // Only these four roles get a tag; any other role adds nothing.
                content = content + Encrypt.TEXT("[观众]") + Encrypt.TEXT(" ");
            }
            else if (chatMessage.FromUser.Role == UserRole.Admin)
            {
                content = content + Encrypt.TEXT("[房管]") + Encrypt.TEXT(" ");
            }
            else if (chatMessage.FromUser.Role == UserRole.SuperAdmin)
            {
                content = content + Encrypt.TEXT("[超管]") + Encrypt.TEXT(" ");
            }
            else if (chatMessage.FromUser.Role == UserRole.Anchor)
            {
                content = content + Encrypt.TEXT("[主播]") + Encrypt.TEXT(" ");
            }

            //级别
            content = content + (chatMessage.FromUser.Grade == null ? string.Empty : chatMessage.FromUser.Grade.Text + Encrypt.TEXT(" "));

            //title
            if (chatMessage.FromUser.Titles != null && chatMessage.FromUser.Titles.Count > 0)
            {
                foreach (Calabash.Platform.Model.UserTitle title in chatMessage.FromUser.Titles)
                {
                    // The conditional binds the trailing space into the non-empty branch, so an
                    // empty title adds neither brackets nor a space.
                    content += string.IsNullOrEmpty(title.Title) ? string.Empty : string.Format("[{0}]", title.Title) + Encrypt.TEXT(" ");
                }
            }

            //VIP
            if (!string.IsNullOrEmpty(chatMessage.FromUser.Vip))
            {
                content = content + string.Format("[{0}]", chatMessage.FromUser.Vip) + Encrypt.TEXT(" ");
            }
            //用户名
            content = content + chatMessage.FromUser.NickName + Encrypt.TEXT("：");
            // Emoji in the chat text are passed through EmojiBLL.ConvertFaceToText before being
            // written.
            content = content + EmojiBLL.ConvertFaceToText(chatMessage.Text);

            return content;
        }

        /// <summary>
        /// 得到礼物格式
        /// </summary>
        /// <param name="giftMessage"></param>
        /// <returns></returns>
        private string GetGiftFormat(SendGiftMessage giftMessage)
        {
            if (giftMessage == null)
                return string.Empty;
            string content = string.Empty;
            // If GiftBLL.GetGiftById finds nothing, the raw GiftId is written in place of a name
            // further down.
            Gift gift = GiftBLL.GetGiftById(giftMessage.GiftId);

            //级别
            content = content + (giftMessage.FromUser.Grade == null ? string.Empty : giftMessage.FromUser.Grade.Text + Encrypt.TEXT(" "));

            //title
            if (giftMessage.FromUser.Titles != null && giftMessage.FromUser.Titles.Count > 0)
            {
                foreach (Calabash.Platform.Model.UserTitle title in giftMessage.FromUser.Titles)
                {
                    content += string.IsNullOrEmpty(title.Title) ? string.Empty : string.Format("[{0}]", title.Title) + Encrypt.TEXT(" ");
                }
            }

            //VIP
            if (!string.IsNullOrEmpty(giftMessage.FromUser.Vip))
            {
                content = content + string.Format("[{0}]", giftMessage.FromUser.Vip) + Encrypt.TEXT(" ");
            }

            //用户名 赠送
            content = content + giftMessage.FromUser.NickName + Encrypt.TEXT("：赠送");
            content = content + string.Format(Encrypt.TEXT("{0}"), giftMessage.Count) + Encrypt.TEXT("个");
            // Gift naming prefers Nickname, falls back to Name when Nickname is empty, and falls
            // back to GiftId when the gift is unknown.
            content += gift == null ? giftMessage.GiftId : (string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname);
            // A combo of 0 or 1 adds nothing; for example, Count 3 with Combo 5 ends the line with
            // "3个" followed by the gift name and "×5".
            if (giftMessage.Combo > 1)
            {
                content += string.Format("×{0}", giftMessage.Combo);
            }
            return content;
        }

        /// <summary>
        /// 得到进入房间格式
        /// </summary>
        /// <param name="joinMessage"></param>
        /// <returns></returns>
        private string GetJoinFormat(JoinRoomMessage joinMessage)
        {
            if (joinMessage == null)
                return string.Empty;
            string content = string.Empty;
            //判断角色
            if (joinMessage.FromUser.Role == UserRole.SuperAdmin)
            {
                content = content+ Encrypt.TEXT("[超管]") + Encrypt.TEXT(" ");
            }
            else
            {
                content = content + string.Format(Encrypt.TEXT("[{0}]"), joinMessage.FromUser.Role) + Encrypt.TEXT(" ");
            }
            //级别
            content = content + (joinMessage.FromUser.Grade == null ? string.Empty : joinMessage.FromUser.Grade.Text + Encrypt.TEXT(" "));

            //title
            if (joinMessage.FromUser.Titles != null && joinMessage.FromUser.Titles.Count > 0)
            {
                foreach (Calabash.Platform.Model.UserTitle title in joinMessage.FromUser.Titles)
                {
                    content += string.IsNullOrEmpty(title.Title) ? string.Empty : string.Format("[{0}]", title.Title) + Encrypt.TEXT(" ");
                }
            }

            //VIP
            if (!string.IsNullOrEmpty(joinMessage.FromUser.Vip))
            {
                content = content + string.Format("[{0}]", joinMessage.FromUser.Vip) + Encrypt.TEXT(" ");
            }

            //用户名
            content += joinMessage.FromUser.NickName;
            // The join text follows the nickname with no message body.
            content += Encrypt.TEXT("： 进入房间");
            return content;
        }

        /// <summary>
        /// 得到关注格式
        /// </summary>
        /// <param name="followMessage"></param>
        /// <returns></returns>
        private string GetFollowFormat(FollowMessage followMessage)
        {
            if (followMessage == null)
                return string.Empty;
            string content = string.Empty;
            //判断角色
            content = content + string.Format("[{0}]", followMessage.FromUser.Role) + Encrypt.TEXT(" ");
            //级别
            content = content + (followMessage.FromUser.Grade == null ? string.Empty : followMessage.FromUser.Grade.Text + Encrypt.TEXT(" "));

            //title
            if (followMessage.FromUser.Titles != null && followMessage.FromUser.Titles.Count > 0)
            {
                foreach (Calabash.Platform.Model.UserTitle title in followMessage.FromUser.Titles)
                {
                    content += string.IsNullOrEmpty(title.Title) ? string.Empty : string.Format("[{0}]", title.Title) + Encrypt.TEXT(" ");
                }
            }

            //VIP
            if (!string.IsNullOrEmpty(followMessage.FromUser.Vip))
            {
                content = content + string.Format("[{0}]", followMessage.FromUser.Vip) + Encrypt.TEXT(" ");
            }

            //用户名
            content = content + followMessage.FromUser.NickName;
            // As with joins, a fixed suffix takes the place of a message body.
            content += Encrypt.TEXT("： 关注了直播间");

            return content;
        }

        /// <summary>
        /// 清楚缓存
        /// </summary>
        internal void ClearObject()
        {
            // Queues and builders are cleared without taking their locks, and any text still
            // buffered is discarded rather than written.
            if (allQueue != null)
                allQueue.Clear();
            if (danmuQueue != null)
                danmuQueue.Clear();
            if (giftQueue != null)
                giftQueue.Clear();
            if (allBuilder != null)
                allBuilder.Clear();
            if (danmuBuilder != null)
                danmuBuilder.Clear();
            if (giftBuilder != null)
                giftBuilder.Clear();
            // Set last, so a loop that wakes after the clears finds empty queues and buffers and
            // then exits at its next check.
            isStop = true;
        }
    }
}
