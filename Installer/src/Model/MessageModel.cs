using System;
using System.Collections.Generic;

namespace Installer.Model
{
    /// <summary>
    /// 安装信息（后台线程添加，界面线程输出）
    /// </summary>
    public class MessageModel
    {
        private readonly List<string> messages = new List<string>();

        public void Add(string message)
        {
            lock (messages)
            {
                messages.Add(message);
            }
        }

        public string Output()
        {
            lock (messages)
            {
                return string.Join(Environment.NewLine, messages);
            }
        }
    }
}
