// Stands in for Calabash.Log.LogManager and ILog of the maker's Calabash.Log library: each logger gets its own log4net repository holding the one appender it was made with.
using System.Linq;
using Calabash.Log.Core;

namespace Calabash.Log
{
    public interface ILog
    {
        void Info(object message);
        void Warn(object message);
        void Error(object message);
    }

    public static class LogManager
    {
        private static readonly object Sync = new object();

        /// <summary>The logger called name that writes through appender (made ready here if ActivateOptions was not called).</summary>
        public static ILog GetLogger(AppenderBase appender, string name)
        {
            lock (Sync)
            {
                if (!log4net.LogManager.GetAllRepositories().Any(r => r.Name == name))
                {
                    var repository = log4net.LogManager.CreateRepository(name);
                    log4net.Config.BasicConfigurator.Configure(repository, appender.Inner);
                }
                return new Logger(log4net.LogManager.GetLogger(name, name));
            }
        }

        private class Logger : ILog
        {
            private readonly log4net.ILog _log;

            public Logger(log4net.ILog log)
            {
                _log = log;
            }

            public void Info(object message) { _log.Info(message); }
            public void Warn(object message) { _log.Warn(message); }
            public void Error(object message) { _log.Error(message); }
        }
    }
}
