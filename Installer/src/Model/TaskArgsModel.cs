using System.Collections.Generic;

namespace Installer.Model
{
    /// <summary>
    /// 安装任务参数；Weight 为该任务在进度条中的份额
    /// </summary>
    public class TaskArgsModel
    {
        public string Guid { get; } = System.Guid.NewGuid().ToString();
        public int Weight { get; set; }
    }

    public class ReadResourceModel : TaskArgsModel
    {
        public ReadResourceModel() { Weight = 10; }
        public string ResourceName { get; set; }
        public string FileSavePath { get; set; }
    }

    public class DownloadModel : TaskArgsModel
    {
        public DownloadModel() { Weight = 30; }
        public string Url { get; set; }
        public string DownloadName { get; set; }
        public string DownloadFileName { get; set; }
    }

    public class UnzipModel : TaskArgsModel
    {
        public UnzipModel() { Weight = 20; }
        public string UnzipName { get; set; }
        public string FileToUnzip { get; set; }
        public string FileUnzipDirectory { get; set; }
    }

    public class CopyModel : TaskArgsModel
    {
        public CopyModel() { Weight = 10; }
        public string SourcePath { get; set; }
        public List<string> DestPath { get; set; }
    }

    public class RunModel : TaskArgsModel
    {
        public RunModel() { Weight = 10; }
        public string ExeName { get; set; }
        public string ExeDirectory { get; set; }
    }
}
