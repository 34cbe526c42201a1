using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalabashService
{
    public class OBSBLL
    {
        /// <summary>
        /// OBS 默认安装目录（OBS.exe、obs32.exe、obs64.exe 所在的文件夹），每次返回新的列表
        /// </summary>
        public static List<string> DefaultDirectory
        {
            get
            {
                List<string> directories = new List<string>();
                string[] roots = { Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) };
                foreach (string root in roots.Distinct())
                {
                    directories.Add(Path.Combine(root, "OBS"));
                    directories.Add(Path.Combine(root, "obs-studio", "bin", "32bit"));
                    directories.Add(Path.Combine(root, "obs-studio", "bin", "64bit"));
                }
                return directories;
            }
        }
    }
}
