/*
 * Exception for a missing file, tagged with INetExceptioin. Download.Start throws it with a
 * message when TargetDir is null or empty.
 */
using System;

namespace Calabash.Net.Excep
{
    /// <summary>
    /// 文件找不到异常
    /// </summary>
    public class NotFoundFileException : Exception, INetExceptioin
    {
        public NotFoundFileException()
        {

        }

        public NotFoundFileException(string message) : base(message)
        {
        }

        public NotFoundFileException(string message, Exception ex) : base(message, ex)
        {

        }
    }
}
