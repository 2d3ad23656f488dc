// Game server stand-in: the friends (list, search, requests, deleting, chat) and the stages' bought hints.
// The player's friends are "friends": [{uid, newer}] (newer 1: their request, not yet answered) and unread
// lines "chats": [{fname, txt}]; the other players in "others" keep the same two lists of their own.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Friends
    {
        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskFetchFriendList: the player's own entry first, then each friend and request
            server.Register(6201, req => new JObject { ["result"] = 2,
                ["friendList"] = new JArray(new[] { Entry(s, s, 0) }.Concat(s["friends"].Select(f => Entry(s, Other(s, (string)f["uid"]), (int)f["newer"])))) });
            // CSAskLadiesChat: the unread lines {fname, txt}, handed out once
            server.Register(6202, req =>
            {
                JArray queue = (JArray)s["chats"];
                s["chats"] = new JArray();
                return new JObject { ["result"] = 2, ["chatQueue"] = queue };
            });
            // CSAskFindFriend: the players whose name holds the (Base64) text; an empty text lists them all
            server.Register(6203, req =>
            {
                string name = Encoding.UTF8.GetString(Convert.FromBase64String((string)req["name"]));
                JArray found = new JArray(new[] { s }.Concat(s["others"]).Where(p => ((string)p["name"]).Contains(name)).Take(20).Select(p => Entry(s, p, 0)));
                return new JObject { ["result"] = 2, ["friendList"] = found };
            });
            // CSAskAddFriend: the request waits in the other player's list; 95 self, 90 unknown, 91 already asked or friends
            server.Register(6204, req =>
            {
                string uid = (string)req["uid"];
                if (uid == (string)s["uid"]) return Result(95);
                JObject other = Other(s, uid);
                if (other == null) return Result(90);
                JArray theirs = (JArray)(other["friends"] ?? (other["friends"] = new JArray()));
                if (Find(s, uid) != null || theirs.Any(f => (string)f["uid"] == (string)s["uid"])) return Result(91);
                if (Count(s) >= Limit((int)s["vip"])) return Result(92);
                theirs.Add(new JObject { ["uid"] = s["uid"], ["newer"] = 1 });
                return Result(2);
            });
            // CSAskAgreeNewFriend: the request becomes a friend on both sides; 93 no such request, 92 list full
            server.Register(6205, req =>
            {
                JObject mine = Find(s, (string)req["uid"]);
                JObject other = Other(s, (string)req["uid"]);
                if (mine == null || (int)mine["newer"] != 1 || other == null) return Result(93);
                if (Count(s) >= Limit((int)s["vip"])) return Result(92);
                mine["newer"] = 0;
                JArray theirs = (JArray)(other["friends"] ?? (other["friends"] = new JArray()));
                if (!theirs.Any(f => (string)f["uid"] == (string)s["uid"])) theirs.Add(new JObject { ["uid"] = s["uid"], ["newer"] = 0 });
                return new JObject { ["result"] = 2, ["info"] = Entry(s, other, 0) };
            });
            // CSAskRefuseFriend: the request is dropped; 93 no such request
            server.Register(6206, req =>
            {
                JObject mine = Find(s, (string)req["uid"]);
                if (mine == null || (int)mine["newer"] != 1) return Result(93);
                mine.Remove();
                return Result(2);
            });
            // CSAskDelFriend: each leaves the other's list; 94 not a friend
            server.Register(6207, req =>
            {
                JObject mine = Find(s, (string)req["uid"]);
                if (mine == null || (int)mine["newer"] != 0) return Result(94);
                mine.Remove();
                JObject other = Other(s, (string)req["uid"]);
                if (other != null && other["friends"] != null)
                    foreach (JToken f in other["friends"].Where(f => (string)f["uid"] == (string)s["uid"]).ToList()) f.Remove();
                return Result(2);
            });
            // CSAskSendChat: the (Base64) line joins the friend's unread lines, and comes back as sent; 94 not a friend
            server.Register(6208, req =>
            {
                JObject mine = Find(s, (string)req["to"]);
                if (mine == null || (int)mine["newer"] != 0) return Result(94);
                JObject other = Other(s, (string)req["to"]);
                JObject line = new JObject { ["fname"] = s["name"], ["txt"] = Encoding.UTF8.GetString(Convert.FromBase64String((string)req["txt"])) };
                ((JArray)(other["chats"] ?? (other["chats"] = new JArray()))).Add(line);
                return new JObject { ["result"] = 2, ["chat"] = line.DeepClone() };
            });
            // CSAskMissionBuyTip: a stage's gold (mod 1) or gem (mod 2) hint at the price in "tipprice";
            // 43 bought already, 40 too dear; the reply holds the gold and gems left
            server.Register(6410, req =>
            {
                int mission = (int)req["mission"], mod = (int)req["mod"];
                if (mod != 1 && mod != 2) return Result(1);
                string purse = mod == 1 ? "money" : "gem", flag = mod == 1 ? "goldAd" : "gemAd";
                JObject tip = (JObject)s["tips"].FirstOrDefault(t => (int)t["id"] == mission);
                if (tip != null && (int)tip[flag] == 1) return Result(43);
                int price = (int)s["tipprice"][purse];
                if ((int)s[purse] < price) return Result(40);
                s[purse] = (int)s[purse] - price;
                if (tip == null) ((JArray)s["tips"]).Add(tip = new JObject { ["id"] = mission, ["goldAd"] = 0, ["gemAd"] = 0 });
                tip[flag] = 1;
                return new JObject { ["result"] = 2, ["mission"] = mission, ["gold"] = s["money"], ["gem"] = s["gem"] };
            });
        }

        static JObject Result(int result)
        {
            return new JObject { ["result"] = result };
        }

        static JObject Other(JObject s, string uid)
        {
            return (JObject)s["others"].FirstOrDefault(o => (string)o["uid"] == uid);
        }

        static JObject Find(JObject s, string uid)
        {
            return (JObject)s["friends"].FirstOrDefault(f => (string)f["uid"] == uid);
        }

        // Friends that count toward the limit: the accepted ones and the player's own entry.
        static int Count(JObject s)
        {
            return 1 + s["friends"].Count(f => (int)f["newer"] == 0);
        }

        // 15 friends below VIP 3, then 5 more a level, as the client tells it.
        static int Limit(int vip)
        {
            return vip < 3 ? 15 : 15 + (vip - 2) * 5;
        }

        // A player as the friend list shows them: day is the seconds since the last login (the player: now).
        static JObject Entry(JObject s, JToken p, int newer)
        {
            int day = p == s || p["login"] == null ? 0 : Math.Max(0, (int)(DateTime.Now - (DateTime)p["login"]).TotalSeconds);
            return new JObject { ["oid"] = p["uid"], ["name"] = p["name"], ["img"] = p["img"] ?? "0", ["avt"] = p["avt"] ?? "",
                ["vip"] = p["vip"] ?? 0, ["day"] = day, ["newer"] = newer };
        }
    }
}
