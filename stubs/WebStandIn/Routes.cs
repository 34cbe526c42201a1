// Stand-in for the web hosts (see Program.cs): the routes, by original host and path, each answering in the
// format its caller in the code parses.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WebStandIn
{
    public partial class Server
    {
        private IEnumerable<JObject> Songs => data["songs"].Cast<JObject>();

        /// <summary>Songs whose title or an artist contains every word of the keyword ("artist - title" too).</summary>
        private List<JObject> Search(string keyword)
        {
            var words = (keyword ?? "").Split(new[] { ' ', '-', ',', '，', '　' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return new List<JObject>();
            return Songs.Where(s => words.All(w => ((string)s["title"]).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0
                || s["artists"].Any(a => ((string)a).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))).ToList();
        }

        private JObject Find(string platform, string field, string value) =>
            Songs.FirstOrDefault(s => string.Equals((string)s[platform][field], value, StringComparison.OrdinalIgnoreCase));

        private List<JObject> Playlist(string platform, string id)
        {
            var p = data["playlists"][platform];
            return p == null || (string)p["id"] != id ? null : p["songs"].Select(t => Songs.First(s => (string)s["title"] == (string)t)).ToList();
        }

        private int ArtistId(JToken name, int first) => first + Songs.SelectMany(s => s["artists"]).Select(a => (string)a).Distinct().ToList().IndexOf((string)name);

        private static int Int(string s, int dflt) => int.TryParse(s, out var i) ? i : dflt;

        private static string[] Payload(string base64)
        {
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? "")).Split(','); } catch { return new string[0]; }
        }

        private static string Vkey(string filename, string guid) => Md5("vkey:" + filename + ":" + guid).ToUpperInvariant();

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        private Reply Route(Req r)
        {
            Match m;
            switch (r.Host + r.Path)
            {
                // ---- QQ Music (010 QQMusic.cs) ----
                case "c.y.qq.com/soso/fcgi-bin/client_search_cp":
                {
                    var found = Search(r["w"]);
                    var list = found.Take(Int(r["n"], 10)).Select(s => new JObject
                    {
                        ["songid"] = s["qq"]["songid"], ["songmid"] = s["qq"]["songmid"], ["songname"] = s["title"],
                        ["interval"] = s["duration"], ["albumid"] = s["qq"]["albumid"], ["albumname"] = s["album"],
                        ["singer"] = new JArray(s["artists"].Select(a => new JObject { ["id"] = ArtistId(a, 10001), ["name"] = a })),
                    });
                    var jo = new JObject { ["code"] = 0, ["data"] = new JObject { ["keyword"] = r["w"], ["song"] = new JObject { ["curnum"] = list.Count(), ["curpage"] = 1, ["list"] = new JArray(list), ["totalnum"] = found.Count } } };
                    return new Reply((r["jsonpCallback"] ?? "callback") + "(" + jo.ToString(Newtonsoft.Json.Formatting.None) + ")", "application/javascript; charset=utf-8");
                }
                case "c.y.qq.com/base/fcgi-bin/fcg_music_express_mobile3.fcg":
                {
                    var s = Find("qq", "songmid", r["songmid"]);
                    bool ok = s != null && r["filename"] == "M500" + s["qq"]["mediamid"] + ".mp3";
                    var item = new JObject { ["subcode"] = ok ? 0 : 104003, ["songmid"] = r["songmid"], ["filename"] = r["filename"], ["vkey"] = ok ? Vkey(r["filename"], r["guid"]) : "" };
                    return new Reply(new JObject { ["code"] = 0, ["cid"] = Int(r["cid"], 0), ["data"] = new JObject { ["expiration"] = 80400, ["items"] = new JArray(item) } });
                }
                case "c.y.qq.com/lyric/fcgi-bin/fcg_query_lyric_new.fcg":
                {
                    var s = Find("qq", "songmid", r["songmid"]);
                    var jo = s == null ? new JObject { ["retcode"] = -1901, ["code"] = -1901 }
                        : new JObject { ["retcode"] = 0, ["code"] = 0, ["lyric"] = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)s["lrc"])) };
                    return new Reply((r["jsonpCallback"] ?? "MusicJsonCallback") + "(" + jo.ToString(Newtonsoft.Json.Formatting.None) + ")", "application/javascript; charset=utf-8");
                }
                case "c.y.qq.com/qzone/fcg-bin/fcg_ucc_getcdinfo_byids_cp.fcg":
                {
                    var songs = Playlist("qq", r["disstid"]);
                    if (songs == null) return new Reply(new JObject { ["code"] = 0, ["subcode"] = -1, ["cdlist"] = new JArray() });
                    var list = songs.Select(s => new JObject
                    {
                        ["songid"] = s["qq"]["songid"], ["songmid"] = s["qq"]["songmid"], ["songname"] = s["title"], ["interval"] = s["duration"],
                        ["albumid"] = s["qq"]["albumid"], ["albumname"] = s["album"],
                        ["singer"] = new JArray(s["artists"].Select(a => new JObject { ["id"] = ArtistId(a, 10001), ["name"] = a })),
                    });
                    var cd = new JObject { ["disstid"] = r["disstid"], ["dissname"] = data["playlists"]["qq"]["name"], ["songnum"] = songs.Count, ["songlist"] = new JArray(list) };
                    return new Reply(new JObject { ["code"] = 0, ["subcode"] = 0, ["cdlist"] = new JArray(cd) });
                }

                // ---- Kugou (010 Kugou.cs) ----
                case "mobilecdn.kugou.com/api/v3/search/song":
                {
                    var found = Search(r["keyword"]);
                    var info = found.Take(Int(r["pagesize"], 30)).Select(s =>
                    {
                        string singers = string.Join("、", s["artists"].Select(a => (string)a));
                        return new JObject
                        {
                            ["hash"] = s["kugou"]["hash"], ["320hash"] = s["kugou"]["hash"], ["filename"] = singers + " - " + s["title"],
                            ["singername"] = singers, ["songname"] = s["title"], ["album_id"] = s["kugou"]["albumid"], ["album_name"] = s["album"],
                            ["duration"] = s["duration"], ["320filesize"] = Wav(s).Length, ["filesize"] = Wav(s).Length,
                        };
                    });
                    var jo = new JObject { ["status"] = 1, ["error"] = "", ["errcode"] = 0, ["data"] = new JObject { ["total"] = found.Count, ["info"] = new JArray(info) } };
                    string json = jo.ToString(Newtonsoft.Json.Formatting.None);
                    return string.IsNullOrEmpty(r["callback"]) ? new Reply(jo) : new Reply(r["callback"] + "(" + json + ")", "application/javascript; charset=utf-8");
                }
                case "m.kugou.com/app/i/getSongInfo.php":
                {
                    var s = Find("kugou", "hash", r["hash"]);
                    if (s == null) return new Reply(new JObject { ["status"] = 0, ["errcode"] = 30020, ["error"] = "hash not found" });
                    var wav = Wav(s);
                    string singers = string.Join("、", s["artists"].Select(a => (string)a));
                    return new Reply(new JObject
                    {
                        ["status"] = 1, ["errcode"] = 0, ["error"] = "", ["hash"] = s["kugou"]["hash"], ["songName"] = s["title"], ["singerName"] = singers,
                        ["fileName"] = singers + " - " + s["title"], ["url"] = Url("fs.open.kugou.com", "/" + s["kugou"]["hash"] + ".wav"),
                        ["bitRate"] = 16000 * 16 / 1000, ["fileSize"] = wav.Length, ["timeLength"] = s["duration"], ["extName"] = "wav",
                    });
                }
                case "m.kugou.com/app/i/krc.php":
                {
                    var s = Find("kugou", "hash", r["hash"]) ?? Search(r["keyword"]).FirstOrDefault();
                    return new Reply(s == null ? "" : (string)s["lrc"]);
                }

                // ---- NetEase (010 Cloud163) ----
                case "music.163.com/api/search/get/web":
                {
                    var found = Search(r["s"]);
                    var songs = found.Skip(Int(r["offset"], 0)).Take(Int(r["limit"], 30)).Select(s => new JObject
                    {
                        ["id"] = s["netease"]["id"], ["name"] = s["title"], ["duration"] = (int)s["duration"] * 1000,
                        ["artists"] = new JArray(s["artists"].Select(a => new JObject { ["id"] = ArtistId(a, 20001), ["name"] = a })),
                        ["album"] = new JObject { ["id"] = s["netease"]["albumid"], ["name"] = s["album"] },
                    });
                    return new Reply(new JObject { ["code"] = 200, ["result"] = new JObject { ["songCount"] = found.Count, ["songs"] = new JArray(songs) } });
                }
                case "music.163.com/api/song/enhance/player/url":
                {
                    var items = Regex.Matches(r["ids"] ?? "", "[0-9]+").Cast<Match>().Select(x =>
                    {
                        var s = Find("netease", "id", x.Value);
                        if (s == null) return new JObject { ["id"] = long.Parse(x.Value), ["url"] = null, ["md5"] = null, ["size"] = 0, ["br"] = 0, ["code"] = 404 };
                        return new JObject { ["id"] = s["netease"]["id"], ["url"] = Url("m10.music.126.net", "/" + s["netease"]["id"] + ".wav"), ["md5"] = Md5(Wav(s)), ["size"] = Wav(s).Length, ["br"] = Int(r["br"], 320000), ["code"] = 200 };
                    });
                    return new Reply(new JObject { ["code"] = 200, ["data"] = new JArray(items) });
                }
                case "music.163.com/api/song/lyric":
                {
                    var s = Find("netease", "id", r["id"]);
                    return new Reply(s == null ? new JObject { ["code"] = 404, ["msg"] = "song not found" }
                        : new JObject { ["code"] = 200, ["lrc"] = new JObject { ["version"] = 1, ["lyric"] = s["lrc"] } });
                }
                case "music.163.com/api/v6/playlist/detail":
                {
                    var songs = Playlist("netease", r["id"]);
                    if (songs == null) return new Reply(new JObject { ["code"] = 404, ["msg"] = "playlist not found" });
                    var tracks = songs.Select(s => new JObject
                    {
                        ["id"] = s["netease"]["id"], ["name"] = s["title"], ["dt"] = (int)s["duration"] * 1000,
                        ["ar"] = new JArray(s["artists"].Select(a => new JObject { ["id"] = ArtistId(a, 20001), ["name"] = a })),
                        ["al"] = new JObject { ["id"] = s["netease"]["albumid"], ["name"] = s["album"] },
                    });
                    return new Reply(new JObject { ["code"] = 200, ["playlist"] = new JObject { ["id"] = long.Parse(r["id"]), ["name"] = data["playlists"]["netease"]["name"], ["tracks"] = new JArray(tracks) } });
                }

                // ---- the program's own services ----
                case "www.music-plugin.example/app/check_update_music.php":
                case "www.music-plugin.example/app/check_update_music_studio.php":
                {
                    // 003 update check: code^version^url^text; -1 = current, > 0 = a newer version.
                    var u = data["update"][r.Path.Contains("studio") ? "music_studio" : "music"];
                    if (!int.TryParse(r["code"], out int code)) return new Reply("0^^^");
                    return new Reply((code < (int)u["code"] ? (int)u["code"] : -1) + "^" + u["version"] + "^" + Url(r.Authority, "/download/" + u["package"] + ".zip") + "^" + u["text"]);
                }
                case "www.music-plugin.example/weixin.html":
                    return new Reply("<html><body><h3>" + data["contact"]["weixin"] + "</h3><p>QQ: " + data["contact"]["qqNumber"] + "</p></body></html>", "text/html; charset=utf-8");
                case "adv.bannerhost.example/adv/pluginbanner/query.php":
                {
                    var ads = data["ads"].Select((a, i) => new { a, i }).Where(x => (string)x.a["k"] == r["k"]).Select(x => new JObject
                    {
                        ["picUrl"] = Url(r.Authority, "/adv/pic/" + x.i + ".bmp"), ["hint"] = x.a["hint"], ["linkUrl"] = x.a["linkUrl"], ["weight"] = 0, ["isEnabled"] = true,
                    }).ToList();
                    return new Reply(new JObject { ["isEnabled"] = ads.Count > 0, ["isPlay"] = false, ["queryModels"] = new JArray(ads) });
                }
                case "login.example/query_login.php":
                {
                    if (string.IsNullOrEmpty(r["guid"])) return new Reply(new JObject { ["code"] = 1, ["msg"] = "guid required", ["data"] = new JArray(), ["secondstamp"] = Now });
                    var user = new JObject { ["name"] = "guest_" + Md5(r["guid"]).Substring(0, 8), ["token"] = Md5("token:" + r["guid"]) };
                    return new Reply(new JObject { ["code"] = 0, ["msg"] = "", ["data"] = new JArray(user), ["secondstamp"] = Now });
                }
                case "login.example/query_login_web.php":
                {
                    string name = (string)data["login"]["webCodes"][r["code"] ?? ""];
                    if (name == null) return new Reply(new JObject { ["code"] = 1, ["msg"] = "invalid code", ["data"] = new JArray(), ["secondstamp"] = Now });
                    var user = new JObject { ["name"] = name, ["token"] = Md5("token:" + r["code"] + ":" + r["guid"]), ["check"] = Md5("check:" + r["code"] + ":" + r["guid"] + ":" + r["type"]) };
                    return new Reply(new JObject { ["code"] = 0, ["msg"] = "", ["data"] = new JArray(user), ["secondstamp"] = Now });
                }
                case "check.example/voice/check.php":
                {
                    var f = r.Body.Split(',');
                    return new Reply(f.Length == 12 && int.TryParse(f[7], out int uses) ? new JObject { ["code"] = 0, ["msg"] = "ok", ["useTimes"] = uses } : new JObject { ["code"] = 1, ["msg"] = "bad body" });
                }
                case "update12.liveassist.example/uc_install.php":
                {
                    var sv = data["service"];
                    var cell = new JObject { ["Id"] = 1, ["Name"] = sv["Name"], ["HasUpdate"] = true, ["URL"] = Url(r.Authority, "/download/" + sv["package"] + ".zip"), ["Dir"] = sv["Dir"], ["FileType"] = 1 };
                    return new Reply(new JObject { ["Code"] = 0, ["Content"] = new JObject { ["List"] = new JArray(cell) } });
                }
                case "service.example/query/query_service_update.php":
                    return new Reply(Url(r.Authority, "/download/" + data["service"]["package"] + ".zip"));
            }

            switch (r.Path)
            {
                case "/qq.php":
                    return new Reply(r["key"] == "1" ? (string)data["contact"]["qqNumber"] : r["key"] == "2" ? (string)data["contact"]["qqLink"] : "");
                case "/check.php":
                    return new Reply(Payload(r["a"]).Length == 8 ? "1" : "0");
                case "/api/active":
                    return new Reply(Payload(r["msg"]).Length == 8 ? new JObject { ["code"] = 0, ["msg"] = "ok" } : new JObject { ["code"] = 1, ["msg"] = "bad msg" });
                case "/recv_tip.php":
                    return new Reply(!string.IsNullOrEmpty(r["a"]) && !string.IsNullOrEmpty(r["d"]) ? "1" : "反馈内容不完整");
                case "/plugin/statistics.php":
                    return new Reply(r["v"] != null && r["o"] != null && r["s"] != null ? "1" : "0");
                case "/plugin/query.php":
                {
                    // 005 catalogue (HttpRespModel): Download/Size/Verify from the generated zips.
                    var inst = data["installer"];
                    Func<JToken, JObject> entry = e =>
                    {
                        var o = (JObject)e.DeepClone();
                        string pkg = (string)o["package"];
                        o.Remove("package");
                        o["Download"] = Url(r.Authority, "/download/" + pkg + ".zip");
                        o["Size"] = Zip(pkg).Length;
                        if (o["PE"] != null) o["Verify"] = Md5(Zip(pkg));
                        return o;
                    };
                    return new Reply(new JObject { ["Title"] = inst["title"], ["Content"] = new JObject { ["Plugin"] = new JArray(inst["plugins"].Select(entry)), ["Soil"] = new JArray(inst["soils"].Select(entry)) } });
                }
            }

            // audio, pictures and packages
            if ((m = Regex.Match(r.Host + r.Path, @"^dl\.stream\.qqmusic\.qq\.com/M500(.+)\.mp3$")).Success && Find("qq", "mediamid", m.Groups[1].Value) is JObject qs)
                return r["vkey"] == Vkey(r.Path.Substring(1), r["guid"]) ? new Reply(Mp3(qs), "audio/mpeg") : new Reply(403, "bad vkey");
            if ((m = Regex.Match(r.Host + r.Path, @"^fs\.open\.kugou\.com/(\w+)\.wav$")).Success && Find("kugou", "hash", m.Groups[1].Value) is JObject ks)
                return new Reply(Wav(ks), "audio/wav");
            if ((m = Regex.Match(r.Host + r.Path, @"^m10\.music\.126\.net/(\d+)\.wav$")).Success && Find("netease", "id", m.Groups[1].Value) is JObject ns)
                return new Reply(Wav(ns), "audio/wav");
            if ((m = Regex.Match(r.Host + r.Path, @"^y\.qq\.com/n/yqq/song/(\w+)\.html$")).Success && Find("qq", "songmid", m.Groups[1].Value) is JObject ps)
            {
                var g = new JObject { ["songid"] = ps["qq"]["songid"], ["songmid"] = ps["qq"]["songmid"], ["songname"] = ps["title"], ["strMediaMid"] = ps["qq"]["mediamid"] };
                return new Reply("<html><head><title>" + ps["title"] + "</title></head><body><script>var g_SongData = " + g.ToString(Newtonsoft.Json.Formatting.None) + ";</script></body></html>", "text/html; charset=utf-8");
            }
            if ((m = Regex.Match(r.Host + r.Path, @"^adv\.bannerhost\.example/adv/pic/(\d+)\.bmp$")).Success && int.Parse(m.Groups[1].Value) < data["ads"].Count())
                return new Reply(Bmp((string)data["ads"][int.Parse(m.Groups[1].Value)]["color"]), "image/bmp");
            if ((m = Regex.Match(r.Path, @"^/download/(.+)\.zip$")).Success && Zip(m.Groups[1].Value) is byte[] zip)
                return new Reply(zip, "application/zip");
            return null;
        }
    }
}
