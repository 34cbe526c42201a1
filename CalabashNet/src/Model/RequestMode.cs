/*
 * HTTP methods as distinct single-bit values from 1 up to 1024; HttpRequest sends only GET and
 * POST.
 */
namespace Calabash.Net.Model
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum RequestMode
    {
        GET = 1 << 0,
        POST = 1 << 1,
        PUT = 1 << 2,
        PATCH = 1 << 3,
        DELETE = 1 << 4,
        COPY = 1 << 5,
        HEAD = 1 << 6,
        OPTIONS = 1 << 7,
        LINK = 1 << 8,
        UNLINK = 1 << 9,
        PURGE = 1 << 10
    }
}
