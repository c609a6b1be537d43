/*
 * Routes messages from the rest of the program to ten named UTF-8 rolling log files under
 * DanmuConfig.LOG_PATH and to two console outputs, all through one shared Logger object. The
 * private constructor builds every ILog up front and then loads Settings from settings.ini. For
 * most file channels a caller uses a public LogXxxInfo, LogXxxWarning or LogXxxError method. That
 * method works out whether logging is on from Settings.ReadDebug, adds the calling type and method
 * through FormatInfo, and passes the text to a private Write method for that file and level. Each
 * Write method checks the flag and a null logger and swallows any exception, so a failed write
 * never reaches the caller.
 */
using Calabash.Log;
using Calabash.Log.Appender;
using Calabash.Log.Core;
using Calabash.Log.Inerface;
using CalabashTools;
using DanmuPro.Conf;
using System;
using System.IO;

namespace DanmuPro.Log
{
	/// <summary>
	/// Holds one ILog per output channel. The constructor assigns each field once, and the Write
	/// methods read them afterwards.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// Writes to standard output through a plain ConsoleAppender. No method in this class
		/// writes to it, so callers use the field directly.
		/// </summary>
		public ILog ConsoleLog;

		/// <summary>
		/// Uses the same "Console.Out" target as ConsoleLog, but its appender has ConsoleColor set
		/// to red. Like ConsoleLog, it has no wrapper method here.
		/// </summary>
		public ILog ColorConsoleLog;

		/// <summary>
		/// Each FileLog field is backed by its own RollingFileAppender that writes
		/// LOG_PATH/Name/Name.txt. For example, this one writes Splash/Splash.txt.
		/// </summary>
		public ILog SplashFileLog;

		public ILog DaemonFileLog;

		/// <summary>
		/// The only file channel written through a public method that takes the logging flag from
		/// the caller instead of from Settings.
		/// </summary>
		public ILog ErrorFileLog;

		public ILog MarketFileLog;

		public ILog SpeakFileLog;

		public ILog TableFileLog;

		public ILog AuditFileLog;

		public ILog DialogFileLog;

		public ILog FindOBSFileLog;

		public ILog SignInFileLog;

		/// <summary>
		/// Created on the first call to Instance and returned on every later call.
		/// </summary>
		private static Logger _logger;

		/// <summary>
		/// Read on every LogXxx call to decide whether to write. While it is null, logging counts
		/// as enabled.
		/// </summary>
		private Settings _settings = null;

		/// <summary>
		/// Creates the Logger on the first call and returns that same object afterwards, so every
		/// appender is built only once.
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
		/// Private, so Instance is the only way to obtain a Logger.
		/// </summary>
		private Logger()
		{
			// Builds all twelve loggers before Settings is loaded, so _settings is still null
			// while these calls run.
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
			// Loaded after every logger exists. The Log methods query this object on each call
			// instead of keeping the debug flag themselves.
			this._settings = Settings.Instance("settings.ini");
		}

		/// <summary>
		/// The logger name handed to LogManager.GetLogger goes through Encrypt.TEXT, like every
		/// name and path piece in this class.
		/// </summary>
		private void InitConsoleLogger()
		{
			ConsoleAppender consoleAppender = new ConsoleAppender();
			consoleAppender.Target = "Console.Out";
			ConsoleLog = LogManager.GetLogger(consoleAppender, Encrypt.TEXT("consoleAppender"));
		}

		/// <summary>
		/// Differs from InitConsoleLogger only in using ColoredConsoleAppender with
		/// ConsoleColor.Red.
		/// </summary>
		private void InitColorConsoleLogger()
		{
			ColoredConsoleAppender coloredConsoleAppender = new ColoredConsoleAppender();
			coloredConsoleAppender.Target = "Console.Out";
			coloredConsoleAppender.ConsoleColor = ConsoleColor.Red;
			ColorConsoleLog = LogManager.GetLogger(coloredConsoleAppender, Encrypt.TEXT("coloredConsoleAppender"));
		}

