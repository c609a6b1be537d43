// Stand-in for Fleck's FleckLog and LogLevel (Fleck package not served): the level is handed on
// to the WebSocketSharp server's log.
namespace Fleck
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }

    public static class FleckLog
    {
        public static LogLevel Level = LogLevel.Info;
    }
}
