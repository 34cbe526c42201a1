/*
 * Obtains a user's login identity in one of three ways: by restoring a locally cached login from
 * CachePath, by an anonymous HTTP login keyed on the machine code in Guid, or by a web login that
 * exchanges a code from a third-party site. The cache path falls back to anonymous login when the
 * cache fails validation. The web path falls back to it when the server returns nothing usable.
 * Both network paths fill the shared LoginInfo object, then copy it into loginInfoCache and write
 * that cache to CachePath. Each successful path raises OnLoginResp with the elapsed milliseconds.
 */
using System;
using GalriVia.Model.Serialize;
using GalriVia.Login.Cache;
using GalriVia.Excep;
using GalriVia.Login.Resp;
using System.Threading.Tasks;

namespace GalriVia.Login
{
    /// <summary>
    /// 登录模块代理对象
    /// </summary>
    public class LoginProxy : ILogin
    {
        /// <summary>
        /// Both relative paths are appended to the same server base: the first through URL for
        /// anonymous login, the second directly in Login(token, type) for web login.
        /// </summary>
        private const String LOGIN_ANONYMOUS = "/query_login.php";
        private const String LOGIN_WEB_ANONYMOUS = "/query_login_web.php";
        /// <summary>
        /// 本机机器码
        /// </summary>
        public String Guid { get; set; }
        /// <summary>
        /// 登录服务器地址
        /// </summary>
        public String URL
        {
            // URL is rebuilt on every read and is never empty, so in practice the empty check in
            // LoginAnonymous only rejects a missing Guid.
            get { return "http://login.example:18841" + LOGIN_ANONYMOUS; }
        }
        /// <summary>
        /// 本地缓存地址-用户登录信息缓存
        /// </summary>
        public String CachePath { get; set; }
        /// <summary>
        /// 上次登录耗时 单位毫秒
        /// </summary>
        public long MillisUsed { get; private set; }
        /// <summary>
        /// 用户登录信息对象
        /// </summary>
        public LoginInfo LoginInfo { get; private set; }
        /// <summary>
        /// 登录事件，登录操作完成时，及时触发
        /// </summary>
        public event LoginHandler OnLoginResp;
        /// <summary>
        /// 代理登录
        /// </summary>
        public void Login()
        {
            if (String.IsNullOrEmpty(CachePath))
            {
                // 缓存地址为空，进行无缓存的匿名登录操作
                LoginAnonymous();
                return;
            }
            // The timer starts only after the cache-path check, so this path measures reading,
            // parsing and restoring. The anonymous fallback records its own timing.
            long start = DateTimeBLL.CurrentMillisStamp();
            var loginJson = FileIO.ReadFromFile(CachePath, false);
            // 初始化本地登录信息
            LoginInfoCache loginInfoCache = SerializeJson<LoginInfoCache>.Instance(loginJson);
            // The parsed object replaces any instance assigned through the LoginInfoCache
            // property, even when it is null or fails validation. ResetLoginInfoCache later
            // recreates it if it is null.
            this.loginInfoCache = loginInfoCache;
            // 判断登录信息是否可用
            if (!IsLoginInfoCacheAsscess(loginInfoCache))
            {
                // 不可用执行匿名登录
                LoginAnonymous();
                return;
            }
            // 匿名登录信息可用：进行登录信息恢复
            ResetLoginInfo(loginInfoCache);
            // On this path the event is raised only after a successful restore. The anonymous
            // fallbacks raise their own event and return early.
            MillisUsed = DateTimeBLL.CurrentMillisStamp() - start;
            if (OnLoginResp != null)
            {
                OnLoginResp(this, new LoginEventArgs
                {
                    MillisConsuming = MillisUsed,
                    LoginInfo = LoginInfo
                });
            }
        }
        /// <summary>
        /// 代理登录--异步
        /// </summary>
        public void LoginAsync()
        {
            // The started task is not returned, so callers learn the outcome only through
            // OnLoginResp. The same applies to the other Async methods.
            TaskFactory tf = new TaskFactory();
            tf.StartNew(() =>
            {
                Login();
            });
        }
        /// <summary>
        /// 执行匿名登录
        /// </summary>
        public void LoginAnonymous()
        {
            // This throws rather than falling back. Because Login() and Login(token, type) both
            // fall back to this method, a missing Guid can surface from either of them.
            if (String.IsNullOrEmpty(Guid) || String.IsNullOrEmpty(URL))
            {
                throw new LoginException("本机机器码/登录地址为空");
            }
            // 登录耗时统计
            long start = DateTimeBLL.CurrentMillisStamp();
            // 构造匿名登录事件报
            LoginEventArgs loginEventArgs = new LoginEventArgs();
            // 登录响应结果
            String url = string.Format("{0}?guid={1}", URL, Uri.EscapeDataString(Guid));
            String resp = Network.HttpGetConnectToServer(url, 15000);
            // 响应数据解析
            ParseLoginResponse(resp);
            // 登录耗时统计END
            long end = DateTimeBLL.CurrentMillisStamp();
            // The elapsed time covers the HTTP request and the parsing.
            MillisUsed = end - start;
            // 构造登录事件参数
            if (OnLoginResp != null)
            {
                // The event is raised even when ParseLoginResponse found no data. In that case
                // LoginInfo keeps its previous value, or null if no login has happened yet.
                OnLoginResp(this, new LoginEventArgs
                {
                    MillisConsuming = MillisUsed,
                    LoginInfo = LoginInfo
                });
            }
        }
        /// <summary>
        /// 执行匿名登录--异步
        /// </summary>
        public void LoginAnonymousAsync()
        {
            TaskFactory tf = new TaskFactory();
            tf.StartNew(() =>
            {
                LoginAnonymous();
            });
        }
        /// <summary>
        /// Web端执行登录
        /// </summary>
        /// <param name="token">第三方Web服务器返回的token值【web端返回的Code码】</param>
        /// <param name="type"></param>
        public void Login(String token, int type = 1)
        {
            // 登录耗时统计
            long start = DateTimeBLL.CurrentMillisStamp();
            // 构造匿名登录地址
            String chooseToken = String.Format("code={0}&guid={1}&type={2}", Uri.EscapeDataString(token ?? ""), String.IsNullOrEmpty(Guid) ? "" : Uri.EscapeDataString(Guid), type);
            // The token and Guid are URL-escaped. A null token or an empty Guid is sent as an
            // empty parameter, and type defaults to 1.
            String url = String.Format("{0}{1}?{2}", "http://login.example:18841", LOGIN_WEB_ANONYMOUS, chooseToken);
            // 登录响应结果
            String resp = Network.HttpGetConnectToServer(url, 15000);
            // 响应数据解析
            if (String.IsNullOrEmpty(resp))
            {
                // 数据不存在
                LoginAnonymous();
                // An empty response falls back to anonymous login, which throws if Guid is empty.
                return;
            }
            WebLoginResponse webLoginResponse = SerializeJson<WebLoginResponse>.Instance(resp);
            // The Count check guards the data[0] accesses below. Only the first entry of the
            // response is ever used.
            if (webLoginResponse == null || webLoginResponse.data == null || webLoginResponse.data.Count <= 0)
            {
                // 数据不存在
                LoginAnonymous();
                return;
            }
            // 数据解析成功恢复缓存状态
            ResetLoginInfo(webLoginResponse.data[0].name, webLoginResponse.data[0].token, Guid, false);
            // The server's check value is kept in login_check. The anonymous path stores the
            // default empty string there instead.
            ResetLoginInfoCache(webLoginResponse.data[0].check);
            // 耗时统计
            long end = DateTimeBLL.CurrentMillisStamp();
            MillisUsed = end - start;
            // 构造Web登录事件参数
            if (OnLoginResp != null)
            {
                // ResponseData is attached only on the web path, which gives handlers the raw
                // first response entry.
                OnLoginResp(this, new LoginEventArgs
                {
                    MillisConsuming = MillisUsed,
                    LoginInfo = LoginInfo,
                    ResponseData = webLoginResponse.data[0]
                });
            }
        }
        /// <summary>
        /// Web端执行登录--异步
        /// </summary>
        /// <param name="token">第三方Web服务器返回的token值【web端返回的Code码】</param>
        public void LoginAsync(String token)
        {
            TaskFactory tf = new TaskFactory();
            tf.StartNew(() =>
            {
                Login(token);
            });
        }
        /// <summary>
        /// 提供外界获取已解析好的登录信息缓存对象（允许外界配置该对象）
        /// </summary>
        public GalriVia.Login.Cache.LoginInfoCache LoginInfoCache { get { return loginInfoCache; } set { loginInfoCache = value; } }
        /// <summary>
        /// The field starts as a fresh non-null instance. It can later be replaced by the setter or
        /// by Login(), which may leave it null.
        /// </summary>
        private GalriVia.Login.Cache.LoginInfoCache loginInfoCache = new Cache.LoginInfoCache();

