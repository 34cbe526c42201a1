namespace GalriVia.Model.Storage
{
    /// <summary>
    /// 界面定制：图标地址与配色（为空时使用界面默认值）
    /// </summary>
    public class LogoStorage
    {
        private static readonly LogoStorage instance = new LogoStorage();

        public static LogoStorage Instance()
        {
            return instance;
        }

        public string SystemIconSource { get; set; }

        public string CustomIconSource { get; set; }

        public string TitleBackground { get; set; }

        public string FrameBackground { get; set; }

        public string ScenePanelBackground { get; set; }

        public string ScenePanelFont { get; set; }

        public string PlatformItemBackground { get; set; }

        public string PlatformItemCheckedBackground { get; set; }

        public string OKButtonBackground { get; set; }

        public string RoomBorder { get; set; }

        public bool NewFunction { get; set; }
    }
}
