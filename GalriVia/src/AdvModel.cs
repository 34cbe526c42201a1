using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Threading;

namespace GalriVia
{
    public partial class Adv
    {
        public class AdvModel
        {
            /// <summary>
            /// winform委托
            /// </summary>
            /// <param name="pictureBox"></param>
            /// <param name="address"></param>
            /// <param name="text"></param>
            /// <param name="url"></param>
            public delegate void AdvPictureBoxDelegate(PictureBox pictureBox, string address, string text, string url);
            
            /// <summary>
            /// 服务端状态广告请求次数
            /// </summary>
            public int queryPicCount = 1;
            /// <summary>
            /// 广告配置请求地址
            /// </summary>
            public string queryUrl = "";
            /// <summary>
            /// 服务端状态广告信息
            /// </summary>
            public ServerModel serverModel;
            /// <summary>
            /// 图片控件列表
            /// </summary>
            public List<PictureBox> pictureBoxes = new List<PictureBox>();
            /// <summary>
            /// 定时更新图片控件列表
            /// </summary>
            public List<System.Windows.Controls.Image> images = new List<System.Windows.Controls.Image>();
            /// <summary>
            /// 获取图片控件数量
            /// </summary>
            /// <returns></returns>
            public int getMaxSize()
            {
                return pictureBoxes.Count();
            }
            /// <summary>
            /// 加载服务端状态模式
            /// </summary>
            /// <returns></returns>
            public bool LoadServerModel()
            {
                if (string.IsNullOrEmpty(queryUrl)) return false;
                string resultString = Contact.HttpGetConnectToServer(queryUrl, Encoding.UTF8, "");
                ServerModel tempServerModel = Adv.GenerateServerModel(resultString);
                if (tempServerModel == null) return false;
                if (!tempServerModel.isEnabled)
                {
                    if (serverModel == null) serverModel = tempServerModel;
                    serverModel.isEnabled = false;
                    return true;
                }

                var deleteModels = new List<QueryModel>();
                foreach (var item in tempServerModel.queryModels)
                {
                    //过滤不显示的推广
                    if (!item.isEnabled)
                    {
                        deleteModels.Add(item);
                    }
                }
                foreach (var item in deleteModels)
                {
                    tempServerModel.queryModels.Remove(item);
                }

                serverModel = tempServerModel;
                return true;
            }
            #region Winform
            /// <summary>
            /// 随机抽奖式广告展示
            /// 把指定的推广展示到指定的图片框里
            /// </summary>
            /// <param name="refreshAdvPictureBox">显示回调</param>
            /// <param name="isPlay">是否动态更新</param>
            public void ShowInWinForm(AdvPictureBoxDelegate refreshAdvPictureBox, bool isPlay)
            {
                BackgroundWorker bw = new BackgroundWorker();

                bw.DoWork += delegate (object e1, DoWorkEventArgs v1)
                {
                    while (true)
                    {
                        int size = pictureBoxes.Count();
                        int listCount = serverModel.queryModels.Count();

                        //计算推广的索引
                        //得到推广图片控件的个数、得到并获取本地推广链接的索引列表（第i个图片框对应本地推广列表中的lotteryList[i]）
                        List<int> lotteryList = Lottery.GenerateRandomArray(listCount, size);

                        for (int i = 0; i < pictureBoxes.Count(); i++)
                        {
                            int index = lotteryList[i];
                            string address = MD5String.md5(serverModel.queryModels[index].picUrl);
                            string tempAddress = Path.Combine(Environment.GetEnvironmentVariable(Encrypt.TEXT("TMP")), address);
                            if (!File.Exists(tempAddress))
                            {
                                try
                                {
                                    Network.DownloadImage(serverModel.queryModels[index].picUrl, tempAddress);
                                }
                                catch { }
                            }

                            refreshAdvPictureBox(pictureBoxes[i], tempAddress, serverModel.queryModels[index].hint, serverModel.queryModels[index].linkUrl);
                        }

                        if (!isPlay) break;
                        Thread.Sleep(15 * 1000);
                    }
                };

                bw.RunWorkerAsync();
            }
            #endregion
            #region WPF
            /// <summary>
            /// (WPF)随机抽奖式广告展示
            /// 把指定的推广展示到指定的图片框里
            /// </summary>
            /// <param name="dispatcher">界面调度器</param>
            /// <param name="isPlay">是否动态更新</param>
            public void ShowInWPF(Dispatcher dispatcher, bool isPlay)
            {
                List<int> lotteryList = null;
                List<string> picPathList = null;

                BackgroundWorker bw = new BackgroundWorker();

                bw.DoWork += delegate (object e1, DoWorkEventArgs v1)
                {
                    int size = images.Count();
                    int listCount = serverModel.queryModels.Count();

                    //计算推广的索引
                    //得到推广图片控件的个数、得到并获取本地推广链接的索引列表（第i个图片框对应本地推广列表中的lotteryList[i]）
                    lotteryList = Lottery.GenerateRandomArray(listCount, size);

                    //获取图片路径
                    picPathList = new List<string>();
                    for (int i = 0; i < images.Count(); i++)
                    {
                        int index = lotteryList[i];
                        string address = MD5String.md5(serverModel.queryModels[index].picUrl);
                        string tempAddress = Path.Combine(Environment.GetEnvironmentVariable(Encrypt.TEXT("TMP")), address);
                        if (!File.Exists(tempAddress))
                        {
                            try
                            {
                                Network.DownloadImage(serverModel.queryModels[index].picUrl, tempAddress);
                            }
                            catch { }
                        }

                        picPathList.Add(tempAddress);
                    }
                };

                bw.RunWorkerCompleted += delegate (object e3, RunWorkerCompletedEventArgs v3)
                {
                    dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        //显示图片到控件
                        if (lotteryList == null || picPathList == null) return;

                        for (int i = 0; i < images.Count(); i++)
                        {
                            if (!File.Exists(picPathList[i])) continue;
                            int index = lotteryList[i];
                            System.Windows.Controls.Image valvozoImage = images[i];
                            TextBlock hintTextBlock = new TextBlock();
                            hintTextBlock.Text = serverModel.queryModels[index].hint;
                            valvozoImage.ToolTip = hintTextBlock;
                            valvozoImage.Tag = serverModel.queryModels[index].linkUrl;

                            BitmapImage bitmapImage = new BitmapImage();
                            bitmapImage.BeginInit();
                            bitmapImage.UriSource = new Uri(picPathList[i], UriKind.RelativeOrAbsolute);
                            bitmapImage.EndInit();

                            valvozoImage.Source = bitmapImage;
                        }
                    }));
                };

                bw.RunWorkerAsync();
                if (isPlay)
                {
                    Thread playThread = new Thread(() =>
                    {
                        while (isPlay)
                        {
                            Thread.Sleep(15 * 1000);
                            if (bw != null)
                            {
                                if (!bw.IsBusy) bw.RunWorkerAsync();
                            }
                        }
                    });
                    playThread.IsBackground = true;
                    playThread.Start();
                }
            }
            #endregion
        }
    }
}
