namespace Installer.Plugins
{
    public enum PluginName
    {
        EMOJIGAME,
        REPLAY,
        GIFTSHOW,
        AVATAR,
        BGM,
        ZIMU,
        MUSIC
    }
}
