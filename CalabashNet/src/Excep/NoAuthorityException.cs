/*
 * Exception for a request without permission, tagged with INetExceptioin, with no message.
 */
using System;

namespace Calabash.Net.Excep
{
    /// <summary>
    /// 无权限请求资源
    /// </summary>
    public class NoAuthorityException : Exception, INetExceptioin
    {
        public NoAuthorityException()
        {

        }
    }
}
