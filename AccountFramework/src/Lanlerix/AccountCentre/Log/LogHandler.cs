/*
 * Collects log text sent by ScoreCentre and writes it to daily, size-capped files.
 * OnSendLogMessage adds each line to a queue under its lock. A background worker moves one line at
 * a time from the queue into logBuilder. Every 12 seconds a timer appends the builder's contents
 * to a file named from the date and a three-digit index, then clears the builder. GetFileIndex
 * picks the first file that does not exist yet or is under 5 MB.
 */
using Calabash.AccountCentre.Conf;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace Calabash.AccountCentre.Log
{
    /// <summary>
    /// 日志处理类
    /// </summary>
    class LogHandler
    {
        #region Field
        /// <summary>
        /// 日志总内容
        /// </summary>
        private StringBuilder logBuilder = new StringBuilder();

        /// <summary>
        /// 日志队列
        /// </summary>
        private Queue<string> logQueue = new Queue<string>();

        /// <summary>
        /// 计时器
        /// </summary>
        private System.Timers.Timer _timer;

        /// <summary>
        /// Holds the number of the current log file. It is kept from tick to tick, so each search
        /// starts from the last file chosen, and only GetFileIndex changes it.
        /// </summary>
        private int index = 0;
        #endregion

        /// <summary>
        /// Limit in megabytes, compared with the size GetFileIndex works out.
        /// </summary>
        private const double MAX_FILE_SIZE = 5.0f;

        #region Method-公共
        #region Constructor-构造方法
        /// <summary>
        /// Subscribes first so no message is missed, then starts the worker that drains the queue,
        /// then starts the timer that flushes the builder.
        /// </summary>
        internal LogHandler()
        {
            ScoreCentre.Instance().OnSendLogMessage += OnSendLogMessage;
            StartupInitBuilderAsync();
            InitTimer();
            _timer.Start();
        }
        #endregion
        #endregion

        #region Method-私有
        /// <summary>
        /// 写日志到文本
        /// </summary>
        /// <param name="logMsg"></param>
        private void OnSendLogMessage(string msg)
        {
            // Null or empty messages are dropped and never reach the file.
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            lock (logQueue)
            {
                logQueue.Enqueue(msg);
            }
        }

        private void StartupInitBuilderAsync()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object sender, DoWorkEventArgs arg) =>
            {
                // Moves at most one queued line into the builder every 10 ms, so about 100 lines a
                // second; the queue and builder are shared with other threads under their locks.
                while (true)
                {
                    InitLogBuilder();
                    Thread.Sleep(10);
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 初始化日志整体内容
        /// </summary>
        /// <param name="log"></param>
        private void InitLogBuilder()
        {
            try
            {
                // A quick exit without locks. Count is checked again under the locks before
                // Dequeue. The locks are always taken queue first, then builder, and
                // WriteLogDetail only takes the builder lock.
                if (logQueue == null ||
                    logBuilder == null ||
                    logQueue.Count == 0)
                {
                    return;
                }
                lock (logQueue)
                lock (logBuilder)
                {
                    if (logQueue.Count > 0)
                    {
                        logBuilder.AppendLine(logQueue.Dequeue());
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

        }

        /// <summary>
        /// 创建计时器
        /// </summary>
        private void InitTimer()
        {
            // Fires every 12 000 ms and repeats because AutoReset is true. Elapsed runs on a
            // thread-pool thread.
            _timer = new System.Timers.Timer(1000 * 12);
            _timer.Elapsed += Timer_Elapsed;
            _timer.AutoReset = true;
            _timer.Enabled = true;
        }

        /// <summary>
        /// 计时器处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            WriteLogDetail(logBuilder);
        }

        /// <summary>
        /// 将日志写入本地
        /// </summary>
        /// <param name="builder"></param>
        private void WriteLogDetail(StringBuilder builder)
        {
            if (builder == null)
            {
                return;
            }

            //1. 获取文件索引
            GetFileIndex(StorageConfig.LOG_FULL_DIRECTIORY);
            // The index is padded to three digits, so 7 becomes "007". The path is built the same
            // way as in GetFileIndex, so it names the file that the search picked.
            string indexStr = index.ToString().PadLeft(3, '0');
            string _localPath = string.Empty;
            _localPath = Path.Combine(StorageConfig.LOG_FULL_DIRECTIORY, DateTime.Now.ToString("yyyyMMdd") + Encrypt.TEXT("-") + indexStr + Encrypt.TEXT(".Log"));


            // Any failure while creating the folder or file, or while writing, is swallowed, and
            // the builder keeps its text.
            try
            {
                FileIO.CreateFolder(StorageConfig.LOG_FULL_DIRECTIORY);
                FileIO.CreateFile(_localPath);

                lock (builder)
                {
                    //3. 写入本地
                    FileIO.Write2FileAppend(_localPath, builder, false);

                    //4. 清得字符串
                    // Cleared only after the write succeeds; if the write throws, the text stays
                    // and goes out with the next tick.
                    builder.Clear();
                }
            }
            catch 
            {
                return;
            }
        }

        /// <summary>
        /// 获取当前文件索引
        /// </summary>
        /// <param name="logPath"></param>
        private void GetFileIndex(string logPath)
        {
            try
            {
                // Searches upward from the current index. It stops at the first name that does not
                // exist or whose file is under the limit.
                while (true)
                {
                    string indexStr = index.ToString().PadLeft(3, '0');
                    string filePath = Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd") + Encrypt.TEXT("-") + indexStr + Encrypt.TEXT(".Log"));

                    if (FileIO.ExistFile(filePath) == false)//如果不存在的，直接用
                    {
                        break;
                    }
                    //如果存在的，需要判断是否大于5M,如果小于5M,则可以使用，否则继续查下一个
                    FileInfo file = new FileInfo(filePath);
                    // Bytes are converted to megabytes. For example, 5 242 880 bytes gives 5.0,
                    // which is not under 5, so index moves on, while a 3 MB file is reused.
                    double fileSize = file.Length / 1024.00f / 1024.00f;
                    if (fileSize < MAX_FILE_SIZE)
                    {
                        break;
                    }
                    index++;
                }
            }
            catch 
            {
                // If the search throws, it stops and index keeps the last value it reached.
                return;
            }
        }
        #endregion
    }
}
