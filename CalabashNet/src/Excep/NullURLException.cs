/*
 * Exception for a missing URL, which Download.Start throws when URL is null or empty. Unlike the
 * other exceptions here, it does not implement INetExceptioin.
 */
using System;

namespace Calabash.Net.Excep
{
    /// <summary>
    /// 无效URL
    /// </summary>
    public class NullURLException : Exception
    {
        public NullURLException()
        {

        }

        public NullURLException(string message) : base(message)
        {
        }

        public NullURLException(string message, Exception ex) : base(message, ex)
        {

        }
    }
}
