/*
 * Holds an external web login reply: a code, a message, a timestamp value and a list of entries,
 * each with name, check and token strings.
 */
using System;
using System.Collections.Generic;

namespace GalriVia.Login.Resp
{
    /// <summary>
    /// web外接登录请求响应结果
    /// </summary>
    public class WebLoginResponse
    {
        public int code { get; set; }
        public String msg { get; set; }
        /// <summary>
        /// Unlike the anonymous login model, data has no initializer, so it stays null until
        /// assigned.
        /// </summary>
        public IList<Data> data { get; set; }
        public int secondstamp { get; set; }

        public class Data
        {
            public String name
            {
                get; set;
            }
            public String check
            {
                get; set;
            }
            public String token
            {
                get; set;
            }
        }
    }
}
