/*
 * Runs a splash window that animates a progress bar over weighted tasks and shows splash images
 * from a local JSON cache and a server query. Callers register tasks with Add, set the image
 * folder and query URL through the chainable setters, then call StartSyncBusiness. One background
 * worker invokes the tasks in order while another draws the bar from the values tasks report
 * through ChangeBusinessValue, raising OnCompletedRunTask once every task has reached its weight.
 * The three task collections are shared by both workers and the public methods. After loading, the
 * server is queried and newer images are downloaded and cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CalabashDialogV2.BLL;
using CalabashDialogV2.Model;
using GalriVia;
using System.ComponentModel;
using System.Threading;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogSplash.xaml 的交互逻辑
    /// </summary>
    public partial class DialogSplash : Window
    {
        /// <summary>
        /// Registered tasks in run order for both workers; Add and Remove keep it in step with
        /// _tasks.
        /// </summary>
        private ISet<SyncBusinessTask> _keys;
        /// <summary>
        /// Each task's weight, i.e. how many progress units it is worth.
        /// </summary>
        private IDictionary<SyncBusinessTask, int> _tasks;
        /// <summary>
        /// Each task's reported progress in the same units. Add seeds it with 1 and
        /// ChangeBusinessValue overwrites it.
        /// </summary>
        private IDictionary<SyncBusinessTask, int> _tempTasks;
        private SplashDisplayModel _cacheSplashModel;
        private String _splashConfigPath;//配置文件路径
        private String _splashImagePath;//Splash图片路径
        private String _splashRequeryUrl;//Splash检测地址
        /// <summary>
        /// Sum of all registered weights; reaching it means 100%.
        /// </summary>
        private int _totalWeight;
        private double _process;
        /// <summary>
        /// 带权值的任务
        /// </summary>
        public delegate void SyncBusinessTask();

        /// <summary>
        /// 完成任务后触发事件
        /// </summary>
        public event System.EventHandler OnCompletedRunTask;

        /// <summary>
        /// 进度发生改变时触发事件
        /// </summary>
        public event System.EventHandler OnProcessChanged;

        public DialogSplash(String splashConfigPath)
        {
            InitializeComponent();

            SplashViewModel backWindow = SplashViewModel.Instance();

            // A zero width from the shared view model means none was set, so the XAML width is
            // kept.
            if (!backWindow.ImageGridWidth.Equals(0))
            {
                this.SplashDisplayGrid.Width = backWindow.ImageGridWidth;
            }
            
            if (!String.IsNullOrEmpty(backWindow.ImagePath))
            {
                SplashDisplayImage.Source = new BitmapImage(new Uri(backWindow.ImagePath,UriKind.Absolute));
            }

            // The cache is read in the constructor, so a cached splash image replaces the default
            // one before the window appears.
            ReadCheckSplashCache(splashConfigPath);
            this.SourceInitialized += delegate(object o, EventArgs e) { DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this); };
            
            InitSyncBusinessTasks();
            // The server query waits for Loaded so that SplashImagePath and SplashRequeryUrl,
            // called after the constructor, are already set when it runs.
            this.Loaded += delegate(object o, RoutedEventArgs e) { QuerySplashDisplayAsync(); };
        }

        /// <summary>
        /// 设置启动图片路径
        /// </summary> 
        /// <param name="splashImagePath"></param>
        public DialogSplash SplashImagePath(String splashImagePath)
        {
            if (!string.IsNullOrEmpty(splashImagePath))
            {
                _splashImagePath = splashImagePath;
            }
            return this;
        }

        /// <summary>
        /// 设置检测更新URL
        /// </summary> 
        /// <param name="splashRequeryUrl"></param>
        public DialogSplash SplashRequeryUrl(String splashRequeryUrl)
        {
            if (!string.IsNullOrEmpty(splashRequeryUrl))
            {
                _splashRequeryUrl = splashRequeryUrl;
            }
            return this;
        }

        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="task"></param>
        /// <param name="weight">权值越大 进度条将会越少 如果为0则不计入权值的范畴中</param>
        public void Add(SyncBusinessTask task, int weight)
        {
            InitSyncBusinessTasks();
            // Null and already-registered tasks are ignored, so a weight is never added twice to
            // _totalWeight.
            if (task == null || _tasks.ContainsKey(task))
                return;
            _tasks.Add(task, weight);

            if (_keys.Contains(task))
                return;
            _keys.Add(task);
            _totalWeight += weight;

            if (_tempTasks == null || _tempTasks.ContainsKey(task))
                return;
            // New tasks start at 1 reported unit, so the bar draws a first step for each task
            // before it reports anything.
            _tempTasks.Add(task, 1);
        }

        /// <summary>
        /// 移除任务
        /// </summary>
        /// <param name="task"></param>
        public void Remove(SyncBusinessTask task)
        {
            if (!_tasks.ContainsKey(task))
                return;
            // Subtracting the stored weight keeps _totalWeight equal to the sum over the remaining
            // tasks.
            _totalWeight -= _tasks[task];
            _keys.Remove(task);
            _tasks.Remove(task);

            if (!_tempTasks.ContainsKey(task))
                return;
            _tempTasks.Remove(task);
        }

        /// <summary>
        /// 更改任务进度(值)
        /// 将会更改当前任务的进度值
        /// </summary>
        /// <param name="task"></param>
        /// <param name="value">当前值</param>
        public void ChangeBusinessValue(SyncBusinessTask task, int value)
        {
            if (_tempTasks == null)
                return;
            // Values are in weight units, not percent. With weight 10, reporting 4 lets the bar
            // advance 4 units for this task.
            if (_tempTasks.ContainsKey(task))
                _tempTasks[task] = value;
            else
                _tempTasks.Add(task, value);
        }

        /// <summary>
        /// 完成任务
        /// 将会直接告知任务已经完成
        /// </summary>
        /// <param name="task"></param>
        public void ChangeBusinessValue(SyncBusinessTask task)
        {
            if (_tempTasks == null || _tasks==null || !_tasks.ContainsKey(task))
                return;
            // Setting the reported value to the full weight is what lets the progress loop leave
            // this task. StartSyncBusiness also does this for a task that throws.
            if (_tempTasks.ContainsKey(task))
                _tempTasks[task] = _tasks[task];
            else
                _tempTasks.Add(task, _tasks[task]);
        }

        /// <summary>
        /// 开始带权值的任务
        /// </summary>
        public void StartSyncBusiness()
        {
            BackgroundWorker syncWorker = new BackgroundWorker();//进度条
            syncWorker.DoWork += new DoWorkEventHandler(delegate(object sender, DoWorkEventArgs e)
            {
                double process = 0;
                double temp = 0;
                // Tasks are walked in _keys order. For each, curr counts the units already drawn
                // and temp counts the units drawn across all tasks.
                foreach (SyncBusinessTask k in _keys)
                {
                    double curr = 0;
                    // Repeats until the task reports its full weight. Each task must eventually do
                    // that, e.g. through ChangeBusinessValue(task), for the bar to move on.
                    do
                    {
                        _process = (100d * _tempTasks[k]) / _totalWeight + process;
                        while (curr < _tempTasks[k])   //当前任务未完成时
                        {
                            curr++;
                            // Each unit drawn is a step of 100/_totalWeight percent, capped at
                            // 100%. Weights 3 and 1 give 25% steps, so the bar stands at 75% after
                            // the first task.
                            temp = Math.Min(temp += 1, _totalWeight);
                            RefreshProgressbar(100 * temp / _totalWeight);
                            // Pauses 50 ms per unit so the bar animates; a weight of 20 takes at
                            // least one second to draw.
                            Thread.Sleep(50);
                        }
                    } while (_tempTasks[k] < _tasks[k]);

                    if (_tempTasks[k] == _tasks[k])
                    {
                        process += (100d * _tasks[k]) / _totalWeight;
                    }
                }
            });
            syncWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                if (OnCompletedRunTask != null)
                {
                    // When StartSyncBusiness is called from the UI thread, BackgroundWorker raises
                    // this completion on that thread, so handlers run there.
                    OnCompletedRunTask(this, e);
                }
            });
            syncWorker.RunWorkerAsync();

            /***
             * 异步事件
             * 当任何带权值的异步任务没有启动时 则顺序启动每个任务,如果任务数量很多那会造成所有的异步任务进入Stanby状态
             * 如此可能会导致应用程序非常卡
             * 解决方案:将其分别分配到两个线程中 启动前一个线程 启动后一个线程时将会进入Standby态
             */
            BackgroundWorker asyncWorker = new BackgroundWorker();
            asyncWorker.DoWork += new DoWorkEventHandler(delegate(object sender, DoWorkEventArgs e)
            {
                foreach (SyncBusinessTask v in _keys)
                {
                    try
                    {
                        // Tasks run one after another on this worker thread, alongside the
                        // progress animation, so they must not touch UI elements directly.
                        v();
                    }
                    catch (Exception ex)
                    {
                        ConsoleBLL.LogError(ex);
                        // A failing task is logged and marked complete so the progress loop does
                        // not wait on it.
                        ChangeBusinessValue(v);
                    }
                }
            });
            asyncWorker.RunWorkerAsync();
        }

        private void InitSyncBusinessTasks()
        {
            if (_tasks == null)
                _tasks = new Dictionary<SyncBusinessTask, int>();
            if (_tempTasks == null)
                _tempTasks = new Dictionary<SyncBusinessTask, int>();
            if (_keys == null)
                _keys = new HashSet<SyncBusinessTask>();
        }

        private void RefreshProgressbar(double progress)
        {
            // The workers call this from background threads, so the width change is queued onto
            // the window's dispatcher. A 400-pixel track at 25% gives a 100-pixel bar.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                double trackWidth = ProgressBackgroundGrid.ActualWidth;
                ProgressbarGrid.Width = trackWidth * (progress / 100);
            }));
        }

        #region Splash
        /// <summary>
        /// 加载本地活动Splash缓存
        /// </summary>
        /// <param name="splashConfigPath"></param>
        private void ReadCheckSplashCache(String splashConfigPath)
        {
            String cacheString = GalriVia.FileIO.ReadFromFile(splashConfigPath, false);
            _cacheSplashModel = SerializeJson<SplashDisplayModel>.Instance(cacheString);
            _splashConfigPath = splashConfigPath;

            // When no cache model is produced, the default image stays.
            if (_cacheSplashModel == null) return;

            //检测截至时间
            int now = DateTimeBLL.CurrentSecondStamp();
            // Walks backwards so that removing a cell does not shift the cells still to be
            // checked. Expired cells and cells whose image was never downloaded are dropped.
            for (int i = _cacheSplashModel.List.Count - 1; i >= 0; i--)
            {
                SplashDisplayModel.DisplayCell cell = _cacheSplashModel.List.ElementAt(i);
                if (cell.Deadline < now || !cell.Downloaded)
                {
                    _cacheSplashModel.List.Remove(cell);
                }

            }
            RefreshSplashDisplayAsync();
        }

        /// <summary>
        /// 刷新显示Splash活动
        /// </summary>
        private void RefreshSplashDisplayAsync()
        {
            if (_cacheSplashModel == null) return;
            if (_cacheSplashModel.List.Count > 0)
            {
                // The first remaining cell is shown at once, before the worker applies the rest.
                SplashDisplayImage.Source = new BitmapImage(new Uri(_cacheSplashModel.List.First().Image, UriKind.Absolute));//首次加载

            }
            
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(delegate(object e1, DoWorkEventArgs v1)
            {
                // Each cell's image, size and bar colour are queued to the dispatcher in list
                // order, so the last cell's settings are what remain on screen.
                foreach (SplashDisplayModel.DisplayCell cell in _cacheSplashModel.List)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                    {
                        SplashDisplayImage.Source = new BitmapImage(new Uri(cell.Image, UriKind.Absolute));
                        SplashDisplayImage.Width = cell.Width;
                        SplashDisplayImage.Height = cell.Height;
                        SplashDisplayGrid.Width = cell.Width;
                        SplashDisplayGrid.Height = cell.Height;
                        System.Windows.Media.Color color = new System.Windows.Media.Color();
                        color = ColorUtils.Convert(cell.ProgressbarBG);
                        this.ProgressbarGrid.Background = new System.Windows.Media.SolidColorBrush(color);
                    }));
                }
            });
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 查询Splash活动
        /// </summary>
        private void QuerySplashDisplayAsync()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(delegate(object e1, DoWorkEventArgs v1)
            {
                // Runs on a worker thread; 15000 is passed as the request timeout.
                String netString = GalriVia.Network.HttpGetConnectToServer(_splashRequeryUrl, 15000);
                SplashDisplayModel netModel = SerializeJson<SplashDisplayModel>.Instance(netString);
                if (netModel == null)
                {
                    return;
                }
                String cacheString = GalriVia.FileIO.ReadFromFile(_splashConfigPath, false);
                _cacheSplashModel = SerializeJson<SplashDisplayModel>.Instance(cacheString);
                if (_cacheSplashModel != null)
                {
                    int serverVersion = netModel.Version;
                    int cachedVersion = _cacheSplashModel.Version;
                    // The cache is re-read here. A matching version skips all downloads and leaves
                    // the cache file as it is.
                    if (serverVersion == cachedVersion)
                    {
                        return;
                    }
                }

                foreach (SplashDisplayModel.DisplayCell cell in netModel.List)    
                {
                    if (cell == null)
                    {
                        continue;
                    }
                    // Names each downloaded image after the current millisecond stamp inside the
                    // splash image folder.
                    string fileName = System.IO.Path.Combine(_splashImagePath, string.Format("{0}.jpg", DateTimeBLL.CurrentMillisStamp()));
                    
                    if (GalriVia.Network.DownloadImage(cell.Image, fileName))
                    {
                        // Only successful downloads are pointed at the local file and flagged, so
                        // ReadCheckSplashCache drops the other cells when it reads this data.
                        cell.Image = fileName;
                        cell.Downloaded = true;
                    }
                }
                
                try
                {
                    // The updated server model is saved as the new cache. Write failures are
                    // ignored so the splash keeps running.
                    GalriVia.FileIO.Write2File(System.IO.Path.Combine(_splashImagePath, Encrypt.TEXT("splash_cache.json")), SerializeJson<SplashDisplayModel>.ConvertJson(netModel), false);
                }
                catch (Exception)
                {
                }
            });
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 按下鼠标左键时拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is already released; that case is ignored.
                this.DragMove();
            }
            catch
            {

            }
        }
        #endregion

    }
}
