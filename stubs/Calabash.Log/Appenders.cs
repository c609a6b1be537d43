// Stands in for the appenders of the maker's Calabash.Log library (Calabash.Log.Inerface.IAppender, Calabash.Log.Core.AppenderBase,
// Calabash.Log.Appender.RollingFileAppender/ConsoleAppender/ColoredConsoleAppender); each builds the matching log4net appender.
using System;
using System.Text;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;

namespace Calabash.Log.Inerface
{
    public interface IAppender
    {
        /// <summary>Applies the options set so far; call after setting them.</summary>
        void ActivateOptions();
    }
}

namespace Calabash.Log.Core
{
    public abstract class AppenderBase : Inerface.IAppender
    {
        private AppenderSkeleton _inner;

        protected abstract AppenderSkeleton Create();

        public void ActivateOptions()
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            layout.ActivateOptions();
            _inner = Create();
            _inner.Layout = layout;
            _inner.ActivateOptions();
        }

        internal log4net.Appender.IAppender Inner
        {
            get
            {
                if (_inner == null) ActivateOptions();
                return _inner;
            }
        }
    }
}

namespace Calabash.Log.Appender
{
    public class RollingFileAppender : Core.AppenderBase
    {
        public enum RollingMode
        {
            Once,
            Size,
            Date,
            Composite
        }

        public string FileFullPath { get; set; }
        public RollingMode RollingStyle { get; set; } = RollingMode.Composite;
        public string DatePattern { get; set; } = "yyyyMMdd";
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        protected override AppenderSkeleton Create()
        {
            return new log4net.Appender.RollingFileAppender
            {
                File = FileFullPath,
                AppendToFile = true,
                RollingStyle = (log4net.Appender.RollingFileAppender.RollingMode)Enum.Parse(typeof(log4net.Appender.RollingFileAppender.RollingMode), RollingStyle.ToString()),
                DatePattern = DatePattern,
                Encoding = Encoding
            };
        }
    }

    public class ConsoleAppender : Core.AppenderBase
    {
        /// <summary>"Console.Out" or "Console.Error".</summary>
        public string Target { get; set; } = "Console.Out";

        protected override AppenderSkeleton Create()
        {
            return new log4net.Appender.ConsoleAppender { Target = Target };
        }
    }

    public class ColoredConsoleAppender : Core.AppenderBase
    {
        public string Target { get; set; } = "Console.Out";

        /// <summary>Colour of every line, whatever its level.</summary>
        public ConsoleColor ConsoleColor { get; set; } = ConsoleColor.Gray;

        protected override AppenderSkeleton Create()
        {
            var appender = new ManagedColoredConsoleAppender { Target = Target };
            foreach (var level in new[] { Level.Debug, Level.Info, Level.Warn, Level.Error, Level.Fatal })
                appender.AddMapping(new ManagedColoredConsoleAppender.LevelColors { Level = level, ForeColor = ConsoleColor });
            return appender;
        }
    }
}