        /// <summary>
        /// 匿名登录响应数据解析
        /// </summary>
        /// <param name="resp"></param>
        private void ParseLoginResponse(String resp)
        {
            // When the data is null or empty, this returns without touching LoginInfo or the cache
            // file.
            LoginResponseModel loginResponse = SerializeJson<LoginResponseModel>.Instance(resp);
            if (loginResponse == null || loginResponse.data == null || loginResponse.data.Count <= 0)
            {
                return;
            }
            String username = loginResponse.data[0].name.Trim();   // 匿名用户名
            String accesstoken = loginResponse.data[0].token.Trim();   // 匿名token值(识别该登录用户)
            // 恢复登录信息
            ResetLoginInfo(username, accesstoken, Guid, true);
            // 恢复缓存
            ResetLoginInfoCache();
        }
        /// <summary>
        /// 重置账户信息对象数据（外界可缓存该对象备用）
        /// </summary>
        /// <param name="name">用户名</param>
        /// <param name="token">登录 AccessToken 认证字符串</param>
        /// <param name="pcId">本机机器码</param>
        /// <param name="anonymous">是否匿名登录（默认：匿名登录）</param>
        private void ResetLoginInfo(String name, String token, String pcID, bool anonymous = false)
        {
            if (this.LoginInfo == null)
            {
                this.LoginInfo = new LoginInfo();
            }
            this.LoginInfo.Anonymous = anonymous;
            // The prefixes derive both identifiers from one name. For example, "abc" gives
            // UserName "0_abc" and UserId "1_abc". The cache stores these prefixed values, and the
            // restore overload copies them back unchanged, so prefixes are never applied twice.
            this.LoginInfo.UserName = string.Format("0_{0}", name);
            this.LoginInfo.UserId = string.Format("1_{0}", name);
            this.LoginInfo.AccessToken = token;
            this.LoginInfo.PCID = pcID;
        }
        /// <summary>
        /// 根据登录缓存信息--重置用户登录对象
        /// </summary>
        /// <param name="infoCache">登录本地缓存信息</param>
        private void ResetLoginInfo(LoginInfoCache infoCache)
        {
            if (this.LoginInfo == null)
            {
                this.LoginInfo = new LoginInfo();
            }
            // The cached fields are copied one-to-one, mirroring the copy in ResetLoginInfoCache.
            this.LoginInfo.UserId = infoCache.user_id;
            this.LoginInfo.UserName = infoCache.user_name;
            this.LoginInfo.Anonymous = infoCache.anonymous;
            this.LoginInfo.PCID = infoCache.pcid;
            this.LoginInfo.AccessToken = infoCache.access_token;
        }
        /// <summary>
        /// 重置登录缓存数据(缓存数据核心业务处理)
        /// </summary>
        /// <param name="LoginCheck">登录验证字段，外接Web业务服务</param>
        private void ResetLoginInfoCache(String LoginCheck = "")
        {
            // Nothing is cached or saved until some login has created LoginInfo.
            if (this.LoginInfo == null)
            {
                return;
            }
            if (loginInfoCache == null)
            {
                loginInfoCache = new LoginInfoCache();
            }
            // 重置缓存数据
            loginInfoCache.user_id = this.LoginInfo.UserId;
            loginInfoCache.user_name = this.LoginInfo.UserName;
            loginInfoCache.pcid = this.LoginInfo.PCID;
            loginInfoCache.anonymous = this.LoginInfo.Anonymous;
            loginInfoCache.access_token = this.LoginInfo.AccessToken;
            loginInfoCache.login_check = LoginCheck;
            // ResetDeadline renews the expiry that IsLoginInfoCacheAsscess compares against the
            // current seconds stamp, so each successful network login extends the cache's life.
            loginInfoCache.ResetDeadline();
            // 存储缓存数据
            SaveLoginInfoCache();
        }
        /// <summary>
        /// 判断登录缓存信息是否可用
        /// </summary>
        /// <param name="loginInfoCache">登录信息缓存</param>
        /// <returns></returns>
        private bool IsLoginInfoCacheAsscess(LoginInfoCache loginInfoCache)
        {
            // Expiry is checked before the field checks, so a fully filled but expired cache is
            // still rejected. Because the comparison is strict, a cache with deadline 1000 is
            // valid at second 1000 and invalid from second 1001.
            if (loginInfoCache != null && loginInfoCache.deadline < DateTimeBLL.CurrentSecondStamp())
            {
                // loginInfoCache已经超时失效 -> 所有登录信息归零，重新匿名登录登录
                return false;
            }
            // All four identity fields must be non-empty. login_check is not required, so
            // anonymously cached logins with an empty check still pass.
            return loginInfoCache != null
                && !String.IsNullOrEmpty(loginInfoCache.user_id)
                && !String.IsNullOrEmpty(loginInfoCache.user_name)
                && !String.IsNullOrEmpty(loginInfoCache.pcid)
                && !String.IsNullOrEmpty(loginInfoCache.access_token);
        }
        /// <summary>
        /// 存储缓存数据到文件中
        /// </summary>
        private void SaveLoginInfoCache()
        {
            if (loginInfoCache == null)
            { return; } // 必要校验：缓存文件对象为空
            // The whole serialized cache is written to CachePath on each save, replacing the
            // previous login for the next cached Login() call.
            FileIO.Write2File(CachePath, loginInfoCache.Serialize(), false);
        }
    }
}
