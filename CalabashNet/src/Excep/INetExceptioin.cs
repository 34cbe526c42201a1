namespace Calabash.Net.Excep
{
    /// <summary>
    /// 网络异常
    /// </summary>
    public interface INetExceptioin
    {
    }
}
