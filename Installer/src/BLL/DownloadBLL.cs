/*
 * Downloads a zip to the temp folder, unzips it next to itself, and passes the unzipped folder to
 * a follow-up step. That step copies the folder into each plugin directory, copies its x86/x64
 * subfolders into directories picked by OBSType, or starts an executable from it. Download is the
 * shared entry point: the public Download* methods give it a completion action, and UnzipFile
 * turns the downloaded file into the folder path that action receives. Each follow-up returns at
 * once when that path is null or empty, so a failed unzip installs nothing. Progress text goes to
 * the optional callBack at every stage.
 */
using Calabash.FindOBS;
using Calabash.Net;
using GalriVia;
using System;
using System.Collections.Generic;
using System.IO;

namespace Installer.BLL
{
    public class DownloadBLL
    {
        public static void DownloadPlugin(string url, List<string> installDirectory, string downloadName, Action<string> callBack = null)
        {
            // The lambda runs only when the download completes. It receives the unzipped folder,
            // or null if unzipping failed.
            Download(url, downloadName, callBack, (s) =>
            {
                InstallPlugin(s, installDirectory, callBack);
            });
        }

        private static void InstallPlugin(string unzipDir, List<string> installDirectory, Action<string> callBack = null)
        {
            if (string.IsNullOrEmpty(unzipDir))
            {
                return;
            }
            // Each target folder gets a full copy of the unzipped tree, in list order. An empty
            // list installs nothing.
            foreach (string s in installDirectory)
            {
                InstallBLL.Install(unzipDir, s, callBack);
            }
        }

        /// <summary>
        /// When obsType is 1, the xOBSC/xOther targets are chosen; any other value chooses the
        /// xOBSS targets (see InstallSoil).
        /// </summary>
        public static void DownloadSoil(string url, Dictionary<OBSType, string> obsDirectory, string downloadName, int obsType, Action<string> callBack = null)
        {
            Download(url, downloadName, callBack, (s) =>
            {
                InstallSoil(s, obsDirectory, obsType, callBack);
            });
        }

        /// <summary>
        /// Instead of copying files, this overload starts exeName from the unzipped folder once the
        /// download is done.
        /// </summary>
        public static void DownloadSoil(string url, Dictionary<OBSType, string> obsDirectory, string downloadName, string exeName, Action<string> callBack = null)
        {
            Download(url, downloadName, callBack, (s) =>
            {
                RunSoil(s, exeName, callBack);
            });
        }

        private static void InstallSoil(string unzipDir, Dictionary<OBSType, string> obsDirectory, int obsType, Action<string> callBack = null)
        {
            if (string.IsNullOrEmpty(unzipDir))
            {
                return;
            }
            // Only subfolders named exactly x86 or x64 map to targets, and the match is
            // case-sensitive. Any other subfolder gets an empty type list, so GetInstallSoilPath
            // matches nothing and that subfolder is skipped.
            DirectoryInfo[] dirs = FileIO.GetAllSubFolder(unzipDir);
            foreach (DirectoryInfo dir in dirs)
            {
                List<OBSType> obsTypeList = new List<OBSType>();
                // For example, obsType 1 with an x86 folder yields xOBSC86 and xOther86, so that
                // folder is copied into both directories if obsDirectory has entries for them.
                if (dir.Name.Equals("x86"))
                {
                    if (obsType == 1)
                    {
                        obsTypeList.Add(OBSType.xOBSC86);
                        obsTypeList.Add(OBSType.xOther86);
                    }
                    else
                    {
                        obsTypeList.Add(OBSType.xOBSS86);
                    }
                }
                else if (dir.Name.Equals("x64"))
                {
                    if (obsType == 1)
                    {
                        obsTypeList.Add(OBSType.xOBSC64);
                    }
                    else
                    {
                        obsTypeList.Add(OBSType.xOBSS64);
                    }
                }
                List<string> destFolderList = GetInstallSoilPath(obsDirectory, obsTypeList);
                foreach (string destFolder in destFolderList)
                {
                    InstallBLL.Install(dir.FullName, destFolder, callBack);
                }
            }
        }

