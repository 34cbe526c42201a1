namespace MusicProtocol
{
    /// <summary>
    /// 系统状态（与 MusicSystem.SysState 的数值相同）
    /// </summary>
    public enum SystemState
    {
        stoped = MusicSystem.SysState.STOPPED,
        stoping = MusicSystem.SysState.STOPPING,
        starting = MusicSystem.SysState.STARTING,
        running = MusicSystem.SysState.RUNNING,
        restarting = MusicSystem.SysState.RESTARTING
    }
}
