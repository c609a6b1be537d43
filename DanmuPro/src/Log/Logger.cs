/*
 * Builds one shared set of named loggers: two console loggers and eleven rolling-file loggers,
 * each of the file loggers writing under its own subfolder of DanmuConfig.LOG_PATH. Callers get
 * the single instance through Instance(), whose first call runs the private constructor; that
 * constructor creates every appender and then loads the settings. Each public
 * LogXxxInfo/Warning/Error method reads the debug switch from those settings and appends caller
 * position data through FormatInfo. It then hands the text to a matching private WriteXxx method,
 * which writes only when the switch is on and the logger exists. Any exception thrown while
 * writing is caught and dropped, so logging never interrupts the caller.
 */
using System;
using System.Text;
using Calabash.Log;
using Calabash.Log.Appender;
using Calabash.Log.Core;
using Calabash.Log.Inerface;
using DanmuPro.Conf;
using System.IO;

namespace DanmuPro.Log
{
    public class Logger
    {
        /// <summary>
        /// Holds the single instance; it stays null until the first Instance() call, and no shown
        /// code resets it.
        /// </summary>
        private static Logger _logger;
        /// <summary>
        /// Supplies the debug switch read by every LogXxx method; while it is null, those methods
        /// treat debugging as on and write anyway.
        /// </summary>
        private Settings _settings;
        /// <summary>
        /// These public loggers are null until their matching InitXxx method assigns them in the
        /// constructor. Each WriteXxx method checks its logger for null before using it. ConsoleLog
        /// and ColorConsoleLog are exposed here but are not written to by any method in this class.
        /// </summary>
        public ILog ConsoleLog = null;
        public ILog ColorConsoleLog = null;
        public ILog SplashFileLog = null;
        public ILog DaemonFileLog = null;
        public ILog ErrorFileLog = null;
        public ILog MarketFileLog = null;
        public ILog SpeakFileLog = null;
        public ILog TableFileLog = null;
        public ILog AuditFileLog = null;
        public ILog DialogFileLog = null;
        public ILog FindOBSFileLog = null;
        public ILog SignInFileLog = null;
        public ILog ReadFileLog = null;

        /// <summary>
        /// Lazy accessor: the first call constructs the logger, and every later call returns that
        /// same object. If the constructor throws, _logger stays null, so the next call tries
        /// construction again.
        /// </summary>
        public static Logger Instance()
        {
            if (_logger == null)
            {
                _logger = new Logger();
            }
            return _logger;
        }

        /// <summary>
        /// Private so that Instance() is the only way to build the object. All appenders are
        /// created before the settings are loaded, so during these Init calls _settings is still
        /// null.
        /// </summary>
        private Logger()
        {
            InitConsoleLogger();
            InitColorConsoleLogger();
            InitSplashFileLog();
            InitDaemonFileLog();
            InitErrorFileLog();
            InitMarketFileLog();
            InitSpeakFileLog();
            InitTableFileLog();
            InitAuditFileLog();
            InitDialogFileLog();
            InitFindOBSFileLog();
            InitSignInFileLog();
            InitReadFileLog();

            // Loaded after every appender exists. If this call throws, the exception leaves the
            // constructor and no instance is stored. A null result is tolerated by every LogXxx
            // method, which then falls back to writing.
            _settings = Settings.Instance("settings.ini");
        }

        /// <summary>
        /// Console logger bound to standard output; the appender target is given as the literal
        /// text "Console.Out".
        /// </summary>
        private void InitConsoleLogger()
        {
            ConsoleAppender appender = new ConsoleAppender();
            appender.Target = @"Console.Out";
            ConsoleLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("consoleAppender"));
        }

