// Stand-in for the Calabash.Log library's LogManager and ILog (the outside library cannot be had):
// hands out a logger that writes through the given rolling file appender.
using Calabash.Log.Appender;
using Calabash.Log.Core;

namespace Calabash.Log
{
    public interface ILog
    {
        void Info(string message);
    }

    public static class LogManager
    {
        public static ILog GetLogger(RollingFileAppender appender, string name)
        {
            return new Logger(appender, name);
        }
    }
}
