namespace GalriVia
{
    public enum PluginId
    {
        Unknown = 0,            // 未知

        #region 模拟弹幕/客户端插件
        OBSDanmu,               // OBS弹幕显示
        TVThanks,               // 上车答谢
        DanmuMusic,             // 弹幕点播
        Zimu,                   // 字幕
        RandomDanmu,            // 弹幕随机
        TimerText,              // 定时弹幕
        Vote,                   // 投票系统
        Lottery,                // 抽奖系统
        Effect,                 // 弹幕特效菜单
        EffectForXiaojie,       // 特效小姐
        BGM,                    // BGM
        GiftShow,               // 礼物秀
        SignIn,                 // 电子签到
        Board,                  // 粉丝板报
        Face,                   // 识颜模块
        Clock,                  // 时钟文字
        DonatePot,              // 募捐箱
        ImagePro,               // 图像处理
        #endregion

        #region 第三方(八方来财)
        OBSDanmuYiliaoV = 51,       // 异聊V弹幕显示
        PandatoolsTVThanks = 61,    // 八方小助手上车答谢
        PandatoolsBGM = 62,         // 八方小助手BGM
        PandatoolsZimu = 63,        // 字幕姬
        #endregion

        #region 远程控制工具集
        OBSTools = 100, // OBS远程控制
        #endregion

        #region 主播专用工具
        CalabashAdv = 201, // 葫芦娃卖广告
        #endregion

        #region Windows 服务
        CalabashService = 301, // 葫芦娃远程控制服务
        #endregion

        #region 内部保留
        TVThanksStudio = 1002, // 上车答谢演出专用版
        BGMStudio = 1011, // BGM演出专用版
        #endregion
    }

}
