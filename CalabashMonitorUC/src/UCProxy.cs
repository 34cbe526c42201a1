using Calabash.Monitor.UC.Conf;
using Calabash.Monitor.UC.Model;
using GalriVia.Model.Protocol;
using Config = Calabash.Configture.Common.Domain;
using GalriVia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Calabash.Monitor.UC
{
    public class UCProxy
    {
        private List<string> _needModules;
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        private ModuleMapping _moduleMapping = new ModuleMapping();

        private MonitorLogger logger = new MonitorLogger();


        public UCProxy()
        {
            if (_needModules == null) { _needModules = new List<string>(); }
        }

        [Obsolete]
        public UCProxy(List<string> needModules)
        {
            _needModules = needModules;
        }

        public void AddNeedModule(ModuleBlock module)
        {
            if (module == null) { return; }
            if (_needModules.Contains(module.Name)) { return; }
            _needModules.Add(module.Name);
        }

        public void Start()
        {
            InitService();
        }

        public void StartAsync()
        {
            try
            {
                var bw = new BackgroundWorker();
                bw.DoWork += (object sender, DoWorkEventArgs e) =>
                {
                    InitService();
                };
                bw.RunWorkerAsync();
            }
            catch { }   //主要避免异常造成程序奔溃
        }


        public bool RunAccountFramework()
        {
            return StartupProcessByName(_moduleMapping.AccountFramework.ProcessName, 1424);
        }

        public bool RunDaemon()
        {
            return StartupProcessByName(_moduleMapping.Daemon.ProcessName, 1224);
        }

        public bool RunGameCapture()
        {
            return StartupProcessByName(_moduleMapping.GameCapture.ProcessName, 1324);
        }

        public bool RunHot()
        {
            return StartupProcessByName(_moduleMapping.Hot.ProcessName, 1124);
        }

        public bool RunViewMiddleware()
        {
            return StartupProcessByName(_moduleMapping.ViewMiddleware.ProcessName, 1144);
        }

        public bool RunPluginStarter()
        {
            return StartupProcessByName(_moduleMapping.PluginStarter.ProcessName, 1164);
        }

        private void InitService()
        {
            CheckWatchCalabashService();

            CheckModulesExist();
            CheckToService();
        }

        private bool StartupProcessByName(string pName, int msg, int tryTimes = AppConfig.STARTUP_PROCESS_BUFFER_STAMP)
        {
            try
            {
                do
                {
                    int hwd = FindWindow(null, AppConfig.SERVICE_UPDATE_WINDOW_TITLE);
                    if (hwd > 0)
                    {
                        if (SysCtrl.IsProcessRunning(pName)) { break; }
                        SendMessage(hwd, msg, 0, 0);
                    }
                    Thread.Sleep(200);
                } while (tryTimes-- > 0);
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.LogUCProxyInfo(string.Format("StartupProcessByName发生错误 {0} {1}", e, System.Reflection.MethodInfo.GetCurrentMethod().Name), "StartupProcessByName", System.Reflection.MethodInfo.GetCurrentMethod().Name);
                }
                return false;
            }
            Thread.Sleep(100);
            return true;
        }

        #region DownLoadUpdate

        private void CheckWatchCalabashService()
        {
            bool shouldUpdate = SysCtrl.IsProcessRunning(Encrypt.TEXT("CalabashServiceUpdate")) || SysCtrl.IsProcessRunning("CalabashServiceUpdate.vhost") || SysCtrl.IsProcessRunning("CalabashServiceUpdate.vhost.exe");
            if (shouldUpdate)
            {
                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("CalabashServiceUpdate"));

                SysCtrl.TaskkillByProgressName(Encrypt.TEXT("CalabashWatchService"));

            }

            if (CheckWatchCalabashExist())
            {
                StartWatchProcess(); return;
            }
            DownloadWatchService();

        }

        private bool CheckWatchCalabashExist()
        {
            var new_watch = File.Exists(Path.Combine(DirectoryBLL.GetApplicationDataFolder(), "Calabash", "Service", "Bin", "Watch", AppConfig.WATCH_EXE_NAME));
            var old_watch = File.Exists(Path.Combine(DirectoryBLL.GetApplicationDataFolder(), "Calabash", "Service", "Bin", "CalabashServiceUpdate.exe"));
            if (new_watch)
            {
                return old_watch;
            }
            return false;
        }

        private void StartWatchProcess()
        {
            SysCtrl.RunExeWithoutWait2(DirectoryBLL.GetWatchServicePath(), AppConfig.WATCH_EXE_NAME, Encrypt.TEXT("{9344FF72-65BA-07B7-E516-A784940052A3}"));
        }

        private void DownloadWatchService()
        {
            var url = GetQueryURL(AppConfig.VERSIONTYPE);

            var watchPath = Network.HttpGetConnectToServer(url);
            var tryTimes = 1;
            while (string.IsNullOrEmpty(watchPath) && tryTimes <= 5)
            {
                watchPath = Network.HttpGetConnectToServer(url);
                tryTimes++; Thread.Sleep(100);
            }

            DownloadFile df = new DownloadFile(ParseUCInstallURL(watchPath, AppConfig.VERSIONTYPE), DirectoryBLL.TempDirectory, string.Format(Encrypt.TEXT("{0}.zip"), Guid.NewGuid()));
            df.OnProgressChanged += (object sender, GalriVia.ProgressChangedEventArgs e) =>
            {

            };

            var dr = df.Download();
            switch (dr)
            {
                case DownloadResult.Success: UpdateZipRunCore(df); break;
                case DownloadResult.Error_Socket:
                case DownloadResult.Error_AudioEntity:
                case DownloadResult.Error_QueryServer:
                case DownloadResult.Error_Text:
                case DownloadResult.Error:
                default:break;
            }

        }

        private string ParseUCInstallURL(string data, VersionType vt)
        {
            if (VersionType.Old == vt) { return data; }

            UpdateResp so = SerializeJson<UpdateResp>.Instance(data);
            if (so == null || so.Content == null || so.Content.List == null) { return ""; }
            if (so.Content.List.Count == 0) { return ""; }
            return so.Content.List[0].URL;
        }


        private string GetQueryURL(VersionType vt)
        {
            if (VersionType.New != vt) { return AppConfig.QUERY_BASE_URL + Encrypt.TEXT("/query_service_update.php"); }
            return string.Format("{0}/uc_install.php", Config.UC_SERVER_DOMAIN);
        }

        private void UpdateZipRunCore(DownloadFile df)
        {
            if (df == null) { return; }
            if (!FileIO.ExistFile(df.fullname)) { return; }
            //开启WatchService
            var ret = FileIO.UnZip(df.fullname, DirectoryBLL.GetServicePath(), false);
            if (!ret) { return; }
            StartWatchProcess();
        }
        #endregion

        private void CheckModulesExist()
        {
            var moudlesPath = Path.Combine(DirectoryBLL.GetServicePath(), Encrypt.TEXT("modules.json"));
            var modules = SerializeJson<Modules>.Instance(FileIO.ReadFromFile(moudlesPath, false));
            if (modules == null || modules.ModuleList == null || modules.ModuleList.Count == 0) { return; }
            if (_needModules == null || _needModules.Count == 0) { return; }
            var needFileFullPath = new List<string>();
            foreach (var moduleName in _needModules)
            {
                var dir = (modules.ModuleList as List<ModuleCell>).Find(x => x.Name.Equals(moduleName)).Directory;
                var needFileFullPathTmp = Path.Combine(DirectoryBLL.GetServicePath(), dir, "config.json");
                needFileFullPath.Add(needFileFullPathTmp);
            }
            var allCheck = false;
            do
            {
                allCheck = true;
                foreach (var fileFullName in needFileFullPath)
                {
                    allCheck = allCheck && FileIO.ExistFile(fileFullName);
                }
                Thread.Sleep(1000);
            } while (!allCheck);
        }

        private void CheckToService()
        {
            var check2 = new Check2();
            check2.start(0, Check2.Type.calabashservice, 1);
        }



    }
}
