namespace Installer.Plugins
{
    /// <summary>
    /// 插件安装配置：目录查询地址、统计地址、版本和支持的OBS
    /// </summary>
    public abstract class BaseConfig
    {
        public string PluginVersion { get; protected set; }
        public string QueryURL { get; protected set; }
        public string SendURL { get; protected set; }
        public string AddSource { get; protected set; }
        public bool IsSupportOBSC { get; protected set; }
        public bool IsSupportOBSS { get; protected set; }
        public bool IsNewInstallPath { get; protected set; }
    }

    //弹幕点歌（本产品）
    public class MusicConfig : BaseConfig
    {
        public MusicConfig()
        {
            PluginVersion = "3.9.4";
            QueryURL = "http://www.obs-tools.example/plugin/query.php";
            SendURL = "http://www.obs-tools.example/plugin/statistics.php";
            IsSupportOBSC = true;
            IsSupportOBSS = true;
            IsNewInstallPath = false;
        }
    }

    //以下插件不属于本产品，其安装信息不在代码中
    public class EmojiGameConfig : BaseConfig { }
    public class ReplayConfig : BaseConfig { }
    public class GiftShowConfig : BaseConfig { }
    public class AvatarConfig : BaseConfig { }
    public class BGMConfig : BaseConfig { }
    public class ZimuConfig : BaseConfig { }
}
