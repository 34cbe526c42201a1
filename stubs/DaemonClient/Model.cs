// Stands in for the chat daemon's data model (Calabash.Platform.Model, not in the repository): the members
// that CalabashConvertTools (001) and DanmuMusic (003) use.
using System.Collections.Generic;

namespace Calabash.Platform.Model
{
    /// <summary>One item of the room's chat stream.</summary>
    public class Danmu
    {
    }

    /// <summary>An item sent by a viewer.</summary>
    public class UserDanmu : Danmu
    {
        public PlatformUser FromUser;
        public ClientType Client;
    }

    public class PlatformUser
    {
        public string Id;
        public string NickName;
        public UserRole Role;
        public UserGrade Grade;
    }

    public class ChatMessage : UserDanmu
    {
        public string Text;
    }

    public class SendGiftMessage : UserDanmu
    {
        public string GiftId;
        public int ActualCount;
        public int Combo;
        public bool IsFree;
        public bool HitTotal;
    }

    public class JoinRoomMessage : UserDanmu
    {
        public string ActionId;
        public string TransportId;
    }

    /// <summary>A notice of the room, sent by nobody.</summary>
    public class NoticeMessage : Danmu
    {
        public string Content;
    }

    public class Gift
    {
        public string Id;
        public string Name;
        public string Nickname;
        public List<Money> Prices;
    }

    public class Money
    {
        public PlatformCurrency Current;
        public decimal Value;
    }

    public class PlatformCurrency
    {
        public string Name;
    }

    public class PlatformDescriptor
    {
        public string Id;
        public string WebUrl;
        public bool CanSendDanmum;
        public PlatformCurrency DefaultCurrency;
        public List<PlatformCurrency> CurrencyList;
        public ActionMap ActionMap;
    }

    public class ActionMap
    {
        public List<Action> JoinAction;
        public List<Action> JoinTransport;
    }

    public class Action
    {
        public string Id;
        public string Name;
    }

    public class UserGrade
    {
        public int Level;
        public string Text;
    }

    public class DisplayProperty
    {
        public PropertyType Type;
        public string DisplayText;
        public string PropertyName;
        public long ValueUint;
    }

    public class PropertyValue
    {
        public string Property;
        public long Value;
    }

    public enum PropertyType
    {
        People,
        Fans,
        FollowUser,
        Income,
        Duration,
        Popularity,
        Custom,
        PeopleCountry
    }

    public class Face
    {
    }

    public enum ClientType
    {
        Web,
        DesktopClient,
        Android,
        Ios,
        Mobile
    }

    public enum UserRole
    {
        Anchor,
        Audience,
        RoomManager,
        SuperManager,
        Special,
        Other,
        Assistant
    }

    public enum DanmuSendResult
    {
        OK,
        OK_UNPROFITEABLE,
        FAILED
    }
}
