/*
 * Wraps a daemon transport client in one lazily created instance that sends room, login and danmu
 * requests and caches what the daemon's response handlers deliver: platform descriptor data, room
 * properties, gift and face lists, totals and login state. Callers begin with ReqPlatformProperty,
 * which records the platform and room and asks for the platform list and a room selection, then
 * use ConnectRoom, CheckCookies and SendDanum. Incoming danmu go out through the OnMessage event,
 * and reports and errors through OnReport and OnError. ModelBLL looks items up by id in the lists
 * cached on that instance. ConvertBLL uses those lookups to turn incoming platform danmu into the
 * older Danmu, GiftItem and enum shapes.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Calabash.Transport.Client;
using Calabash.Protocol.Daemon;
using Calabash.Platform.Model;
using Calabash.Protocol.Common;
using System.Linq;
using GalriVia;

namespace CalabashConvertTools
{
    /// <summary>
    /// Carries one batch of received danmu to OnMessage subscribers; the constructor stores the
    /// list reference it is given, so handlers see the same list built in DaemonClient_OnDanmu.
    /// </summary>
    public class DanmuMessageEventArgs : EventArgs
    {
        public List<Calabash.Platform.Model.Danmu> danmus;
        public DanmuMessageEventArgs(List<Calabash.Platform.Model.Danmu> danmus)
        {
            this.danmus = danmus;
        }
    }

    /// <summary>
    /// Carries a single text for the OnReport and OnError events.
    /// </summary>
    public class StringMessageEventArgs : EventArgs
    {
        public string message;
        public StringMessageEventArgs(string message)
        {
            this.message = message;
        }
    }

    public class ClientProxy
    {
        /// <summary>
        /// Holds the instance created by the first Instance() call; nothing in this class resets
        /// it.
        /// </summary>
        static ClientProxy _clientProxy;

       
        /// <summary>
        /// Raised once per DanmuResp with the danmu taken from its items, and also whenever
        /// OnDanmuMessage is called directly.
        /// </summary>
        public event EventHandler<DanmuMessageEventArgs> OnMessage;
        /// <summary>
        /// Raised by ConnectRoom and by each ReportResp; OnError is raised only when a room
        /// connection fails.
        /// </summary>
        public event EventHandler<StringMessageEventArgs> OnReport;
        public event EventHandler<StringMessageEventArgs> OnError;

        #region 事件引发
      
        /// <summary>
        /// The null check skips raising when no handler is attached, because invoking a null event
        /// delegate would throw.
        /// </summary>
        void OnReportMessage(String reportMessage)
        {      
            if(OnReport != null)
            {
                OnReport(this, new StringMessageEventArgs(reportMessage));
            }
        }

        void OnErrorMessage(String errorMessage)
        {
            if (OnError != null)
            {
                OnError(this, new StringMessageEventArgs(errorMessage));
            }
        }

        /// <summary>
        /// Public, unlike the other raisers, so code outside the daemon handlers can also push a
        /// danmu list to OnMessage subscribers.
        /// </summary>
        public void OnDanmuMessage(List<Calabash.Platform.Model.Danmu> danmuList)
        {
            if (OnMessage != null)
            {
                OnMessage(this, new DanmuMessageEventArgs(danmuList));
            }
        }

        #endregion

        #region 基本属性
        /// <summary>
        /// Left null when getting, wiring or connecting the client threw in InitDaemonClient; every
        /// request method then returns early, and IsServiceStart reports false.
        /// </summary>
        ITransportClient<IDaemonReqMessage, IDaemonRespMessage> _daemonClient;

        /// <summary>
        /// Set by ReqPlatformProperty. DaemonClient_OnSupportPlatformList uses it to pick the
        /// matching descriptor, RestartRoom reconnects with it, and CheckCookies refuses to run
        /// while it is empty.
        /// </summary>
        string _platformId = string.Empty;
        string _roomId = string.Empty;
        string _plaftformWebURL = string.Empty;
        /// <summary>
        /// Set from the cookie check result and by UserLoginSuccessed; SendDanum only sends when
        /// this and _canSendDanmu are both true.
        /// </summary>
        bool _isLoginSuccess;
        bool _canSendDanmu;
        /// <summary>
        /// Once true, later SelectRoomResp messages are ignored until CloseRoom sets it back to
        /// false.
        /// </summary>
        bool _isSelectRoomSuccess;
        /// <summary>
        /// Set when the room fails to open and cleared when it opens; RestartRoom reconnects
        /// instead of sending a restart request while it is true.
        /// </summary>
        bool _isRoomConnectError;

        string _userId = string.Empty;
        string _userName = string.Empty;

        /// <summary>
        /// Cookies passed to CheckCookies. They are attached to ConnectRoom requests while set, and
        /// are dropped when a cookie check fails or the room is closed.
        /// </summary>
        Dictionary<string, string> _userCookies;

        List<UserGrade> _platformGradeList;
        List<DisplayProperty> _platformPropertyList;
        List<Calabash.Platform.Model.Gift> _roomGiftList;
        List<Calabash.Platform.Model.Gift> _platformGiftList;
        /// <summary>
        /// Fixed display order for room properties; an item's position in this list is its sort key
        /// in DaemonClient_OnSelectRoom.
        /// </summary>
        List<PropertyType> _propertyTypeList;
        List<Face> _platformFaceList;
        List<Calabash.Platform.Model.Action> _joinActionList;
        List<Calabash.Platform.Model.Action> _joinTransportList;

        DanmuTotalInfo _danmuTotalInfo;

        PlatformCurrency _defaultCurrency;

        /// <summary>
        /// Private, so instances only come from Instance(). The sort order is built first so it
        /// exists before any handler registered in InitDaemonClient can use it.
        /// </summary>
        private ClientProxy()
        {
            InitPropertyTypeList();
                     
            InitDaemonClient();

            InitCaptureClient();
        }

        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object.
        /// </summary>
        public static ClientProxy Instance()
        {
            if (_clientProxy == null)
            {
                _clientProxy = new ClientProxy();
            }
            return _clientProxy;
        }

        /// <summary>
        /// Index order runs from People (0) to PeopleCountry (7). A property type missing from this
        /// list gets -1 from IndexOf, so it sorts ahead of every listed type.
        /// </summary>
        void InitPropertyTypeList()
        {
            _propertyTypeList = new List<PropertyType>();
            _propertyTypeList.Add(PropertyType.People);
            _propertyTypeList.Add(PropertyType.Fans);
            _propertyTypeList.Add(PropertyType.FollowUser);
            _propertyTypeList.Add(PropertyType.Income);
            _propertyTypeList.Add(PropertyType.Duration);
            _propertyTypeList.Add(PropertyType.Popularity);
            _propertyTypeList.Add(PropertyType.Custom);
            _propertyTypeList.Add(PropertyType.PeopleCountry);
        }


        #region 数据服务（初始化平台客户端）

        /// <summary>
        /// Every response handler is registered before Connect is called. Any exception from
        /// getting the client, registering handlers or connecting is logged, and the field is reset
        /// to null so the proxy acts as not started.
        /// </summary>
        void InitDaemonClient()
        {
            try
            {
                _daemonClient = ClientHelper.GetClient<IDaemonReqMessage, IDaemonRespMessage>("Calabash.Business.Daemon");
                _daemonClient.AddCommonHandler<WelcomeResp>(DaemonClient_OnConnectWelcome);
                _daemonClient.AddHandler<GetSupportPlatformListResp>(DaemonClient_OnSupportPlatformList);
                _daemonClient.AddHandler<SelectRoomResp>(DaemonClient_OnSelectRoom);
                _daemonClient.AddHandler<RoomOpenResp>(DaemonClient_OnRoomConnectSuccess);
                _daemonClient.AddHandler<RoomOpenErrorResp>(DaemonClient_OnRoomConnectError);
                _daemonClient.AddHandler<DanmuResp>(DaemonClient_OnDanmu);
                _daemonClient.AddHandler<PropertyValueChangeResp>(DaemonClient_OnPropertiesValueChange);
                _daemonClient.AddHandler<DanmuTotalResp>(DaemonClient_OnDanmuTotal);
                _daemonClient.AddHandler<GiftListChangedResp>(DaemonClient_OnGiftListChange);
                _daemonClient.AddHandler<GetPlatformUserResp>(DaemonClient_OnCheckCookies);
                _daemonClient.AddHandler<UserLoginSuccessed>(DaemonClient_OnUserLoginSuccess);
                _daemonClient.AddHandler<ReportResp>(DaemonClient_OnReport);
                _daemonClient.AddHandler<DebugResp>(DaemonClient_OnDebug);
                _daemonClient.AddHandler<SendDanmuResp>(DaemonClient_OnSendDanmuResp);
                _daemonClient.OnClosed += DaemonClient_OnClosed;
                _daemonClient.Connect();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message);
                _daemonClient = null;
            }
        }

        /// <summary>
        /// The welcome message is accepted and nothing is done with it.
        /// </summary>
        void DaemonClient_OnConnectWelcome(WelcomeResp resp)
        {
          
        }


        /// <summary>
        /// Takes the first descriptor whose Id equals _platformId and copies its web URL, send
        /// flag, default currency and join action and transport lists. If no descriptor matches,
        /// the cached values from before stay as they are. _platformId is set in
        /// ReqPlatformProperty before this request goes out.
        /// </summary>
        void DaemonClient_OnSupportPlatformList(GetSupportPlatformListResp resp)  
        {
            var platformList = resp.List;
            foreach (PlatformDescriptor item in platformList)
            {
                if (item.Id.Equals(_platformId))
                {
                    _plaftformWebURL = item.WebUrl;
                    _canSendDanmu = item.CanSendDanmum;
                    _defaultCurrency = item.DefaultCurrency;
                    var currencyList = item.CurrencyList;
                    _joinActionList = item.ActionMap.JoinAction;
                    _joinTransportList = item.ActionMap.JoinTransport;
                    break;
                }
            }
        }


        /// <summary>
        /// Only the callback from the latest ReqPlatformProperty call is kept; it is invoked for
        /// each SelectRoomResp that is not ignored.
        /// </summary>
        OnSelectRoomCallback _selectRoomCallback;
        /// <summary>
        /// Stores the ids and callback before sending, so both response handlers see them. The
        /// platform list request is sent first and the room selection second. Does nothing when
        /// there is no daemon client.
        /// </summary>
        public void ReqPlatformProperty(string paltformID, string roomID, OnSelectRoomCallback selectRoomCallback)
        {
            if(_daemonClient == null)
            {
                return;
            }

            _platformId = paltformID;
            _roomId = roomID;
            _selectRoomCallback = selectRoomCallback;

            GetSupportPlatformListReq platformReq = new GetSupportPlatformListReq();
            _daemonClient.SendMessage(platformReq);

            SelectRoomReq roomReq = new SelectRoomReq();
            roomReq.platformId = paltformID;
            roomReq.roomId = roomID;

            _daemonClient.SendMessage(roomReq);
        }

        /// <summary>
        /// A response that arrives after a successful selection is dropped without calling back. A
        /// failed response leaves the flag false, so a later response is still handled. The
        /// callback gets the result on both success and failure.
        /// </summary>
        void DaemonClient_OnSelectRoom(SelectRoomResp resp)
        {

            if (_isSelectRoomSuccess)
            {
                return;
            }

            _isSelectRoomSuccess = resp.success;

            if (_isSelectRoomSuccess)
            {
                _platformGradeList = resp.gradeList;
                _platformPropertyList = resp.propertyList;
                _roomGiftList = resp.roomGiftList;
                if (_platformPropertyList != null)
                {
                    Console.WriteLine("------sort before");
                    foreach (DisplayProperty item in _platformPropertyList)
                    {
                        Console.WriteLine(item.Type.ToString() + ":" + item.DisplayText);
                    }                 
                    // Sorts by each type's index in _propertyTypeList. For example, Fans (index 1)
                    // compared with Income (index 3) gives a negative result, so Fans comes first.
                    // List.Sort is not stable, so properties of the same type may swap places.
                    _platformPropertyList.Sort(delegate(DisplayProperty x, DisplayProperty y)
                    {
                        int indexOfX = _propertyTypeList.IndexOf(x.Type);
                        int indexOfY = _propertyTypeList.IndexOf(y.Type);
                        return indexOfX.CompareTo(indexOfY);
                    });
                    Console.WriteLine("------sort after");
                    foreach (DisplayProperty item in _platformPropertyList)
                    {
                        Console.WriteLine(item.Type.ToString() + ":" + item.DisplayText);
                    }    
                }                                 
                
            }
            if (_selectRoomCallback != null)
            {
                _selectRoomCallback(_isSelectRoomSuccess);
            }
        }

        /// <summary>
        /// Needs both ids non-empty. The request includes cookies only when a cookie check has
        /// stored them. It does not update _platformId or _roomId, so RestartRoom still uses the
        /// values from ReqPlatformProperty. Success or failure arrives later through RoomOpenResp
        /// or RoomOpenErrorResp.
        /// </summary>
        public void ConnectRoom(string platformID, string roomName)
        {
            if (_daemonClient == null)
            {
                return;
            }

            if(string.IsNullOrEmpty(platformID) || string.IsNullOrEmpty(roomName))
            {
                return;
            }

            ConnectRoomReq connectReq = new ConnectRoomReq();
            connectReq.platformId = platformID;
            connectReq.room = roomName;
            if (_userCookies != null)
            {
                connectReq.cookies = _userCookies;
            }

            _daemonClient.SendMessage(connectReq);

            string reportMessage = Encrypt.TEXT("[小葫芦]：正在连接房间..." + platformID + "/" + roomName);
            OnReportMessage(reportMessage);
        }
     
        /// <summary>
        /// Replaces the platform gift and face lists with the room's init data. Clearing the error
        /// flag makes RestartRoom send a restart request rather than reconnect.
        /// </summary>
        void DaemonClient_OnRoomConnectSuccess(RoomOpenResp resp)
        {
            _platformGiftList = resp.InitData.Gifts;
            _platformFaceList = resp.InitData.Faces;

            _isRoomConnectError = false;

        }

        /// <summary>
        /// Marks the connection as failed so the next RestartRoom calls ConnectRoom, then tells
        /// OnError subscribers.
        /// </summary>
        void DaemonClient_OnRoomConnectError(RoomOpenErrorResp resp)
        {
            _isRoomConnectError = true;
            string requestError = Encrypt.TEXT("[小葫芦]：房间连接失败");
            OnErrorMessage(requestError);
        }

        /// <summary>
        /// Keeps the order of resp.items and takes the data of each one; OnMessage is raised even
        /// when the list is empty.
        /// </summary>
        void DaemonClient_OnDanmu(DanmuResp resp)
        {
            List<Calabash.Platform.Model.Danmu> danmuList = resp.items.Select(p => p.data).ToList();
            OnDanmuMessage(danmuList);
        }

        /// <summary>
        /// Writes each incoming value into every displayed property whose PropertyName matches it.
        /// Values with no match are ignored. Before a room selection has stored a property list,
        /// the whole response is skipped. Because the objects are updated in place, holders of
        /// PlatformPropertyList see the new values.
        /// </summary>
        void DaemonClient_OnPropertiesValueChange(PropertyValueChangeResp resp)
        {
            if(_platformPropertyList == null)
            {
                return;
            }
            foreach (PropertyValue item in resp.items)
            {                
                foreach (DisplayProperty item1 in _platformPropertyList)
                {
                    if (item1.PropertyName.Equals(item.Property))
                    {
                        item1.ValueUint = item.Value;                     
                    }             
               }
             }
        }

        /// <summary>
        /// The totals object is created on first use. Each response overwrites the three totals
        /// rather than adding to them.
        /// </summary>
        void DaemonClient_OnDanmuTotal(DanmuTotalResp resp)
        {
            if(_danmuTotalInfo == null)
            {
                _danmuTotalInfo = new DanmuTotalInfo();
            }

            _danmuTotalInfo.ChatMessageTotal = resp.chatMessageTotal;
            _danmuTotalInfo.UserTotal = resp.userTotal;
            _danmuTotalInfo.GiftScoreTotal = resp.giftScoreTotal;
        }

        /// <summary>
        /// Replaces the whole cached list, so the next GetGiftById call searches the new items.
        /// </summary>
        void DaemonClient_OnGiftListChange(GiftListChangedResp resp)
        {
            _platformGiftList = resp.items;
        }

        /// <summary>
        /// Only the callback from the latest CheckCookies call is kept.
        /// </summary>
        private OnCheckCookiesCallback _checkCookiesCallback;
        /// <summary>
        /// On success, stores the user id and name and at once sends UserLoginReq with the cookies
        /// that were checked. On failure, clears the cookies and user fields, so the callback then
        /// gets an empty name and null cookies.
        /// </summary>
        void DaemonClient_OnCheckCookies(GetPlatformUserResp resp)
        {
            _isLoginSuccess = resp.success;
            if(resp.success)
            {
                _userId = resp.userId;
                _userName = resp.userName;
                UserLogin(_userCookies);
            }
            else
            {
                _userCookies = null;
                _userId = string.Empty;
                _userName = string.Empty;
            }
            if (_checkCookiesCallback != null)
            {
                _checkCookiesCallback(_userName, _userCookies);
            }
        }

        /// <summary>
        /// Only sets the login flag that SendDanum checks, and prints a console line.
        /// </summary>
        void DaemonClient_OnUserLoginSuccess(UserLoginSuccessed resp)
        {
            _isLoginSuccess = true;
            Console.WriteLine("--------房间登录成功！");
        }

        /// <summary>
        /// Subscribers get the content with a prefix added, while the log gets the raw content.
        /// </summary>
        void DaemonClient_OnReport(ReportResp resp)
        {
            String reportMessage = Encrypt.TEXT("[小葫芦]：" + resp.report.Content);
            OnReportMessage(reportMessage);
            Log.Write(resp.report.Content);
        }

        void DaemonClient_OnDebug(DebugResp resp)
        {
            Log.Write(resp.debug);
        }

        /// <summary>
        /// Replaced on every accepted SendDanum call, even with null, so only the latest caller
        /// gets results.
        /// </summary>
        private OnSendDanmuRespCallback _sendDanmuRespCallback;
        /// <summary>
        /// Maps OK and OK_UNPROFITEABLE to the success text and every other result to the failure
        /// text, then passes it on with the daemon's request id.
        /// </summary>
        void DaemonClient_OnSendDanmuResp(SendDanmuResp resp)
        {
            string requestId = resp.requestId;
            string result = resp.result == DanmuSendResult.OK || resp.result == DanmuSendResult.OK_UNPROFITEABLE ? Encrypt.TEXT("成功") : Encrypt.TEXT("失败");
            if (_sendDanmuRespCallback != null)
            {
                _sendDanmuRespCallback(requestId, result);
            }
        }

        void DaemonClient_OnClosed(object sender, EventArgs e)
        {
            String msg = Encrypt.TEXT("[小葫芦]：连接关闭");
        }


        #endregion

        #region 抓包服务

        void InitCaptureClient()
        {
        }


        #endregion

        #endregion


        #region 属性
        /// <summary>
        /// True when InitDaemonClient created and connected the client without throwing.
        /// </summary>
        public bool IsServiceStart
        {
            get
            {
                return _daemonClient != null;
            }
        }

        public bool IsLogin
        {
            get
            {
                return _isLoginSuccess;
            }
        }

        public string PlatformId
        {
            get
            {
                return _platformId;
            }
        }

        /// <summary>
        /// Returns the room id recorded by ReqPlatformProperty, not the room name passed to
        /// ConnectRoom.
        /// </summary>
        public string RoomName
        {
            get
            {
                return _roomId;
            }
        }

        public string PlatformWebURL
        {
            get
            {
                return _plaftformWebURL;
            }
        }

        public bool PlatformCanSendDanmu
        {
            get
            {
                return _canSendDanmu;
            }
        }

        public List<UserGrade> PlatformGradeList
        {
            get
            {
                return _platformGradeList;
            }
        }

        /// <summary>
        /// Returns the cached list itself, sorted by _propertyTypeList order; its values change in
        /// place as property updates arrive.
        /// </summary>
        public List<DisplayProperty> PlatformPropertyList
        {
            get
            {
                return _platformPropertyList;
            }
        }

        public List<Calabash.Platform.Model.Gift> RoomGiftList
        {
            get
            {
                return _roomGiftList;
            }
        }

        public List<Calabash.Platform.Model.Gift> PlatformGiftList
        {
            get
            {
                return _platformGiftList;
            }
        }

        public List<Face> PlatformFaceList
        {
            get
            {
                return _platformFaceList;
            }
        }

        public List<Calabash.Platform.Model.Action> JoinActionList
        {
            get
            {
                return _joinActionList;
            }
        }

        public List<Calabash.Platform.Model.Action> JoinTransportList
        {
            get
            {
                return _joinTransportList;
            }
        }

        /// <summary>
        /// Null until the first DanmuTotalResp; after that the same object is kept and updated.
        /// </summary>
        public DanmuTotalInfo DanmuInfo
        {
            get
            {
                return _danmuTotalInfo;
            }
        }

        public PlatformCurrency DefaultCurrency
        {
            get
            {
                return _defaultCurrency;
            }
        }

        public bool IsSelectRoomSuccess
        {
            get
            {
                return _isSelectRoomSuccess;
            }
        }

        #endregion

        #region 用户操作相关接口
        /// <summary>
        /// Resetting the selection flag lets the next SelectRoomResp be handled. Totals are zeroed
        /// on the existing object rather than replaced. The login flag and user name are left
        /// unchanged.
        /// </summary>
        public void CloseRoom()
        {
            if(_daemonClient == null)
            {
                return;
            }
            _isSelectRoomSuccess = false;
            _userCookies = null;
            if (_danmuTotalInfo != null)
            {
                _danmuTotalInfo.ChatMessageTotal = 0;
                _danmuTotalInfo.UserTotal = 0;
                _danmuTotalInfo.GiftScoreTotal = 0;
            }
            _daemonClient.SendMessage(new CloseRoomReq());
        }

        /// <summary>
        /// After a failed open, reconnects with the stored platform and room; otherwise asks the
        /// daemon to restart. The error flag starts false, so before any connect result a restart
        /// request is sent.
        /// </summary>
        public void RestartRoom()
        {
            if(_daemonClient == null)
            {
                return;
            }

            if(_isRoomConnectError)
            {
                ConnectRoom(_platformId, _roomId);
                return;
            }
            _daemonClient.SendMessage(new RoomRestartReq());
        }

        /// <summary>
        /// Ignores null or empty cookies and does not store the ones it sends;
        /// DaemonClient_OnCheckCookies calls it after a successful check.
        /// </summary>
        public void UserLogin(Dictionary<string, string> cookieDict)
        {
            if(_daemonClient == null)
            {
                return;
            }

            if(cookieDict == null || cookieDict.Count == 0)
            {
                return;
            }
            UserLoginReq loginReq = new UserLoginReq();
            loginReq.Cookies = cookieDict;

            _daemonClient.SendMessage(loginReq);                          
        }

        /// <summary>
        /// Needs a platform id from ReqPlatformProperty. The cookies and callback are stored before
        /// sending so the response handler can use them, and each call gets a new GUID request id.
        /// </summary>
        public void CheckCookies(Dictionary<string, string> cookieDict,  OnCheckCookiesCallback checkCookiesCallback)
        {
            if(_daemonClient == null)
            {
                return;
            }
            if(cookieDict == null || cookieDict.Count == 0)
            {
                return;
            }
            if(string.IsNullOrEmpty(_platformId))
            {
                return;
            }
            _userCookies = cookieDict;
            _checkCookiesCallback = checkCookiesCallback;
            GetPlatformUserReq userReq = new GetPlatformUserReq();
            userReq.requestId = Guid.NewGuid();
            userReq.platformId = _platformId;
            userReq.cookies = cookieDict;
            _daemonClient.SendMessage(userReq);         
        }

        /// <summary>
        /// Closes the connection but leaves the field set, so IsServiceStart stays true afterwards.
        /// </summary>
        public void CloseClient()
        {
            if(_daemonClient != null)
            {
                _daemonClient.Close();
            }
        }
        /// <summary>
        /// Silently drops the call when the platform cannot send, no login has succeeded, or the
        /// text is blank. The weight defaults to 50. The request id is set only when one is given.
        /// The result arrives in DaemonClient_OnSendDanmuResp.
        /// </summary>
        public void SendDanum(string text, string requestId = null, int weight = 50, OnSendDanmuRespCallback sendDanmuRespCallback = null)
        {
            if(_daemonClient == null)
            {
                return;
            }
            if(!_canSendDanmu || !_isLoginSuccess)
            {
                return;
            }
            if(string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            
            _sendDanmuRespCallback = sendDanmuRespCallback;

            SendDanmuReq danmuReq = new SendDanmuReq();
            danmuReq.text = text;
            danmuReq.weight = weight;
            if(!string.IsNullOrEmpty(requestId))
            {
                danmuReq.requestId = requestId;
            }

            _daemonClient.SendMessage(danmuReq);
        }

        #endregion

        /// <summary>
        /// Receives the success flag of a room selection that was not ignored.
        /// </summary>
        public delegate void OnSelectRoomCallback(bool selectResult);

        /// <summary>
        /// Receives an empty name and null cookies when the check fails.
        /// </summary>
        public delegate void OnCheckCookiesCallback(string userName, Dictionary<string, string> userCookies);

        /// <summary>
        /// Receives the daemon's request id and the success or failure text.
        /// </summary>
        public delegate void OnSendDanmuRespCallback(string requestId, string result);
    }

    #region DataModel 区分
    /// <summary>
    /// Holds the older enums that ConvertBLL maps the newer role and client types onto.
    /// </summary>
    public class Base
    {
        public Base()
        {

        }

        public enum RoleType
        {
            主播 = 0,
            观众 = 1,
            房管 = 2,
            超管 = 3,
            特殊 = 4,
            其他 = 5,
            小葫芦 = 6
        }



        /// <summary>
        /// The numbers are not contiguous; ConvertNewClientToOldClient never returns 没有, and it
        /// uses 其他 for any client type it does not list.
        /// </summary>
        public enum ClientPlatformType
        {
         
            没有 = 0,
            PCWeb = 1,
            PC客户端 = 2,
            安卓 = 11,
            IOS = 12,
            手机 = 13,
            其他 = 21,
        }
    }

    #endregion

    #region ModelBLL区分
    /// <summary>
    /// Looks items up by id in the lists cached on the ClientProxy instance; calling any of these
    /// creates that instance if none exists yet.
    /// </summary>
    public class ModelBLL
    {
        /// <summary>
        /// Room gifts are searched before platform gifts, so if both hold the same id the room
        /// entry wins. Returns the first match, or null when nothing matches or both lists are
        /// empty or unset.
        /// </summary>
        public static Calabash.Platform.Model.Gift GetGiftById(string giftId)
        {
            List<Calabash.Platform.Model.Gift> roomGifts = ClientProxy.Instance().RoomGiftList;
            List<Calabash.Platform.Model.Gift> platformGifts = ClientProxy.Instance().PlatformGiftList;
            List<Calabash.Platform.Model.Gift> gifts = new List<Calabash.Platform.Model.Gift>();
            if (roomGifts != null)
            {
                gifts.AddRange(roomGifts);
            }
            if (platformGifts != null)
            {
                gifts.AddRange(platformGifts);
            }
            if (gifts == null || gifts.Count == 0)
            {
                return null;
            }
            foreach (Calabash.Platform.Model.Gift item in gifts)
            {
                if (item.Id.Equals(giftId))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过动作ID查询动作名字
        /// </summary>
        public static string GetJoinActionName(string actionId)
        {
            // Returns the first matching action's name, or an empty string when the list is unset,
            // empty or has no match.
            string name = string.Empty;
            List<Calabash.Platform.Model.Action> joinActionList = ClientProxy.Instance().JoinActionList;
            if (joinActionList != null && joinActionList.Count != 0)
            {
                foreach (Calabash.Platform.Model.Action item in joinActionList)
                {
                    if (item.Id.Equals(actionId))
                    {
                        name = item.Name;
                        break;
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// 通过途径ID查询途径名字
        /// </summary>
        public static string GetJoinTransportName(string transportId)
        {
            // Same lookup as GetJoinActionName, over the join transport list from the platform
            // descriptor.
            string name = string.Empty;
            List<Calabash.Platform.Model.Action> joinTransportList = ClientProxy.Instance().JoinTransportList;
            if (joinTransportList != null && joinTransportList.Count != 0)
            {
                foreach (Calabash.Platform.Model.Action item in joinTransportList)
                {
                    if (item.Id.Equals(transportId))
                    {
                        name = item.Name;
                        break;
                    }
                }
            }
            return name;
        }

    }
    #endregion

    #region ConvertBLL
    /// <summary>
    /// 数据转化 
    /// </summary>
    public partial class ConvertBLL
    {
        /// <summary>
        /// Chooses a converter by runtime type: chat, gift and join messages are converted. Any
        /// other kind, and null (since "is" is false for null), returns a newly constructed default
        /// Danmu.
        /// </summary>
        public static Danmu ConvertNewModelToOldModel(Calabash.Platform.Model.Danmu danmu)
        {
            Danmu tempDanmu = new Danmu();
            if (danmu is ChatMessage)
            {
                tempDanmu = ConvertChatMessage(danmu as ChatMessage);

            }
            else if (danmu is SendGiftMessage)
            {
                tempDanmu = ConvertGiftMessage(danmu as SendGiftMessage);
            }
            else if (danmu is JoinRoomMessage)
            {
                tempDanmu = ConvertJoinMessage(danmu as JoinRoomMessage);
            }
            return tempDanmu;
        }

        /// <summary>
        /// The gift name is the raw GiftId when the gift is unknown, Name when Nickname is empty,
        /// and Nickname otherwise. The user id is always empty. Grade fields are empty when the
        /// sender has no grade. The price comes from GetGiftPrice, which looks the gift up again.
        /// </summary>
        public static GiftItem ConvertGiftMessage(SendGiftMessage giftMessage)
        {
            string userId = string.Empty;
            string userName = giftMessage.FromUser.NickName;
            Calabash.Platform.Model.Gift gift = ModelBLL.GetGiftById(giftMessage.GiftId);
            string giftName = gift == null ? giftMessage.GiftId : string.IsNullOrEmpty(gift.Nickname) ? gift.Name : gift.Nickname;
            int giftCount = giftMessage.ActualCount;
            int giftComboCount = giftMessage.Combo;
            double giftPrice = GetGiftPrice(giftMessage);
            PlatformGift platformGift = new PlatformGift(giftName, giftName, giftPrice, giftMessage.IsFree);
            GiftItem giftItem = new GiftItem(userId, userName, giftName, giftCount, giftComboCount, platformGift);
            giftItem.sendTime = DateTimeBLL.CurrentMillisStamp();

            giftItem.userGrade = giftMessage.FromUser.Grade == null ? string.Empty : giftMessage.FromUser.Grade.Level.ToString();
            giftItem.userGradeName = giftMessage.FromUser.Grade == null ? string.Empty : giftMessage.FromUser.Grade.Text;

            giftItem.isHitTotal = giftMessage.HitTotal;

            return giftItem;
        }

        public static void ConvertFollowMessage()
        {

        }

        public static void ConvertNoticeMessage()
        {

        }

        /// <summary>
        /// Each listed client type maps to its counterpart; any other value gives 其他.
        /// </summary>
        public static Base.ClientPlatformType ConvertNewClientToOldClient(ClientType clientType)
        {
            Base.ClientPlatformType clientPlatformType = Base.ClientPlatformType.其他;
            if (clientType == ClientType.Web)
            {
                clientPlatformType = Base.ClientPlatformType.PCWeb;
            }
            else if (clientType == ClientType.DesktopClient)
            {
                clientPlatformType = Base.ClientPlatformType.PC客户端;
            }
            else if (clientType == ClientType.Android)
            {
                clientPlatformType = Base.ClientPlatformType.安卓;
            }
            else if (clientType == ClientType.Ios)
            {
                clientPlatformType = Base.ClientPlatformType.IOS;
            }
            else if (clientType == ClientType.Mobile)
            {
                clientPlatformType = Base.ClientPlatformType.手机;
            }
            return clientPlatformType;
        }

        /// <summary>
        /// Each listed role maps to its counterpart; a role not listed also gives 其他.
        /// </summary>
        public static Base.RoleType ConvertNewRoleToOldRole(UserRole userRole)
        {
            Base.RoleType roleType = Base.RoleType.其他;
            if (userRole == UserRole.Anchor)
            {
                roleType = Base.RoleType.主播;
            }
            else if (userRole == UserRole.Audience)
            {
                roleType = Base.RoleType.观众;
            }
            else if (userRole == UserRole.RoomManager)
            {
                roleType = Base.RoleType.房管;
            }
            else if (userRole == UserRole.SuperManager)
            {
                roleType = Base.RoleType.超管;
            }
            else if (userRole == UserRole.Special)
            {
                roleType = Base.RoleType.特殊;
            }
            else if (userRole == UserRole.Other)
            {
                roleType = Base.RoleType.其他;
            }
            else if (userRole == UserRole.Assistant)
            {
                roleType = Base.RoleType.小葫芦;
            }
            return roleType;
        }

        /// <summary>
        /// A free gift's price is its ActualCount, so 5 free gifts give 5. A paid gift takes the
        /// first price whose currency name equals the default currency's; with prices A:10 and B:2
        /// and default B, the result is 2. It is 0 when the gift, its prices, the default currency
        /// or a match is missing.
        /// </summary>
        public static double GetGiftPrice(SendGiftMessage giftMessage)
        {
            double price = 0;
            if (giftMessage.IsFree)
            {
                price = giftMessage.ActualCount;
            }
            else
            {
                Calabash.Platform.Model.Gift gift = ModelBLL.GetGiftById(giftMessage.GiftId);
                if (gift != null && gift.Prices != null && ClientProxy.Instance().DefaultCurrency != null)
                {
                    string currencyName = ClientProxy.Instance().DefaultCurrency.Name;
                    foreach (Money item in gift.Prices)
                    {
                        if (item.Current.Name == currencyName)
                        {
                            price = Convert.ToDouble(item.Value);
                            break;
                        }
                    }
                }
            }
            return price;
        }
    }
    #endregion

    #region DanmuTotalInfo
    /// <summary>
    /// Written by DaemonClient_OnDanmuTotal from each totals response and zeroed by CloseRoom.
    /// </summary>
    public class DanmuTotalInfo
    {
        public long ChatMessageTotal { get; set; }
        public long UserTotal { get; set; }
        public decimal GiftScoreTotal { get; set; }
    }
    #endregion
}
