// Stand-in for the Calabash.Log library's RollingFileAppender: appends lines to FileFullPath in
// the given Encoding; when the day (by DatePattern) of the file's last write differs from the day
// of the new line, the file is first renamed to FileFullPath + that day's text (daily rolling).
// Only the date part of the Composite style is done (no size limit). Errors are swallowed, as a
// logging library does.
using System;
using System.IO;
using System.Text;

namespace Calabash.Log.Appender
{
    public class RollingFileAppender
    {
        public enum RollingMode { Composite }

        public string FileFullPath { get; set; }
        public RollingMode RollingStyle { get; set; } = RollingMode.Composite;
        public string DatePattern { get; set; } = "yyyyMMdd";
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        private readonly object _lock = new object();

        public void ActivateOptions()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileFullPath));
            }
            catch { }
        }

        internal void Append(DateTime now, string line)
        {
            lock (_lock)
            {
                try
                {
                    if (File.Exists(FileFullPath))
                    {
                        string day = File.GetLastWriteTime(FileFullPath).ToString(DatePattern);
                        string rolled = FileFullPath + day;
                        if (day != now.ToString(DatePattern) && !File.Exists(rolled))
                        {
                            File.Move(FileFullPath, rolled);
                        }
                    }
                    File.AppendAllText(FileFullPath, line + Environment.NewLine, Encoding);
                }
                catch { }
            }
        }
    }
}
