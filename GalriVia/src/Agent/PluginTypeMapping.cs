/*
 * Translates a plugin number and a platform number into a catalogue type number with one switch on
 * the plugin. Some plugins map to one fixed number whatever the platform. The rest build a small
 * dictionary keyed by platform and index it with platformId. The result is 0 for a plugin number
 * with no case, while a table-driven plugin given an unlisted platform throws KeyNotFoundException
 * from the indexer. Nothing is cached, so each call allocates its dictionary anew.
 */
using System.Collections.Generic;

namespace GalriVia.Agent
{
    /// <summary>
    /// Stateless; its only member is static, so callers never need an instance.
    /// </summary>
    public class PluginTypeMapping
    {
        // pluginID,platformID 查询 typeID
        public static int MappingPluginToTypeId(int pluginId,int platformId)
        {
            // Stays 0 when no case matches, so plugin numbers such as 4, 6 or 9 give 0.
            int typeId = 0;
            // Each case either assigns a constant or looks platformId up in its own table. The
            // constant cases ignore platformId, so pluginId 1 gives 1003 for any platform.
            switch (pluginId)
            {
                // 弹幕
                case 1:
                    typeId = 1003;
                    break;
                // 私信
                case 2:
                    // Worked example: pluginId 2 with platformId 3 finds key 3 and yields 1042.
                    // With platformId 11, which is not a key, the indexer throws instead of
                    // returning 0.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1078},{3,1042},{4,1037},{5,1012},{6,1086},{7,1059},{8,1006},{9,1082},{10,1016},{14,1061},{15,1045},{2,1148},{16,1147},{28,1151},{57,1150},{501,1149}
                    }[platformId];
                    break;
                // 音乐
                case 3:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1040},{3,1023},{4,1067},{5,1025},{6,1038},{7,1036},{8,1018},{9,1013},{10,1049},{14,1008},{15,1022},{2,1133},{16,1132},{28,1136},{57,1135},{501,1134}
                    }[platformId];
                    break;
                // 计时器
                case 5:
                    // Platforms 9 and 10 are absent from this table, so they throw for pluginId 5.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1064},{3,1009},{4,1032},{5,1029},{6,1024},{7,1011},{8,1010},{14,1060},{15,1056},{2,1138},{16,1137},{28,1141},{57,1140},{501,1139}
                    }[platformId];
                    break;
                // 投票
                case 7:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1034},{2,1126},{3,1074},{4,1014},{5,1062},{6,1035},{7,1007},{8,1057},{9,1000},{10,1015},{14,1031},{15,1005},{16,1125},{28,1129},{57,1128},{501,1127}
                    }[platformId];
                    break;
                // 游戏抽奖
                case 8:
                    // This table stops at platform 15, so platforms 2, 16, 28, 57 and 501 throw
                    // here although other plugins accept them.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1073},{3,1071},{4,1077},{5,1083},{6,1076},{7,1028},{8,1021},{9,1020},{10,1084},{14,1068},{15,1054}
                    }[platformId];
                    break;
                // 背景音乐
                case 11:
                    typeId = 1027;
                    break;
                // 礼物动画
                case 12:
                    // Only nine platforms are listed here: platformId 501 gives 1130, and
                    // platformId 9 throws.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1063},{3,1033},{4,1052},{5,1002},{6,1069},{7,1019},{8,1075},{14,1066},{501,1130}
                    }[platformId];
                    break;
                // 签到
                case 13:
                    // The narrowest table accepts only platforms 1 and 3 to 8, so platformId 2
                    // throws here.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1001},{3,1046},{4,1044},{5,1026},{6,1058},{7,1072},{8,1081}
                    }[platformId];
                    break;
                // 看板
                case 14:
                    typeId = 1199;
                    break;
                // 闹钟
                case 16:
                    typeId = 1041;
                    break;
                // 捐钱锅
                case 17:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1030},{2,1121},{3,1070},{4,1051},{5,1079},{6,1047},{7,1043},{8,1065},{9,1157},{14,1158},{15,1039},{16,1120},{28,1124},{57,1123},{501,1122}
                    }[platformId];
                    break;
                // 联动
                case 18:
                    typeId = 1088;
                    break;
                // 变色龙
                case 19:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1159},{3,1160},{4,1161},{5,1170},{6,1171},{7,1172},{8,1173},{9,1174},{10,1175},{14,1176},{15,1177},{16,1178},{2,1179},{28,1182},{57,1181},{501,1180}
                    }[platformId];
                    break;
                // 工作台
                case 101:
                    typeId = 1228;
                    break;
                // 弹幕 PRO
                case 1001:
                    typeId = 1112;
                    break;
                // 国王
                case 1002:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1089},{3,1090},{4,1091},{5,1092},{6,1093},{7,1094},{8,1095},{9,1096},{10,1097},{14,1098},{15,1099},{16,1100},{2,1152},{28,1156},{57,1155},{501,1154}
                    }[platformId];
                    break;
                // 抽奖
                case 1003:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1201},{3,1202},{4,1203},{5,1204},{6,1205},{7,1206},{8,1207},{9,1208},{10,1209},{14,1210},{15,1211},{2,1213},{16,1212},{28,1216},{57,1215},{501,1214}
                    }[platformId];
                    break;
                // 表情2
                case 1005:
                    // Platforms 9 and 10 are missing here too, and platformId 16 gives 1142.
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1101},{3,1102},{4,1103},{5,1104},{6,1105},{7,1106},{8,1107},{14,1110},{15,1111},{2,1143},{16,1142},{28,1146},{57,1145},{501,1144}
                    }[platformId];
                    break;
                // 游戏推送
                case 1011:
                    typeId = 1087;
                    break;
                // 小哈秋
                case 1019:
                    typeId = new Dictionary<int, int>()
                    {
                        {1,1183},{2,1195},{3,1184},{4,1185},{5,1186},{6,1187},{7,1188},{8,1189},{9,1190},{10,1191},{14,1192},{15,1193},{16,1194},{28,1198},{57,1197},{501,1196}
                    }[platformId];
                    break;
                // 弹幕翻译
                case 1021:
                    typeId = 1200;
                    break;
                // 直播统计
                case 1101:
                    typeId = 1229;
                    break;
            }
            // A zero result means only that the plugin number had no case, because no listed value
            // is 0.
            return typeId;
        }
    }
}
