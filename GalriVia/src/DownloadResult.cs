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
        Error = -2,//错误
        Error_Socket = -21,//连接错误
        Error_AudioEntity = -22,//音频实体错误
        Error_QueryServer = -23,//查询服务器错误
        Error_Text = -24,//文本错误
    }

}
