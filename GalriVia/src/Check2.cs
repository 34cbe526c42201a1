/*
 * Reports plugin usage to a server at a fixed interval. start records the caller's values in a
 * shared CheckItem, loads or creates an ID kept in an ini file under application data, starts a
 * repeating timer and runs one check at once. Each check runs on a BackgroundWorker. It fills a
 * missing room or platform from the ini file or saves the current ones there. It then joins the
 * fields with commas, passes them through Encrypt.ToBase64 and sends them by HTTP GET through
 * Contact. Errors are only logged.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.ComponentModel;
using System.Timers;
namespace GalriVia
{
    public class Check2
    {
        private string url = Encrypt.TEXT("http://check.service.example/check.php");

        /// <summary>
        /// 检测时间设置为定时20分钟
        /// </summary>
        private int checkTime = 600000 * 2;

        /// <summary>
        /// Shared state: start and ChangeRoom write it, and every background check reads its fields
        /// and sends them.
        /// </summary>
        CheckItem item = new CheckItem();
        /// <summary>
        /// 是否是调试模式
        /// </summary>
        private bool isDebug = false;
        /// <summary>
        /// 检测定时器
        /// </summary>
        Timer timer;

        /// <summary>
        /// 是否已经启动
        /// </summary>
        private bool isStarted = false;

        /// <summary>
        /// 是否正忙，正忙的时候，其它时间触发将不再检测
        /// </summary>
        private bool isBusy = false;

        private readonly object busyLock = new object();

        /// <summary>
        /// 调试输出文件计数
        /// </summary>
        private int debugCount = 0;

        public Check2()
        {
            initGuid();
        }

        public String getGuid()
        {
            if(item == null)
            {
                return "";
            }
            return item.guid;
        }

        /// <summary>
        /// 开始检测
        /// </summary>
        public void start(int platformId, Type type, int version, string roomName = "", string val1 = "", string val2 = "", string val3 = "")
        {
            try
            {
                if (isStarted)
                {
                    return;
                }
                // Set before the rest of the setup. If anything below throws, the error is only
                // logged, and later start calls still return early until stop is called.
                isStarted = true;

                // After stop and start, the old timer still exists, so its handler is removed and
                // only the new timer calls doWork. Removing a new delegate works because delegates
                // compare by target and method.
                if(timer != null)
                {
                    timer.Enabled = false;
                    timer.Elapsed -= new ElapsedEventHandler(doWork);
                    timer.Stop();
                }

                initGuid();

                item.platformID = platformId;
                item.type = type;
                item.version = version;
                item.roomName = roomName;
                item.val1 = val1;
                item.val2 = val2;
                item.val3 = val3;

                // System.Timers.Timer repeats by default and raises Elapsed on a thread-pool
                // thread, so doWork runs every interval off the caller's thread.
                timer = new Timer(checkTime);
                //设置启用定时器
                timer.Enabled = true;
                timer.Elapsed += new ElapsedEventHandler(doWork);
                // The first check runs right after this instead of waiting a full interval.
                timer.Start();

                // 立即执行检测
                
                doWork(null, null);
                
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }

        }


        public void ChangeRoom(int platformId,string roomname)
        {
            try
            {
                // A check is triggered when either value differs from the stored one, e.g. stored
                // (3, "a") and a call with (3, "b"). The new values are stored in both cases.
                bool changed = platformId != item.platformID || roomname != item.roomName;
                item.platformID = platformId;
                item.roomName = roomname;
                if (changed)
                {

                    // 重新触发检测
                    doWork(null, null);
                }
                
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }
        }


        /// <summary>
        /// 结束检测
        /// </summary>
        public void stop()
        {
            if(timer != null)
            {
                // Only disables the timer. The object and its handler stay until the next start
                // replaces them, and a check already running still completes.
                timer.Enabled = false;
            }
            isStarted = false;
        }


        /// <summary>
        /// 执行检测
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void doWork(object source, ElapsedEventArgs e)
        {
            lock (busyLock)
            {
                if (isBusy)
                {
                    return;
                }
                isBusy = true;
            }
            try
            {

                // 异步检测

                BackgroundWorker bk = new BackgroundWorker();
                bk.DoWork += (s1, e1) =>
                {
                    try
                    {

                        // Types numbered 10000 or more (calabashservice, shagent) switch to the
                        // second endpoint, and the url field keeps that value for all later checks
                        // of this instance.
                        if((int)item.type >= 10000)
                        {
                            url = Encrypt.TEXT("http://service.service.example:7001/check.php");
                        }

                        // 如果还没有进行过 roomName 和 platformId 的设置，此时读取信息，

                        if (String.IsNullOrEmpty(item.roomName) || item.platformID <= 0)
                        {
                            // Only the missing value is read back, so a room or platform passed in
                            // always wins over the saved one.
                            GetRoomInfo();
                        }
                        else
                        {
                            SetRoomInfo();
                        }

                        // 将参数转换为BASE64，用逗号分割，防止URL编码的问题


                        string p = String.Format(Encrypt.TEXT("{0},{1},{2},{3},{4},{5},{6},{7}"), item.platformID, (Int32)item.type, item.version, item.roomName, item.guid, item.val1, item.val2, item.val3);
                        // Worked example of p before encoding: platform 3, type vote (7), version
                        // 2, room abc, the ID and three empty extras give 3,7,2,abc,ID,,, with
                        // eight comma-separated fields.
                        if (isDebug)
                        {
                            debugCount++;
                            File.WriteAllText(debugCount + Encrypt.TEXT(".txt"), DateTime.Now.ToString() + Encrypt.TEXT("\r\n") + p);
                        }


                        p = Encrypt.ToBase64(p);

                        isBusy = true;
                        String result = Contact.HttpGetConnectToServer(url + Encrypt.TEXT("?a=") + p, Encoding.UTF8);
                        // Only a reply of exactly "1" for types below 10000 sends the same encoded
                        // payload to a second address.
                        if (result == "1" && (int)item.type < 10000)
                        {
                            Contact.HttpGetConnectToServer(Encrypt.TEXT("https://guild.portal.example/api/active?msg=") + p, Encoding.UTF8);
                        }

                        
                    }
                    catch (Exception e2)
                    {
                        Log.Write(e2, Log.LogType.Unknown);
                    }
                };
                bk.RunWorkerCompleted += (ew, sw) =>
                {
                    // Runs even after a failed request, because the worker body catches and logs
                    // everything, so one failure does not block later checks.
                    isBusy = false;
                   
                };
                bk.RunWorkerAsync();

                
            }
            catch (Exception E)
            {
                isBusy = false;
                Log.Write(E, Log.LogType.Unknown);
            }

        }

        /// <summary>
        /// 读取客户唯一标识，没有时生成并保存
        /// </summary>
        public void initGuid()
        {
            try
            {
                // Uses the same ini path as SetRoomInfo and GetRoomInfo: a folder under the
                // roaming application-data directory, created when missing.
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string configDir = Path.Combine(appDataPath, Encrypt.TEXT("GalriVia"));
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }
                string iniPath = Path.Combine(configDir, Encrypt.TEXT("pluginsinfo.ini"));
                CalabashIni.IniFile ini = new CalabashIni.IniFile(iniPath);

                item.guid = ini.ReadString(Encrypt.TEXT("base"), Encrypt.TEXT("info"), "", "UTF-8");
                // An empty value means a first run or a missing file. A new GUID in its
                // 36-character hyphenated form is written back, so the same ID is sent on every
                // later run while the file remains.
                if (String.IsNullOrEmpty(item.guid))
                {
                    // 首次运行，生成新的标识
                    item.guid = Guid.NewGuid().ToString();
                    ini.WriteString(Encrypt.TEXT("base"), Encrypt.TEXT("info"), item.guid, "UTF-8");
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }
        }

        /// <summary>
        /// 将平台ID和房间名保存到配置文件
        /// </summary>
        public void SetRoomInfo()
        {
            try
            {
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string configDir = Path.Combine(appDataPath, Encrypt.TEXT("GalriVia"));
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }
                string iniPath = Path.Combine(configDir, Encrypt.TEXT("pluginsinfo.ini"));
                CalabashIni.IniFile ini = new CalabashIni.IniFile(iniPath);

                // Writes the platform only when positive and the room only when it has non-space
                // characters, so an empty value never overwrites a saved one. A null roomName
                // throws in Trim and is only logged.
                if (item.platformID > 0)
                {
                    ini.WriteInteger(Encrypt.TEXT("base"), Encrypt.TEXT("platform_id"), item.platformID, "UTF-8");
                }
                if (!String.IsNullOrEmpty(item.roomName.Trim()))
                {
                    ini.WriteString(Encrypt.TEXT("base"), Encrypt.TEXT("room_name"), item.roomName, "UTF-8");
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }
        }

        /// <summary>
        /// 从配置文件读取平台ID和房间名
        /// </summary>
        public void GetRoomInfo()
        {
            try
            {
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string configDir = Path.Combine(appDataPath, Encrypt.TEXT("GalriVia"));
                if (!Directory.Exists(configDir))
                {
                    Directory.CreateDirectory(configDir);
                }
                string iniPath = Path.Combine(configDir, Encrypt.TEXT("pluginsinfo.ini"));
                CalabashIni.IniFile ini = new CalabashIni.IniFile(iniPath);

                // Each value is read only when missing, with 0 and an empty string as defaults, so
                // without a saved file both stay unset.
                if (item.platformID <= 0)
                {
                    item.platformID = ini.ReadInteger(Encrypt.TEXT("base"), Encrypt.TEXT("platform_id"), 0, "UTF-8");
                }
                if (String.IsNullOrEmpty(item.roomName))
                {
                    item.roomName = ini.ReadString(Encrypt.TEXT("base"), Encrypt.TEXT("room_name"), "", "UTF-8");
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Unknown);
            }
        }

        public class CheckItem
        {
            public int platformID = 0;//平台ID
            public Type type;//事件类型
            public string roomName = "";
            public int version = 0; // 版本 1-7
            public string guid = ""; // 客户唯一标识
            public string val1 = ""; // 扩展字段
            public string val2 = ""; // 扩展字段
            public string val3 = ""; // 扩展字段
        }
        /// <summary>
        /// 动作类型枚举
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// The numbers go to the server as integers. Values from 10000 up also change the
            /// endpoint and skip the second request in doWork.
            /// </summary>
            none = 0,
            danmu = 1,
            thanks = 2,
            music = 3,
            zimu = 4,
            randomDanmu = 5,
            timertext = 6,
            vote = 7,
            lottery = 8,
            effect = 9,
            effectXiaojie = 10,
            bgm = 11,
            giftshow = 12,
            signin = 13,
            boardShow = 14,
            face = 15,
            clock = 16,
            donatepot = 17,
            imagepro = 18,
            effectpro = 19,
            airplay = 20,
            autostream = 22, // 自动开播
            danmuYiliaoV = 51,      // 弹幕医疗V 未审核
            pandatoolsthanks = 61,  // 小熊工具箱-强势感谢
            pandatoolsbgm = 62,     // 小熊工具箱-背景音乐，审核得时候要着重审核这一次
            pandatoolszimu = 63,    // 小熊工具箱-字幕

            tools = 100,    // 工作台
            adv = 201, // 广告

            // pro 系列
            danmuPro = 101,      // 弹幕pro
            king = 102,             // 国王
            lotteryPro = 108,       // 抽奖pro
            emojiGame = 109,        // 表情游戏
            replay = 110,           // 翻页
            avatar = 111,            // 头像
            taobaolivetools = 112,   // 直播助手V3

            // 以下为旧版兼容 studio
            danmuStudio = 1001,
            thanksStudio = 1002,
            musicStudio = 1003,

            bgmStudio = 1011,
            randomDanmuStudio = 1005,
            effectproStudio = 1019,
            airplayStudio = 1020,
            boardShowStudio = 1021,
            pandatoolsbgmStudio = 1062,

            // 以下为新版 studio
            danmuProStudio = 1101,
            kingStudio = 1102,

            // 功能插件服务
            calabashservice = 10001,
            shagent = 10011

        }
    }
}
