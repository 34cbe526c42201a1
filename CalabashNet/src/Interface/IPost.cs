namespace Calabash.Net.Interface
{
    /// <summary>
    /// POST请求
    /// </summary>
    public interface IPost
    {
    }
}
