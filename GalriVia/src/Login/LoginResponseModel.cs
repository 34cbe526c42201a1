/*
 * Holds an anonymous login reply: a numeric code, a message, a timestamp value and a list of
 * name/token pairs.
 */
using System;
using System.Collections.Generic;

namespace GalriVia.Login
{
    /// <summary>
    /// GET方式【匿名登录】请求请求用户登录响应结果
    /// </summary>
    class LoginResponseModel
    {
        public int code { get; set; }
        public String msg { get; set; }
        /// <summary>
        /// Data is a public field, not a property, and starts as an empty list rather than null.
        /// </summary>
        public IList<Data> data = new List<Data>();
        public int secondstamp { get; set; }
        public class Data
        {
            public String name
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
