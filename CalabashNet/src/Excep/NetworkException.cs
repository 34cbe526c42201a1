/*
 * Exception for an unstable network, tagged with INetExceptioin, with no message.
 */
using System;

namespace Calabash.Net.Excep
{
    /// <summary>
    /// 无稳定网络异常
    /// </summary>
    public class NetworkException : Exception, INetExceptioin
    {
        public NetworkException()
        {

        }
    }
}
