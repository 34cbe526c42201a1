using System.Security.Cryptography;

namespace GalriVia
{
    public enum DownloadResult
    {
        WaitStart = 1,
        Success = 0,
        UnknownError = -1,//未知错误
        UrlError = -11,//url解析错误
        NetworkError = -12,//网络连接错误
        HashError = -13,//Hash不匹配
        FilePathError = -14,//文件路径错误
    }

}
