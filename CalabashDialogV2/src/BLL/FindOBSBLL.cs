using Calabash.FindOBS;
using System;
using System.Collections.Generic;
using System.IO;

namespace CalabashDialogV2.BLL
{
    /// <summary>
    /// 查找OBS安装目录：扫描由 CalabashFindOBS 的 FindOBS 完成，这里只转换回调与结果
    /// </summary>
    public class FindOBSBLL
    {
        public enum Type
        {
            xOBSC86,
            xOBSC64,
            xOBSS86,
            xOBSS64,
            xOther86
        }

        public class FindedDirectory
        {
            public Type type;
            public string path;
        }

        public delegate void OutputDirectoryDelegate(string path);

        public delegate void ResultDirectoryDelegate(FindedDirectory directory);

        /// <summary>
        /// 默认扫描的目录（不递归）
        /// </summary>
        public static List<string> DefaultDirectory = new List<string>
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "OBS"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "OBS"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "obs-studio", "bin", "32bit"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "obs-studio", "bin", "64bit"),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "obs-studio", "bin", "32bit"),
        };

        /// <summary>
        /// 是否停止扫描：查找窗口的取消按钮置 FindOBSWindow.isStop
        /// </summary>
        internal static Func<bool> IsStop = () => FindOBSWindow.isStop;

        /// <summary>
        /// 全盘扫描（所有逻辑驱动器，递归）
        /// </summary>
        public static void LoopFullDirectory(OutputDirectoryDelegate output, ResultDirectoryDelegate result)
        {
            Loop(true, output, result);
        }

        /// <summary>
        /// 扫描默认目录
        /// </summary>
        public static void LoopDefaultDirectory(OutputDirectoryDelegate output, ResultDirectoryDelegate result)
        {
            Loop(false, output, result);
        }

        private static void Loop(bool isFull, OutputDirectoryDelegate output, ResultDirectoryDelegate result)
        {
            FindOBS findOBS = new FindOBS();
            findOBS.DefaultDirectory = DefaultDirectory;
            findOBS.OnProgressChanged = path =>
            {
                output(path);
                findOBS.IsStop = IsStop();
            };
            findOBS.OnDirectoyFinded = directory =>
            {
                if (directory.type != OBSType.Unknown)
                {
                    result(new FindedDirectory() { type = (Type)Enum.Parse(typeof(Type), directory.type.ToString()), path = directory.path });
                }
            };
            findOBS.Start(isFull);
        }
    }
}
