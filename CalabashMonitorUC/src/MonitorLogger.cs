using Calabash.Log;
using Calabash.Log.Appender;
using Calabash.Log.Core;
using GalriVia;
using System;
using System.IO;
using System.Text;

namespace Calabash.Monitor.UC
{
    public class MonitorLogger
    {
        public readonly String LOG_PATH = Path.Combine(DirectoryBLL.PersonalFolder, Encrypt.TEXT("Calabash"), Encrypt.TEXT("Log"), Encrypt.TEXT("MonitorUC"));
        public ILog UCProxyFileLog;

        public MonitorLogger()
        {
            InitUCProxyFileLog();
        }

        void InitUCProxyFileLog()
        {
            var uCProxyfileAppender = new RollingFileAppender();
            uCProxyfileAppender.FileFullPath = Path.Combine(LOG_PATH, Encrypt.TEXT("UCProxy"), Encrypt.TEXT("UCProxy.txt"));
            uCProxyfileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            uCProxyfileAppender.DatePattern = Encrypt.TEXT("yyyyMMdd");
            uCProxyfileAppender.Encoding = Encoding.UTF8;
            uCProxyfileAppender.ActivateOptions();
            UCProxyFileLog = LogManager.GetLogger(uCProxyfileAppender, Encrypt.TEXT("UCProxyFileAppender"));
        }

        void WriteUCProxyFileLog(bool isDebug, string info)
        {
            try
            {
                if (!isDebug || UCProxyFileLog == null) { return; }
                UCProxyFileLog.Info(info);
            }
            catch { }
        }

        public void LogUCProxyInfo(string msg, string typeFullName, string methodName)
        {
            var debug = true;
            WriteUCProxyFileLog(debug, string.Format("{0}{1}Position: {2}.{3}", msg, Environment.NewLine, typeFullName, methodName));
        }
    }
}