        private static void RunSoil(string unzipDir, string exeName, Action<string> callBack = null)
        {   
            if (string.IsNullOrEmpty(unzipDir))
            {
                return;
            }
            // Nothing is launched unless exeName exists directly at that path under the unzipped
            // folder.
            string exeFullName = Path.Combine(unzipDir, exeName);
            FileInfo exeFile = new FileInfo(exeFullName);
            if (exeFile.Exists)
            {
                if (callBack != null)
                {
                    var progress = string.Format("安装补丁 {0}...", exeFile.Name);
                    callBack.Invoke(progress);
                }
                // The executable's folder and file name are passed to SysCtrl.StartupAppUnlock,
                // with an empty string as the third argument.
                SysCtrl.StartupAppUnlock(exeFile.DirectoryName, exeFile.Name, "", true);
            }
        }

        /// <summary>
        /// Destinations are built only for obsDirectory entries whose key is in obsTypeList, in the
        /// dictionary's enumeration order. Requested types with no entry are ignored.
        /// </summary>
        private static List<string> GetInstallSoilPath(Dictionary<OBSType, string> obsDirectory, List<OBSType> obsTypeList)
        {
            List<string> destFolderList = new List<string>();
            foreach (KeyValuePair<OBSType, string> kv in obsDirectory)
            {
                if (obsTypeList.Contains(kv.Key))
                {
                    string destFolder = string.Empty;
                    // For the xOBSS types, the result is the configured folder's grandparent, then
                    // the subfolder named by Encrypt.TEXT, then the configured folder's own name.
                    // For example, root\bin\64bit becomes root\<that subfolder>\64bit. This
                    // requires at least two folder levels above the configured path. The other
                    // types just append their subfolder to the configured path.
                    if (kv.Key == OBSType.xOBSS86 || kv.Key == OBSType.xOBSS64)
                    {
                        DirectoryInfo binDir = new DirectoryInfo(kv.Value);
                        destFolder = Path.Combine(binDir.Parent.Parent.FullName, Encrypt.TEXT("obs-plugins"), binDir.Name);
                    }
                    else
                    {
                        destFolder = Path.Combine(kv.Value, Encrypt.TEXT("plugins"));
                    }
                    destFolderList.Add(destFolder);
                }
            }
            return destFolderList;
        }

        public static void Download(string url, string downloadName, Action<string> callBack = null, Action<string> completed = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // Each download gets a GUID-based file name in the temp folder, so repeated downloads
            // of the same url get separate files.
            Download download = new Download(url, DirectoryBLL.GetTempFolder(), string.Format(Encrypt.TEXT("{0}.zip"), Guid.NewGuid()))
            {
                OnProgressChanged = (e1, v1) =>
                {
                    if (callBack != null)
                    {
                        string progress = string.Format("下载 {0}... {1}%", downloadName, NumberUtils.EstimateValue1(v1));
                        callBack.Invoke(progress);
                        // At 100 percent the unzip stage is announced as well, because unzipping
                        // follows in OnDownloadCompleted.
                        if (v1 >= 100)
                        {
                            progress = string.Format("解压 {0}...", downloadName);
                            callBack.Invoke(progress);
                        }
                    }
                },
                OnDownloadCompleted = (e2, v2) =>
                {
                    // v2 is passed to UnzipFile as the downloaded file's path. completed receives
                    // null when unzipping fails, and the follow-up steps treat that as nothing to
                    // install.
                    string unzipFolder = UnzipFile(v2);
                    if (completed != null)
                    {
                        completed.Invoke(unzipFolder);
                    }
                }
            };
            download.Start();
        }

        public static string UnzipFile(string downloadFileFullName)
        {
            if (string.IsNullOrEmpty(downloadFileFullName))
            {
                return null;
            }
            if (!FileIO.ExistFile(downloadFileFullName))
            {
                return null;
            }
            // The target folder is the file path minus its last four characters (the length of
            // ".zip"), so temp\abc.zip becomes temp\abc. That folder is created before extraction.
            string unZipFolder = downloadFileFullName.Substring(0, downloadFileFullName.Length - ".zip".Length);
            DirectoryBLL.CreateFolder(unZipFolder, FileAttributes.Normal);
            try
            {
                // A false result and any exception both return null, so callers see only success
                // or no folder.
                bool isSuccess = FileIO.UnZip(downloadFileFullName, unZipFolder, false);
                return isSuccess ? unZipFolder : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
