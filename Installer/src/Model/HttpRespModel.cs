using System.Collections.Generic;

namespace Installer.Model
{
    /// <summary>
    /// 插件目录查询的返回
    /// </summary>
    public class HttpRespModel
    {
        public string Title { get; set; }
        public ContentModel Content { get; set; }
    }

    public class ContentModel
    {
        public List<PluginModel> Plugin { get; set; }
        public List<SoilModel> Soil { get; set; }
    }

    /// <summary>
    /// 插件（Type 1 为主插件）
    /// </summary>
    public class PluginModel
    {
        public int Type { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Version { get; set; }
        public string Download { get; set; }
        public DirModel Dir { get; set; }
        public long Size { get; set; }
        public List<RelevantModel> SoilList { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// 素材
    /// </summary>
    public class SoilModel
    {
        public string Id { get; set; }
        public string Alias { get; set; }
        public string Version { get; set; }
        public string Download { get; set; }
        public string PE { get; set; }
        public string Verify { get; set; }
        public DirModel Dir { get; set; }
        public long Size { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// 安装目录：老版OBS的plugins下 / OBS Studio的data\obs-plugins下
    /// </summary>
    public class DirModel
    {
        public string Classic { get; set; }
        public string Studio { get; set; }
    }

    /// <summary>
    /// 插件关联的素材（Relevant 2 为必装）
    /// </summary>
    public class RelevantModel
    {
        public string Id { get; set; }
        public int Relevant { get; set; }
    }
}
