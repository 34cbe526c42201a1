namespace Calabash.Net.Interface
{
    /// <summary>
    /// GET请求
    /// </summary>
    public interface IGet
    {
    }
}
