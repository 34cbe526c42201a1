using Calabash.Monitor.UC.Model;
using GalriVia;

namespace Calabash.Monitor.UC.Conf
{
    class AppConfig
    {
        internal const string WATCH_EXE_NAME = "CalabashWatchService.exe";
        internal static readonly string SERVICE_UPDATE_WINDOW_TITLE = Encrypt.TEXT("CalabashServiceUpdateForm");

        internal static readonly string QUERY_BASE_URL = string.Format("{0}/query", "http://service.example:7001/");
        internal const int STARTUP_PROCESS_BUFFER_STAMP = 100;
        internal const VersionType VERSIONTYPE = VersionType.New;
    }
}
