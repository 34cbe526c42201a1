// Stand-in for the Calabash.Log library's logger implementation: one line per call,
// "time INFO name - message", handed to the appender.
using System;
using Calabash.Log.Appender;

namespace Calabash.Log.Core
{
    public class Logger : ILog
    {
        private readonly RollingFileAppender _appender;
        private readonly string _name;

        public Logger(RollingFileAppender appender, string name)
        {
            _appender = appender;
            _name = name;
        }

        public void Info(string message)
        {
            _appender.Append(DateTime.Now, string.Format("{0:yyyy-MM-dd HH:mm:ss,fff} INFO {1} - {2}", DateTime.Now, _name, message));
        }
    }
}
