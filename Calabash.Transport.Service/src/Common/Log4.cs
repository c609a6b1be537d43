/*
 * Wraps a log4net logger named Calabash.Transport, fetched on first use and kept for later calls,
 * and forwards each level's message to it.
 */
using Calabash.Common;
using log4net;

namespace Calabash.Transport.Service.Common
{
    [Inject]
    internal class Log4
    {
        private ILog _log4;

        private ILog _Log4
        {
            get
            {
                // The logger is looked up on the first call to any of the logging methods.
                if (_log4 == null)
                {
                    lock (this)
                    {
                        _log4 = LogManager.GetLogger("Calabash.Transport");
                    }
                }
                return _log4;
            }
        }

        internal void Info(object message)
        {
            _Log4.Info(message);
        }

        internal void Error(object message)
        {
            _Log4.Error(message);
        }

        internal void Debug(object message)
        {
            _Log4.Debug(message);
        }

        internal void Warn(object message)
        {
            _Log4.Warn(message);
        }

        private void Fatal(object message)
        {
            _Log4.Fatal(message);
        }
    }
}
