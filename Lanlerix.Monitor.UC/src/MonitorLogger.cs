/*
 * Writes UC proxy messages to a rolling UTF-8 text file under the personal folder. The constructor
 * builds the appender and logger once; LogUCProxyInfo adds the caller's type and method and passes
 * the text to a private writer that skips a null logger and swallows any exception.
 */
using System;
using System.Text;
using CalabashTools;

using Calabash.Log;
using Calabash.Log.Core;
using Calabash.Log.Inerface;
using Calabash.Log.Appender;

namespace Lanlerix.Monitor.UC
{
    public class MonitorLogger
    {
        public Calabash.Log.ILog UCProxyFileLog;
        /// <summary>
        /// Field initializers run before the constructor body, so this path is set when
        /// InitUCProxyFileLog uses it.
        /// </summary>
        public readonly string LOG_PATH = System.IO.Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("Log"), Encrypt.TEXT("MonitorUC"));

        public MonitorLogger()
        {
            InitUCProxyFileLog();
        }

        private void InitUCProxyFileLog()
        {
            RollingFileAppender appenderFileWriter = new RollingFileAppender();
            appenderFileWriter.FileFullPath = System.IO.Path.Combine(LOG_PATH, Encrypt.TEXT("UCProxy"), Encrypt.TEXT("UCProxy.txt"));
            appenderFileWriter.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appenderFileWriter.DatePattern = Encrypt.TEXT("yyyyMMdd");
            appenderFileWriter.Encoding = Encoding.UTF8;
            appenderFileWriter.ActivateOptions();
            UCProxyFileLog = LogManager.GetLogger(appenderFileWriter, Encrypt.TEXT("UCProxyFileAppender"));
        }

        private void WriteUCProxyFileLog(bool isDebug, string info)
        {
            try
            {
                if (!isDebug
                    || UCProxyFileLog == null)
                {
                    return;
                }
                UCProxyFileLog.Info(info);
            }
            catch
            {
            }
        }

        public void LogUCProxyInfo(string msg, string typeFullName, string methodName)
        {
            // Output is msg, a newline, then Position: type.method; for example "start", "A.B",
            // "Run" gives start, a newline, then Position: A.B.Run.
            bool isDebug = true;
            WriteUCProxyFileLog(isDebug, string.Format("{0}{1}Position: {2}.{3}", msg, System.Environment.NewLine, typeFullName, methodName));
        }
    }
}