        /// <summary>
        /// Same standard output target as ConsoleLog, but through a colored appender whose
        /// ConsoleColor is set to Red.
        /// </summary>
        private void InitColorConsoleLogger()
        {
            ColoredConsoleAppender appender = new ColoredConsoleAppender();
            appender.Target = @"Console.Out";
            appender.ConsoleColor = ConsoleColor.Red;
            ColorConsoleLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("coloredConsoleAppender"));
        }

        /// <summary>
        /// Every file logger is set up the same way as this one. It uses a rolling appender whose
        /// full path is LOG_PATH combined with a subfolder name and a file name. It also uses
        /// Composite rolling mode, a date pattern, and UTF-8 encoding. Each of the folder, file,
        /// date-pattern and logger-name strings is passed through CalabashTools.Encrypt.TEXT before
        /// use.
        /// </summary>
        private void InitSplashFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Splash"), CalabashTools.Encrypt.TEXT("Splash.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            // Called only after every property above is set, so the appender is activated with the
            // final path, mode, pattern and encoding. Any property assigned after this call would
            // come after activation.
            appender.ActivateOptions();
            // The returned logger is bound to this configured appender under the given name. Other
            // loggers follow the same pattern, each with its own appender and its own name.
            SplashFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("SplashFileAppender"));
        }

        private void InitDaemonFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Daemon"), CalabashTools.Encrypt.TEXT("Daemon.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            DaemonFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("DaemonFileAppender"));
        }

        private void InitErrorFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Error"), CalabashTools.Encrypt.TEXT("Error.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            ErrorFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("ErrorFileAppender"));
        }

        private void InitMarketFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Market"), CalabashTools.Encrypt.TEXT("Market.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            MarketFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("MarketFileAppender"));
        }

        private void InitSpeakFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Speak"), CalabashTools.Encrypt.TEXT("Speak.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            SpeakFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("SpeakFileAppender"));
        }

        private void InitTableFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Table"), CalabashTools.Encrypt.TEXT("Table.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            TableFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("TableFileAppender"));
        }

        private void InitAuditFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Audit"), CalabashTools.Encrypt.TEXT("Audit.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            AuditFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("AuditFileAppender"));
        }

        private void InitDialogFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Dialog"), CalabashTools.Encrypt.TEXT("Dialog.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            DialogFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("DialogFileAppender"));
        }

        private void InitFindOBSFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("FindOBS"), CalabashTools.Encrypt.TEXT("FindOBS.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            FindOBSFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("FindOBSFileAppender"));
        }

        private void InitSignInFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("SignIn"), CalabashTools.Encrypt.TEXT("SignIn.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            SignInFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("SignInFileAppender"));
        }

        /// <summary>
        /// Builds the Read log exactly like the other file loggers, but it is public, so a caller
        /// outside this class can run it again. Each run creates a new appender and replaces
        /// ReadFileLog.
        /// </summary>
        public void InitReadFileLog()
        {
            RollingFileAppender appender = new RollingFileAppender();
            appender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, CalabashTools.Encrypt.TEXT("Read"), CalabashTools.Encrypt.TEXT("Read.txt"));
            appender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            appender.DatePattern = CalabashTools.Encrypt.TEXT("yyyyMMdd");
            appender.Encoding = Encoding.UTF8;
            appender.ActivateOptions();
            ReadFileLog = LogManager.GetLogger(appender, CalabashTools.Encrypt.TEXT("ReadFileAppender"));
        }

        /// <summary>
        /// Every private WriteXxx method has this shape: skip when the flag is false or the logger
        /// is null, otherwise write at one level. Info, Warn or Error is chosen by the method's
        /// suffix.
        /// </summary>
        private void WriteSplashFileLog(bool isDebug, string info)
        {
            try
            {
                // This guard makes a disabled debug switch and an uninitialized logger both silent
                // no-ops rather than errors.
                if (isDebug == false || SplashFileLog == null)
                    return;

                SplashFileLog.Info(info);
            }
            catch { }
        }
        private void WriteSplashFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SplashFileLog == null)
                    return;

                SplashFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteSplashFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SplashFileLog == null)
                    return;

                SplashFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Daemon counterpart of the Splash writers, gated the same way by the flag and a null
        /// check.
        /// </summary>
        private void WriteDaemonFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || DaemonFileLog == null)
                    return;

                DaemonFileLog.Info(info);
            }
            catch { }
        }
        private void WriteDaemonFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || DaemonFileLog == null)
                    return;

                DaemonFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteDaemonFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || DaemonFileLog == null)
                    return;

                DaemonFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Public and handed its flag directly by the caller, unlike the other writers, which are
        /// reached only through a LogXxx method. No LogError wrapper computes the flag from
        /// settings, and no FormatInfo position is added, so the text is written exactly as given.
        /// </summary>
        public void WriteErrorFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || ErrorFileLog == null)
                    return;

                // Writes at Info level even though it targets the Error file; the file choice, not
                // the level, is what separates these entries.
                ErrorFileLog.Info(info);
            }
            catch { }
        }

        private void WriteMarketFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || MarketFileLog == null)
                    return;

                MarketFileLog.Info(info);
            }
            catch { }
        }
        /// <summary>
        /// Parameter named islog here, but it plays the same role as isDebug in the other writers:
        /// false suppresses the write.
        /// </summary>
        private void WriteMarketFileLogWarning(bool islog, string info)
        {
            try
            {
                if (islog == false || MarketFileLog == null)
                    return;

                MarketFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteMarketFileLogError(bool islog, string info)
        {
            try
            {
                if (islog == false || MarketFileLog == null)
                    return;

                MarketFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Speak has only an Info writer; no warning or error variant exists for this logger.
        /// </summary>
        private void WriteSpeakFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SpeakFileLog == null)
                    return;

                SpeakFileLog.Info(info);
            }
            catch { }
        }

        /// <summary>
        /// Table writers follow the same gate-then-write shape at the Info, Warn and Error levels.
        /// </summary>
        private void WriteTableFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || TableFileLog == null)
                    return;

                TableFileLog.Info(info);
            }
            catch { }
        }
        private void WriteTableFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || TableFileLog == null)
                    return;

                TableFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteTableFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || TableFileLog == null)
                    return;

                TableFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Audit writers follow the same gate-then-write shape at all three levels.
        /// </summary>
        private void WriteAuditFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || AuditFileLog == null)
                    return;

                AuditFileLog.Info(info);
            }
            catch { }
        }
        private void WriteAuditFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || AuditFileLog == null)
                    return;

                AuditFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteAuditFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || AuditFileLog == null)
                    return;

                AuditFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Dialog, like Speak, has only an Info writer.
        /// </summary>
        private void WriteDialogFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || DialogFileLog == null)
                    return;

                DialogFileLog.Info(info);
            }
            catch { }
        }

        /// <summary>
        /// FindOBS writers cover all three levels with the same gate as the other writers.
        /// </summary>
        private void WriteFindOBSFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || FindOBSFileLog == null)
                    return;

                FindOBSFileLog.Info(info);
            }
            catch { }
        }
        private void WriteFindOBSFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || FindOBSFileLog == null)
                    return;

                FindOBSFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteFindOBSFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || FindOBSFileLog == null)
                    return;

                FindOBSFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// SignIn writers cover all three levels with the same gate.
        /// </summary>
        private void WriteSignInFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SignInFileLog == null)
                    return;

                SignInFileLog.Info(info);
            }
            catch { }
        }
        private void WriteSignInFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SignInFileLog == null)
                    return;

                SignInFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteSignInFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || SignInFileLog == null)
                    return;

                SignInFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Read writers cover all three levels and use ReadFileLog, which InitReadFileLog may have
        /// replaced after construction.
        /// </summary>
        private void WriteReadFileLog(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || ReadFileLog == null)
                    return;

                ReadFileLog.Info(info);
            }
            catch { }
        }
        private void WriteReadFileLogWarning(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || ReadFileLog == null)
                    return;

                ReadFileLog.Warn(info);
            }
            catch { }
        }
        private void WriteReadFileLogError(bool isDebug, string info)
        {
            try
            {
                if (isDebug == false || ReadFileLog == null)
                    return;

                ReadFileLog.Error(info);
            }
            catch { }
        }

        /// <summary>
        /// Every public LogXxx method follows this two-step pattern: work out the debug flag, then
        /// pass the formatted text to the matching private writer. Callers supply their own type
        /// name and method name, because nothing here captures the call site.
        /// </summary>
        public void LogSplashInfo(string msg, string typeFullName, string methodName)
        {
            // True when settings are missing or ReadDebug() returns true. The settings are read
            // again on every call, so a change that ReadDebug reflects takes effect for the next
            // message without rebuilding the logger.
            bool isdebug = (null == _settings || _settings.ReadDebug());
            // The message is formatted before the writer checks the flag, so the string is built
            // even when nothing is written.
            WriteSplashFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogSplashWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSplashFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogSplashError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSplashFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Daemon wrappers route through the Daemon writers with the same flag and formatting.
        /// </summary>
        public void LogDaemonInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteDaemonFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogDaemonWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteDaemonFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogDaemonError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteDaemonFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Market wrappers pass the flag into the writers whose parameter is named islog; the
        /// behavior is the same as for the other wrappers.
        /// </summary>
        public void LogMarketInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteMarketFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogMarketWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteMarketFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogMarketError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteMarketFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Only Info is offered for Speak, matching its single writer.
        /// </summary>
        public void LogSpeakInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSpeakFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Table wrappers route to the three Table writers.
        /// </summary>
        public void LogTableInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteTableFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogTableWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteTableFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogTableError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteTableFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Audit wrappers route to the three Audit writers.
        /// </summary>
        public void LogAuditInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteAuditFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogAuditWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteAuditFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogAuditError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteAuditFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Only Info is offered for Dialog, matching its single writer.
        /// </summary>
        public void LogDialogInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteDialogFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// FindOBS wrappers route to the three FindOBS writers.
        /// </summary>
        public void LogFindOBSInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteFindOBSFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogFindOBSWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteFindOBSFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogFindOBSError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteFindOBSFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// SignIn wrappers route to the three SignIn writers.
        /// </summary>
        public void LogSignInInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSignInFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogSignInWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSignInFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogSignInError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteSignInFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Read wrappers route to the three Read writers.
        /// </summary>
        public void LogReadInfo(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteReadFileLog(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogReadWarning(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteReadFileLogWarning(isdebug, FormatInfo(msg, typeFullName, methodName));
        }
        public void LogReadError(string msg, string typeFullName, string methodName)
        {
            bool isdebug = (null == _settings || _settings.ReadDebug());
            WriteReadFileLogError(isdebug, FormatInfo(msg, typeFullName, methodName));
        }

        /// <summary>
        /// Adds the caller position to the message and ends each entry with a line break. Null
        /// arguments are formatted as empty text by string.Format, so a null msg still yields a
        /// line that carries the position.
        /// </summary>
        private string FormatInfo(string msg, string typeFullName, string methodName)
        {
            // Example: msg "Connected", typeFullName "DanmuPro.Net.Client", methodName "Start"
            // yield "Connected Position: DanmuPro.Net.Client.Start " followed by
            // Environment.NewLine. Note the space kept before the line break.
            return string.Format("{0} Position: {1}.{2} {3}", msg, typeFullName, methodName, Environment.NewLine);
        }
    }
}
