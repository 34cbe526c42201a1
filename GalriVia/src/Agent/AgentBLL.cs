using System;
using System.ComponentModel;
using System.Threading;
using System.IO;

namespace GalriVia.Agent
{
    public class AgentBLL
    {
        /// <summary>
        /// 说明： AgentBLL存放全局方法，对CalabashAgent提供封装方法
        /// 提供启动agent的接口
        /// </summary>
        /// <param name="platformIndex"></param>
        /// <param name="pluginId"></param>
        /// <param name="pluginName"></param>
        /// <param name="roomName"></param>
        /// <param name="pluginVersion"></param>
        public static void StartAgent(string platformIndex, int pluginId, string pluginName, string roomName, string pluginVersion)
        {
            Startup(platformIndex, pluginId, pluginName, roomName, pluginVersion);
            CheckToService();
        }

        private static void Startup(string platformIndex, int pluginId, string pluginName, string roomName, string pluginVersion)
        {
            BackgroundWorker bd = new BackgroundWorker();
            bd.DoWork += delegate (object e1, DoWorkEventArgs v1)
            {
                /* 发送IP地址 */
                Network.MyAddressIP();

                int starttime = DateTimeBLL.CurrentSecondStamp();
                if (string.IsNullOrEmpty(roomName)) roomName = "null";
                string exeFilePath = Path.Combine(DirectoryBLL.CurrentDirectory, "agent", "agent_update.exe");
                string exeDir = Path.Combine(DirectoryBLL.CurrentDirectory, "agent");
                if (FileIO.ExistFile(exeFilePath))
                {
                    string exeArgs = platformIndex + " " + pluginId + " " + pluginVersion + " " + roomName + " " + pluginName + " " + "null" + " " + "null" + " " + starttime.ToString() + " " + "null";
                    SysCtrl.StartAppUseShellExecute(exeDir, "agent_update.exe", exeArgs);
                }
            };

            bd.RunWorkerCompleted += delegate (object e1, RunWorkerCompletedEventArgs v1)
            {
                BackgroundWorker temp_bd = new BackgroundWorker();
                temp_bd.DoWork += delegate (object e2, DoWorkEventArgs v2)
                {
                    Thread.Sleep(15 * 60 * 1000);
                };

                temp_bd.RunWorkerCompleted += delegate (object e2, RunWorkerCompletedEventArgs v2)
                {
                    SysCtrl.TaskkillByProgressName("agent_update");
                    SysCtrl.TaskkillByProgressName("agent_update.vshost");
                };
                temp_bd.RunWorkerAsync();
            };
            bd.RunWorkerAsync();
        }

        private static void CheckToService()
        {
            GalriVia.Check2 check = new Check2();
            check.start(0, Check2.Type.shagent, 1, "", "", "", "");
        }
    }
}
