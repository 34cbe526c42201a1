namespace Calabash.Net.Interface
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public interface IHttp
    {
    }
}
