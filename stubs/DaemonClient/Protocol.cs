// Stands in for the chat daemon's protocol (Calabash.Protocol.Daemon, Calabash.Protocol.Common, not in the
// repository): the requests CalabashConvertTools.ClientProxy sends and the replies it handles.
using System;
using System.Collections.Generic;
using Calabash.Platform.Model;

namespace Calabash.Protocol.Common
{
    /// <summary>Sent by the daemon to every client that connects.</summary>
    public class WelcomeResp
    {
    }
}

namespace Calabash.Protocol.Daemon
{
    public interface IDaemonReqMessage
    {
    }

    public interface IDaemonRespMessage
    {
    }

    public class GetSupportPlatformListReq : IDaemonReqMessage
    {
    }

    public class SelectRoomReq : IDaemonReqMessage
    {
        public string platformId;
        public string roomId;
    }

    public class ConnectRoomReq : IDaemonReqMessage
    {
        public string platformId;
        public string room;
        public Dictionary<string, string> cookies;
    }

    public class CloseRoomReq : IDaemonReqMessage
    {
    }

    public class RoomRestartReq : IDaemonReqMessage
    {
    }

    public class UserLoginReq : IDaemonReqMessage
    {
        public Dictionary<string, string> Cookies;
    }

    public class GetPlatformUserReq : IDaemonReqMessage
    {
        public Guid requestId;
        public string platformId;
        public Dictionary<string, string> cookies;
    }

    public class SendDanmuReq : IDaemonReqMessage
    {
        public string text;
        public int weight;
        public string requestId;
    }

    public class GetSupportPlatformListResp : IDaemonRespMessage
    {
        public List<PlatformDescriptor> List;
    }

    public class SelectRoomResp : IDaemonRespMessage
    {
        public bool success;
        public List<UserGrade> gradeList;
        public List<DisplayProperty> propertyList;
        public List<Gift> roomGiftList;
    }

    public class RoomOpenResp : IDaemonRespMessage
    {
        public RoomInitData InitData;
    }

    public class RoomInitData
    {
        public List<Gift> Gifts;
        public List<Face> Faces;
    }

    public class RoomOpenErrorResp : IDaemonRespMessage
    {
    }

    public class DanmuResp : IDaemonRespMessage
    {
        public List<DanmuEnvelope> items;
    }

    public class DanmuEnvelope
    {
        public Danmu data;
    }

    public class PropertyValueChangeResp : IDaemonRespMessage
    {
        public List<PropertyValue> items;
    }

    public class DanmuTotalResp : IDaemonRespMessage
    {
        public long chatMessageTotal;
        public long userTotal;
        public decimal giftScoreTotal;
    }

    public class GiftListChangedResp : IDaemonRespMessage
    {
        public List<Gift> items;
    }

    public class GetPlatformUserResp : IDaemonRespMessage
    {
        public bool success;
        public string userId;
        public string userName;
    }

    public class UserLoginSuccessed : IDaemonRespMessage
    {
    }

    public class ReportResp : IDaemonRespMessage
    {
        public Report report;
    }

    public class Report
    {
        public string Content;
    }

    public class DebugResp : IDaemonRespMessage
    {
        public string debug;
    }

    public class SendDanmuResp : IDaemonRespMessage
    {
        public string requestId;
        public DanmuSendResult result;
    }
}
