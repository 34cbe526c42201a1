/*
 * Defines a per-room record whose public fields callers fill and read directly, plus integer
 * constants that identify each streaming site by number.
 */
using System;

using System.Windows.Forms;

using Newtonsoft.Json;
using HtmlAgilityPack;
using Microsoft.JScript;
using System.Xml.Serialization;
using Google.ProtocolBuffers;


namespace Platforms
{
    public class RoomInfo
    {
        /// <summary>
        /// RoomID and RoomName have no initializer, so they stay null until set, while URL and
        /// GiftString start as non-null strings.
        /// </summary>
        public string RoomID;
        public string RoomName;
        public string URL = "";
        public string GiftString = "";

        public double GiftTotal = 0;
        /// <summary>
        /// Viewer and follower counts are 64-bit, so counts beyond the int range still fit.
        /// </summary>
        public Int64 OnlineView = 0;
        public Int64 Fans = 0;

    }

    public class Platform
    {
        /// <summary>
        /// Codes are neither contiguous nor in ascending order, so they cannot serve as array
        /// indexes; 0 marks no site.
        /// </summary>
        public const int None = 0;
        public const int Douyu = 1;
        public const int Huya = 2;
        public const int Longzhu = 3;
        public const int Zhanqi = 4;
        public const int Panda = 5;
        public const int Bilibili = 6;
        /// <summary>
        /// Bilibili2 has the same code 6 as Bilibili, so a stored code cannot tell them apart, and
        /// both cannot be case labels in one switch.
        /// </summary>
        public const int Bilibili2 = 6;
        public const int Quanmin = 7;
        public const int Huomao = 8;
        public const int Qie = 9;
        public const int Zhangyu = 10;
        public const int Wanmei173 = 11;
        public const int CC = 12;
        public const int KK = 13;
        public const int Momo = 14;
        public const int Chushou = 15;
        public const int QieES = 16;
        public const int Shiliulianmeng = 18;
        public const int Laifeng = 28;
        public const int Dawang = 29;
        public const int Feiyun = 30;
        public const int IQiyi = 56;
        public const int YY = 57;

        public const int PandaXingyan = 501;
        public const int YiliaoV = 102;
        public const int Yizhibo = 103;
        public const int Yingke = 20;
        public const int Huajiao = 21;
        public const int Shihou = 58;
    }
}
