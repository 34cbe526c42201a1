/*
 * Abstract base that each platform class fills in, holding connection state, callbacks and the
 * shared message queue. init stores the report, error, work and log callbacks that report, error,
 * dowork and Log later call. start puts state at 连接中, connectFinish moves it to 运行中 and fires
 * enableConnect, and stop returns it to 未开始. Derived code fills the danmus queue, and dowork hands
 * that queue to the work callback. SelectBestServer picks the lowest-delay server from a list, and
 * GetRoomID pulls a room ID from a link with the derived class's pattern.
 */
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System;
using System.IO.Compression;

namespace Platforms
{
    public abstract class Base
    {
        /// <summary>
        /// Explicit values leave gaps: 没有, PCWeb and PC客户端 are 0 to 2, so casting a numeric code
        /// from 3 to 10 gives an unnamed value.
        /// </summary>
        public enum ClientPlatformType { 没有, PCWeb, PC客户端, 安卓 = 11, IOS = 12, 手机 = 13, 其他 = 21 }
        public enum RoleType { 主播, 观众, 房管, 超管 , 特殊, 其他 ,小葫芦}
        /// <summary>
        /// 未开始 is 0, 连接中 1 and 运行中 2, then values jump to 4 and 5, so a cast value of 3 matches no
        /// member.
        /// </summary>
        public enum State { 未开始, 连接中, 运行中 , 运行中并且无法发送 = 4, 错误已经停止 = 5}
        public bool isDebug;
        public string SenderName
        {
            get
            {
                return senderName;
            }
            set
            {
                // The value is URL-decoded on the way in, so setting "a%20b" stores and returns "a
                // b".
                senderName = HttpUtility.UrlDecode(value);
            }
        }
        public State state;
        public bool isNeedRefreshRoominfo = true;

        public delegate void reportDelegate(string message);
        public delegate void errorDelegate(string message);
        public delegate void doWorkDelegate(Queue<Danmu> danmus);
        public delegate void logDelegate(string message);

        /// <summary>
        /// Shared with the work callback through dowork; the base never adds to it or takes from
        /// it, so derived code owns both.
        /// </summary>
        public Queue<Danmu> danmus = new Queue<Danmu>();
        public abstract string getGiftTotalShort(object total);

        public PlatformInfo platform = new PlatformInfo();
        public RoomInfo room = new RoomInfo();

        public abstract string PlatFormBaseURL { get; }
        protected bool canShowGrade = true;
        public int defaultShowGradeDanmu = 10;
        public int defaultShowGradeGift = 10;
        private string senderName = "";
        protected bool autoRestart = true;
        abstract protected ClientPlatformType GetPlatform(string platform);
        abstract protected string GetFace(string msg);
        abstract protected RoleType GetRole(string role);
        public bool backupServer;
        public abstract bool CheckCookie(string url);
        protected bool isNeedSend;
        protected bool restartNow ;
        protected Dictionary<string, string> icons = new Dictionary<string, string>();
        protected Dictionary<string, string> backgrounds = new Dictionary<string, string>();
        public ServerInfo selectedServer = new ServerInfo();

        /// <summary>
        /// initPlatForm is virtual, so a derived override runs before the derived constructor body.
        /// It sees only fields set by initializers.
        /// </summary>
        public Base()
        {
            initPlatForm();
        }

        /// <summary>
        /// Always returns true. dowork calls the stored work callback without a null check, so init
        /// must supply it before dowork runs.
        /// </summary>
        public virtual bool init(reportDelegate report, errorDelegate error, doWorkDelegate dowork, bool isNeedSend,logDelegate log)
        {
            reportMessage = report;
            errorMessage = error;
            danmuDowork = dowork;
            this.log = log;
            this.isNeedSend = isNeedSend;
            return true;
        }
        public virtual bool dowork()
        {
            danmuDowork(danmus);
            return true;
        }
        public virtual bool start()
        {
            state = State.连接中;
            return true;
        }
        public virtual void disconnect()
        {
            state = State.未开始;
        }
        public virtual bool stop()
        {
            state = State.未开始;
            return true;
        }
        /// <summary>
        /// Only records the new room name and raises restartNow; any reconnect is left to derived
        /// code that reads the flag.
        /// </summary>
        public virtual bool restart(string newRoomName)
        {
            state = Base.State.连接中;
            room.RoomName = newRoomName;
            restartNow = true;
            return true;
        }
        /// <summary>
        /// enableConnect is optional; without a handler only the state changes.
        /// </summary>
        protected virtual void connectFinish()
        {
            state = State.运行中;
            if (enableConnect != null)
            {
                enableConnect();
            }
        }
        protected virtual bool initPlatForm()
        {
            platform.gifts.Clear();
            return true;
        }

