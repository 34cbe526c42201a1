namespace Calabash.Net.Interface
{
    /// <summary>
    /// 网络组件
    /// </summary>
    public interface INet
    {
    }
}