		/// <summary>
		/// Sets the pattern shared by all ten file initialisers. It builds the path from LOG_PATH,
		/// a folder and a file name, selects Composite rolling with a yyyyMMdd date pattern and
		/// UTF-8 encoding, and calls ActivateOptions. It then registers the appender with
		/// LogManager under its own name. A new channel copies this method with a new folder, file
		/// and appender name.
		/// </summary>
		private void InitSplashFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Splash"), Encrypt.TEXT("Splash.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			// Called only after every property above is assigned, so any new appender setting
			// belongs above this line.
			rollingFileAppender.ActivateOptions();
			SplashFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("SplashFileAppender"));
		}

		/// <summary>
		/// Same steps as InitSplashFileLog, with files kept in the Daemon folder under LOG_PATH.
		/// </summary>
		private void InitDaemonFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Daemon"), Encrypt.TEXT("Daemon.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			DaemonFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("DaemonFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Error folder. Only the public WriteErrorFileLog
		/// writes to this channel.
		/// </summary>
		private void InitErrorFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Error"), Encrypt.TEXT("Error.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			ErrorFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("ErrorFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Market folder.
		/// </summary>
		private void InitMarketFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Market"), Encrypt.TEXT("Market.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			MarketFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("MarketFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Speak folder.
		/// </summary>
		private void InitSpeakFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Speak"), Encrypt.TEXT("Speak.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			SpeakFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("SpeakFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Table folder.
		/// </summary>
		private void InitTableFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Table"), Encrypt.TEXT("Table.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			TableFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("TableFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Audit folder.
		/// </summary>
		private void InitAuditFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Audit"), Encrypt.TEXT("Audit.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			AuditFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("AuditFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the Dialog folder.
		/// </summary>
		private void InitDialogFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("Dialog"), Encrypt.TEXT("Dialog.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			DialogFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("DialogFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the FindOBS folder.
		/// </summary>
		private void InitFindOBSFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("FindOBS"), Encrypt.TEXT("FindOBS.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			FindOBSFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("FindOBSFileAppender"));
		}

		/// <summary>
		/// Same steps, with files kept in the SignIn folder.
		/// </summary>
		private void InitSignInFileLog()
		{
			RollingFileAppender rollingFileAppender = new RollingFileAppender();
			rollingFileAppender.FileFullPath = Path.Combine(DanmuConfig.LOG_PATH, Encrypt.TEXT("SignIn"), Encrypt.TEXT("SignIn.txt"));
			rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
			rollingFileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
			rollingFileAppender.Encoding = System.Text.Encoding.UTF8;
			rollingFileAppender.ActivateOptions();
			SignInFileLog = LogManager.GetLogger(rollingFileAppender, Encrypt.TEXT("SignInFileAppender"));
		}

		/// <summary>
		/// Every Write method has this shape. The flag and a null check gate the call, and the
		/// empty catch discards anything the logger throws, so a failed write is lost rather than
		/// reaching the caller. This one writes at Info level.
		/// </summary>
		private void WriteSplashFileLog(bool isDebug, string info)
		{
			try
			{
				// Nothing is written when isDebug is false. The null check covers a field that is
				// null, which can happen because the fields are public.
				if (isDebug && SplashFileLog != null)
				{
					SplashFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as WriteSplashFileLog but at Warn level.
		/// </summary>
		private void WriteSplashFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SplashFileLog != null)
				{
					SplashFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as WriteSplashFileLog but at Error level.
		/// </summary>
		private void WriteSplashFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SplashFileLog != null)
				{
					SplashFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Daemon channel at Info level, gated and guarded like the Splash writers.
		/// </summary>
		private void WriteDaemonFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && DaemonFileLog != null)
				{
					DaemonFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Daemon channel at Warn level.
		/// </summary>
		private void WriteDaemonFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && DaemonFileLog != null)
				{
					DaemonFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Daemon channel at Error level.
		/// </summary>
		private void WriteDaemonFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && DaemonFileLog != null)
				{
					DaemonFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Public, unlike every other Write method, and it has no LogErrorXxx wrapper. The caller
		/// supplies isDebug directly, and the text goes out at Info level without the FormatInfo
		/// position suffix unless the caller added it.
		/// </summary>
		public void WriteErrorFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && ErrorFileLog != null)
				{
					ErrorFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Market channel at Info level.
		/// </summary>
		private void WriteMarketFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && MarketFileLog != null)
				{
					MarketFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The flag parameter is named islog here, but it gates the write exactly as isDebug does
		/// elsewhere.
		/// </summary>
		private void WriteMarketFileLogWarning(bool islog, string info)
		{
			try
			{
				if (islog && MarketFileLog != null)
				{
					MarketFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Market channel at Error level, gated by islog.
		/// </summary>
		private void WriteMarketFileLogError(bool islog, string info)
		{
			try
			{
				if (islog && MarketFileLog != null)
				{
					MarketFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Speak has only this Info-level writer, with no Warn or Error variant.
		/// </summary>
		private void WriteSpeakFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SpeakFileLog != null)
				{
					SpeakFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Table channel at Info level.
		/// </summary>
		private void WriteTableFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && TableFileLog != null)
				{
					TableFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Table channel at Warn level.
		/// </summary>
		private void WriteTableFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && TableFileLog != null)
				{
					TableFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Table channel at Error level.
		/// </summary>
		private void WriteTableFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && TableFileLog != null)
				{
					TableFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Audit channel at Info level.
		/// </summary>
		private void WriteAuditFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && AuditFileLog != null)
				{
					AuditFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Audit channel at Warn level.
		/// </summary>
		private void WriteAuditFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && AuditFileLog != null)
				{
					AuditFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Audit channel at Error level.
		/// </summary>
		private void WriteAuditFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && AuditFileLog != null)
				{
					AuditFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Dialog has only this Info-level writer, like Speak.
		/// </summary>
		private void WriteDialogFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && DialogFileLog != null)
				{
					DialogFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// FindOBS channel at Info level.
		/// </summary>
		private void WriteFindOBSFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && FindOBSFileLog != null)
				{
					FindOBSFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// FindOBS channel at Warn level.
		/// </summary>
		private void WriteFindOBSFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && FindOBSFileLog != null)
				{
					FindOBSFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// FindOBS channel at Error level.
		/// </summary>
		private void WriteFindOBSFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && FindOBSFileLog != null)
				{
					FindOBSFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// SignIn channel at Info level.
		/// </summary>
		private void WriteSignInFileLog(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SignInFileLog != null)
				{
					SignInFileLog.Info(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// SignIn channel at Warn level.
		/// </summary>
		private void WriteSignInFileLogWarning(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SignInFileLog != null)
				{
					SignInFileLog.Warn(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// SignIn channel at Error level.
		/// </summary>
		private void WriteSignInFileLogError(bool isDebug, string info)
		{
			try
			{
				if (isDebug && SignInFileLog != null)
				{
					SignInFileLog.Error(info);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Every public LogXxx method follows this shape. It works out the flag, appends the
		/// caller's position with FormatInfo, and hands both to the matching private writer. The
		/// flag is recomputed on every call.
		/// </summary>
		public void LogSplashInfo(string msg, string typeFullName, string methodName)
		{
			// True when _settings is null or ReadDebug returns true. Only a non-null Settings that
			// reports false turns logging off.
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			// FormatInfo runs before the flag is checked inside the writer, so the string is built
			// even when nothing will be written.
			WriteSplashFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogSplashWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSplashFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogSplashError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSplashFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Daemon wrappers repeat the Splash shape for the Info, Warn and Error levels.
		/// </summary>
		public void LogDaemonInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteDaemonFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogDaemonWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteDaemonFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogDaemonError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteDaemonFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Market wrappers pass the same flag, which the Market writers receive as islog.
		/// </summary>
		public void LogMarketInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteMarketFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogMarketWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteMarketFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogMarketError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteMarketFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Speak has only this Info wrapper.
		/// </summary>
		public void LogSpeakInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSpeakFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Table wrappers cover the Info, Warn and Error levels.
		/// </summary>
		public void LogTableInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteTableFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogTableWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteTableFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogTableError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteTableFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Audit wrappers cover the Info, Warn and Error levels.
		/// </summary>
		public void LogAuditInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteAuditFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogAuditWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteAuditFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogAuditError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteAuditFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// Dialog has only this Info wrapper.
		/// </summary>
		public void LogDialogInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteDialogFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// FindOBS wrappers cover the Info, Warn and Error levels.
		/// </summary>
		public void LogFindOBSInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteFindOBSFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogFindOBSWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteFindOBSFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogFindOBSError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteFindOBSFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// SignIn wrappers cover the Info, Warn and Error levels and are the last channel in this
		/// class.
		/// </summary>
		public void LogSignInInfo(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSignInFileLog(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogSignInWarning(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSignInFileLogWarning(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		public void LogSignInError(string msg, string typeFullName, string methodName)
		{
			bool isDebug = this._settings == null || this._settings.ReadDebug();
			WriteSignInFileLogError(isDebug, FormatInfo(msg, typeFullName, methodName));
		}

		/// <summary>
		/// For example, msg "Started", typeFullName "App.Main" and methodName "Run" give "Started
		/// Position: App.Main.Run " followed by Environment.NewLine. string.Format renders a null
		/// argument as an empty string, so a null methodName yields "App.Main." with nothing after
		/// the dot.
		/// </summary>
		private string FormatInfo(string msg, string typeFullName, string methodName)
		{
			return string.Format("{0} Position: {1}.{2} {3}", msg, typeFullName, methodName, Environment.NewLine);
		}
	}
}
