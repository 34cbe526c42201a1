/*
 * Exception for a failed MD5 check, tagged with INetExceptioin and carrying no message.
 */
using System;

namespace Calabash.Net.Excep
{
    /// <summary>
    /// MD5校验错误
    /// </summary>
    public class ErrorFileVerifyException : Exception, INetExceptioin
    {
        public ErrorFileVerifyException()
        {

        }
    }
}
