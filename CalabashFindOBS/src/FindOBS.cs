/*
 * Scans the file system for installed OBS-style streaming programs by checking whether a directory
 * holds every file of one of several fixed marker lists. Start either walks every logical drive
 * recursively or checks only the directories in DefaultDirectory, and LoopDirectory hands each
 * directory to CheckDirectory, which delegates to IsOBSDirectory. Progress and matches are
 * reported through the OnProgressChanged and OnDirectoyFinded callbacks, and every step writes to
 * a rolling log file. Setting IsStop ends the walk at the next directory visited.
 */
using Calabash.Log;
using Calabash.Log.Appender;
using Calabash.Log.Core;
using GalriVia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calabash.FindOBS
{
    /// <summary>
    /// Kind of installation found; Unknown (-1) is used when a classic install matches but the
    /// bitness of its executable cannot be read.
    /// </summary>
    public enum OBSType
    {
        Unknown = -1,
        xOBSC86 = 0,
        xOBSC64 = 1,
        xOBSS86 = 2,
        xOBSS64 = 3,
        /// <summary>
        /// Shared by both non-OBS marker lists, so a match does not say which of the two programs
        /// was found.
        /// </summary>
        xOther86 = 4
    }
    /// <summary>
    /// Result pair handed to OnDirectoyFinded: the matched directory's full path and its detected
    /// kind.
    /// </summary>
    public class FindedDirectory
    {
        public string path;
        public OBSType type;

        public FindedDirectory(string path, OBSType type)
        {
            this.path = path;
            this.type = type;
        }
    }
    public class FindOBS
    {
        #region File List

        /// <summary>
        /// Each marker list is a set of file names, each passed through Encrypt.TEXT; a directory
        /// matches a list only if every name exists directly inside it.
        /// </summary>
        static string[] obsClassicalFileListx86 = new string[]{
                Encrypt.TEXT("OBS.exe"),
                Encrypt.TEXT("libx264-146.dll"),
                Encrypt.TEXT("OBSApi.dll"),
                Encrypt.TEXT("ObsNvenc.dll"),
                Encrypt.TEXT("QSVHelper.exe")};

        static string[] obsClassicalFileListx64 = new string[]{
                Encrypt.TEXT("OBS.exe"),
                Encrypt.TEXT("libx264-146.dll"),
                Encrypt.TEXT("OBSApi.dll"),
                Encrypt.TEXT("ObsNvenc.dll"),
                Encrypt.TEXT("QSVHelper.exe")};

        static string[] obsStudioFileListx86 = new string[]{
                Encrypt.TEXT("obs32.exe"),
                Encrypt.TEXT("libEGL.dll"),
                Encrypt.TEXT("obs-frontend-api.dll"),
                Encrypt.TEXT("obsglad.dll"),
                Encrypt.TEXT("Qt5Core.dll")};

        static string[] obsStudioFileListx64 = new string[]{
                Encrypt.TEXT("obs64.exe"),
                Encrypt.TEXT("libEGL.dll"),
                Encrypt.TEXT("obs-frontend-api.dll"),
                Encrypt.TEXT("Obsglad.dll"),
                Encrypt.TEXT("Qt5Core.dll")};

        /// <summary>
        /// The two lists below share four of their five names with the classic OBS list and differ
        /// only in the executable.
        /// </summary>
        static string[] pandaTool = new string[]{
                Encrypt.TEXT("PandaTool.exe"),
                Encrypt.TEXT("libx264-146.dll"),
                Encrypt.TEXT("OBSApi.dll"),
                Encrypt.TEXT("ObsNvenc.dll"),
                Encrypt.TEXT("QSVHelper.exe")};

        static string[] haibo = new string[]{
                Encrypt.TEXT("Haibo.exe"),
                Encrypt.TEXT("libx264-146.dll"),
                Encrypt.TEXT("OBSApi.dll"),
                Encrypt.TEXT("ObsNvenc.dll"),
                Encrypt.TEXT("QSVHelper.exe")};

        #endregion

        /// <summary>
        /// Invoked with the full path of each existing directory before it is checked; null means
        /// no reporting.
        /// </summary>
        public Action<string> OnProgressChanged;
        /// <summary>
        /// Invoked once for each directory that IsOBSDirectory accepts.
        /// </summary>
        public Action<FindedDirectory> OnDirectoyFinded;
        /// <summary>
        /// Directories checked by a non-full search; null or empty means such a search checks
        /// nothing.
        /// </summary>
        public List<string> DefaultDirectory
        {
            get;
            set;
        }
        /// <summary>
        /// Read at the start of every LoopDirectory call, so setting it true makes each pending
        /// visit return at once.
        /// </summary>
        public bool IsStop
        {
            get;
            set;
        }
        /// <summary>
        /// Assigned by InitLog in the constructor; WriteLog catches any failure in using it.
        /// </summary>
        ILog _log = null;

        public FindOBS()
        {
            InitLog();
        }

        /// <summary>
        /// Logs go to Log/FindOBS.Log under the service path, rolled by the date pattern and
        /// encoded as UTF-8.
        /// </summary>
        void InitLog()
        {
            RollingFileAppender a1 = new RollingFileAppender();
            a1.FileFullPath = Path.Combine(DirectoryBLL.GetServicePath(), "Log", "FindOBS.Log");
            a1.RollingStyle = RollingFileAppender.RollingMode.Composite;
            a1.DatePattern = "yyyyMMdd";
            a1.Encoding = Encoding.UTF8;
            // Called after all appender properties are set and before the logger is built from the
            // appender.
            a1.ActivateOptions();
            _log = LogManager.GetLogger(a1, "rollingFileAppender");
        }

        /// <summary>
        /// Swallows every logging exception so a log failure never interrupts a scan.
        /// </summary>
        void WriteLog(string logStr)
        {
            try
            {
                _log.Info(logStr);
            }
            catch (Exception)
            {
            }
        }

        public void Start(bool isFull)
        {
            WriteLog("start search obs directory");
            // Clears any earlier stop request, so a stop set before Start has no effect on this
            // run.
            IsStop = false;
            if (isFull)
            {
                // Full search: each drive root is walked recursively through its whole subtree.
                string[] logicalDrives = Directory.GetLogicalDrives();
                foreach (var item in logicalDrives)
                {
                    DirectoryInfo info = new DirectoryInfo(item);
                    LoopDirectory(info, true);
                }
            }
            else
            {
                if (DefaultDirectory != null && DefaultDirectory.Count > 0)
                {
                    foreach (var path in DefaultDirectory)
                    {
                        DirectoryInfo info = new DirectoryInfo(path);
                        // With recursion off only the listed directory itself is checked, not its
                        // subdirectories.
                        LoopDirectory(info, false);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk; child calls use the default isRecursion of true, so once descending
        /// the walk covers the whole subtree.
        /// </summary>
        void LoopDirectory(DirectoryInfo info, bool isRecursion = true)
        {
            try
            {
                if (IsStop == true)
                {
                    WriteLog("stop search obs directory");
                    return;
                }
                // A missing directory is skipped silently, without a progress report or a check.
                if (info != null && info.Exists == true)
                {
                    if (OnProgressChanged != null)
                    {
                        OnProgressChanged(info.FullName);
                    }
                    // Returns null when the directory matches no marker list.
                    var findedInfo = CheckDirectory(info);
                    if (findedInfo != null)
                    {
                        if (OnDirectoyFinded != null)
                        {
                            OnDirectoyFinded(findedInfo);
                        }
                    }
                    try
                    {
                        if (isRecursion == true)
                        {
                            // Can throw, for example on access denial; the inner catch logs it and
                            // the walk moves on to the caller's next sibling.
                            DirectoryInfo[] directoryInfos = info.GetDirectories();
                            foreach (var item in directoryInfos)
                            {
                                bool isDeny = false;
                                // Any path containing $RECYCLE.BIN in upper case is not entered;
                                // IsOBSDirectory rejects such paths on its own too.
                                if (item.FullName.ToUpper().Contains(Encrypt.TEXT("$RECYCLE.BIN")))
                                {
                                    isDeny = true;
                                }
                                if (isDeny == false)
                                {
                                    LoopDirectory(item);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failing directory's subtree is abandoned, but directories already
                        // visited and the rest of the walk continue.
                        WriteLog("Error:" + info.FullName + "-" + ex.Message);
                    }
                }
            }
            catch (Exception ex2)
            {
                // Catches exceptions raised anywhere else in this visit, including inside the two
                // callbacks.
                WriteLog("Error:" + info.FullName + "-" + ex2.Message);
            }
        }

        /// <summary>
        /// Wrapper that logs the directory and returns IsOBSDirectory's result object, discarding
        /// its bool.
        /// </summary>
        public FindedDirectory CheckDirectory(DirectoryInfo directoryInfo)
        {
            WriteLog("checking directory:" + directoryInfo.FullName);
            FindedDirectory directory = null;
            IsOBSDirectory(directoryInfo, out directory);
            return directory;
        }

        /// <summary>
        /// Returns true with a filled directory on a match; otherwise false with directory set to
        /// null, including when an exception is caught.
        /// </summary>
        public bool IsOBSDirectory(DirectoryInfo directoryInfo, out FindedDirectory directory)
        {
            // Null and missing directories are rejected before any file is probed.
            if (directoryInfo == null || directoryInfo.Exists == false)
            {
                WriteLog((directoryInfo == null ? string.Empty : directoryInfo.FullName) + " is not exist");
                directory = null;
                return false;
            }
            // The upper-case comparison makes the recycle bin test case-insensitive.
            if (directoryInfo.FullName.ToUpper().Contains(Encrypt.TEXT("$RECYCLE.BIN")))
            {
                WriteLog(directoryInfo.FullName + " is in Recycle Bin");
                directory = null;
                return false;
            }
            try
            {
                #region bool isObsClassical86 = true;
                // Each marker check starts true and turns false at the first missing file,
                // skipping the remaining names.
                bool isObsClassical86 = true;
                //检查是否是ObsClassical32位
                foreach (var item in obsClassicalFileListx86)
                {
                    string filePath = Path.Combine(directoryInfo.FullName, item);
                    if (File.Exists(filePath) == false)
                    {
                        isObsClassical86 = false;
                        break;
                    }
                }
                #endregion

                #region bool isObsStudio86 = true;
                bool isObsStudio86 = true;
                //检查是否是OBSStudio32位
                foreach (var item in obsStudioFileListx86)
                {
                    string filePath = Path.Combine(directoryInfo.FullName, item);
                    if (File.Exists(filePath) == false)
                    {
                        isObsStudio86 = false;
                        break;
                    }
                }
                #endregion

                #region bool isObsStudio64 = true;
                bool isObsStudio64 = true;
                //检查是否是OBSStudio64位
                foreach (var item in obsStudioFileListx64)
                {
                    string filePath = Path.Combine(directoryInfo.FullName, item);
                    if (File.Exists(filePath) == false)
                    {
                        isObsStudio64 = false;
                        break;
                    }
                }
                #endregion

                #region bool isPandaTool = true;
                bool isPandaTool = true;
                //检查是否是PandaTool
                foreach (var item in pandaTool)
                {
                    string filePath = Path.Combine(directoryInfo.FullName, item);
                    if (File.Exists(filePath) == false)
                    {
                        isPandaTool = false;
                        break;
                    }
                }
                #endregion

                #region bool isHaibo86 = true;
                bool isHaibo86 = true;
                //检查是否是Haibo
                foreach (var item in haibo)
                {
                    string filePath = Path.Combine(directoryInfo.FullName, item);
                    if (File.Exists(filePath) == false)
                    {
                        isHaibo86 = false;
                        break;
                    }
                }
                #endregion

                // Both non-OBS programs collapse into the single xOther86 kind.
                bool isOther86 = isPandaTool || isHaibo86;
                // Priority when several lists match: classic, then Studio 32-bit, Studio 64-bit,
                // other. A folder holding OBS.exe, PandaTool.exe and the four shared DLLs is
                // reported as classic.
                if (isObsClassical86 == true || isObsStudio86 == true || isObsStudio64 == true || isOther86 == true)
                {
                    if (isObsClassical86 == true)
                    {
                        // Classic bitness is read from OBS.exe itself: true gives xOBSC64, false
                        // gives xOBSC86, null gives Unknown.
                        bool? b64 = PCInfoBLL.UnmanagedDllIs64Bit(Path.Combine(directoryInfo.FullName, obsClassicalFileListx86[0]));
                        OBSType t = OBSType.Unknown;
                        if (b64 == null)
                        {
                            t = OBSType.Unknown;
                        }
                        else
                        {
                            if (b64 == true)
                            {
                                t = OBSType.xOBSC64;
                            }
                            else
                            {
                                t = OBSType.xOBSC86;
                            }
                        }

                        // The stored path is the FullName of the DirectoryInfo passed in.
                        string path = directoryInfo.FullName;
                        directory = new FindedDirectory(path, t);
                        WriteLog("find obs directory:" + path + "   " + t.ToString());
                        return true;
                    }
                    else if (isObsStudio86 == true)
                    {
                        OBSType t = OBSType.xOBSS86;
                        string path = directoryInfo.FullName;
                        directory = new FindedDirectory(path, t);
                        WriteLog("find obs directory:" + path + "   " + t.ToString());
                        return true;
                    }
                    else if (isObsStudio64 == true)
                    {
                        OBSType t = OBSType.xOBSS64;
                        string path = directoryInfo.FullName;
                        directory = new FindedDirectory(path, t);
                        WriteLog("find obs directory:" + path + "   " + t.ToString());
                        return true;
                    }
                    else if (isOther86 == true)
                    {
                        OBSType t = OBSType.xOther86;
                        string path = directoryInfo.FullName;
                        directory = new FindedDirectory(path, t);
                        WriteLog("find obs directory:" + path + "   " + t.ToString());
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("Error:" + directoryInfo.FullName + "-" + ex.Message);
            }
            // Reached when no list matched or an exception was caught.
            directory = null;
            return false;
        }
    }
}