        reportDelegate reportMessage;
        errorDelegate errorMessage;
        doWorkDelegate danmuDowork;
        logDelegate log;
        public delegate void checkThanksDelegate();
        public checkThanksDelegate check;//用来检查是否有感谢目标的委托
        /// <summary>
        /// report, error, Log and checkit each do nothing when their delegate was never set.
        /// </summary>
        public virtual void report(string message)
        {
            if (reportMessage != null)
            {
                reportMessage(message);
            }
        }
        public virtual void error(string message)
        {
            if (errorMessage != null)
            {
                errorMessage(message);
            }
        }
        public virtual bool initGift()
        {
            return true;
        }

        public virtual void Log(string message)
        {
            if (log != null)
            {
                log(message);
            }
        }

        public virtual double ExchangeRate()
        {
            return 1.0;
        }
        protected virtual void checkit()
        {
            if (check != null)
            {
                check();
            }
        }

        public delegate void refreshinfoDelegate();
        public delegate void enableConnectState();
        public refreshinfoDelegate refreshinfo;
        public enableConnectState enableConnect;
        public virtual List<ServerInfo> GetServerList()
        {
            return new List<ServerInfo>();
        }

        /// <summary>
        /// Skips servers with delay -1 and keeps the first strictly lower delay under 10000. For
        /// delays {-1, 300, 120}, 300 replaces the start value and 120 then wins. If every delay is
        /// -1 or at least 10000, the result is a new empty ServerInfo.
        /// </summary>
        public ServerInfo SelectBestServer(List<ServerInfo> serverList)
        {
            ServerInfo best = new ServerInfo();
            long bestDelayMs = 10000;
            foreach (var item in serverList)
            {
                if (item.delayMs != -1 && item.delayMs < bestDelayMs)
                {
                    bestDelayMs = item.delayMs;
                    best = item;
                }
            }
            return best;
        }
        
        int sleepTimeValue = 100;
        public int sleepTime
        {
            get
            {
                return sleepTimeValue;
            }
            set
            {
                sleepTimeValue = value;
            }
        }
        /// <summary>
        /// The base returns the grade unchanged and sets the out string to empty.
        /// </summary>
        protected virtual string GetGradeString(string grade, out string gradeText)
        {
            gradeText = "";
            return grade;
        }

        public int cd = 2;
        public int refreshTime = 20;

        public virtual bool Send(string url,string message)
        {
            return true;
        }
        /// <summary>
        /// Reports the instance cooldown, 2 by default, through the out parameter.
        /// </summary>
        public virtual bool Send(string url, string message,out int cd)
        {
            cd = this.cd;
            return true;
        }
        protected virtual string GiftNumerToString(long giftnumber)
        {
            return giftnumber.ToString();
        }
        /// <summary>
        /// Returns false only when no refreshinfo handler is attached.
        /// </summary>
        public virtual bool refreshRoom()
        {
            if(refreshinfo != null)
            {
                refreshinfo();
                return true;
            }
            return false;
        }
        abstract protected string urlCheck { get; }

        public virtual string GetRoomID(string url)
        {
            try
            {
                // urlCheck is a regex whose first capture group holds the ID. A pattern such as
                // "room/(\d+)" turns ".../room/123" into "123".
                var roomidReg = new Regex(urlCheck);
                if (roomidReg.IsMatch(url))
                {
                    return roomidReg.Match(url).Groups[1].Value;
                }
                else
                {
                    // Input that does not match comes back unchanged, so a bare room ID passes
                    // straight through.
                    return url;
                }

            }
            catch (NotImplementedException)
            {
                // A derived class whose urlCheck throws NotImplementedException also gets the
                // input back as is.
                return url;
            }
        }
        public virtual string GetRoomID()
        {
            return null;
        }
        public virtual string GetGiftImage(ref Dictionary<string, string> giftPicDictionary, GiftItem gift, string folder, string defaultIconPath)
        {
            return "";
        }
        public virtual string GetGiftBackground(ref Dictionary<string, string> giftBackgroundDictionary, GiftItem gift, string folder, string defaultBackground)
        {
            return "";
        }
    }
}
