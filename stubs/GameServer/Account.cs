// Game server stand-in: the player's account (basic data on sign-in, creating the nickname).
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Account
    {
        static readonly string[] Fields = { "name", "money", "gem", "power", "vip", "viplev", "payrmb", "payrmbnew",
            "map", "point", "maxpoint", "actshow", "sharecount", "eyes", "mouth", "adorn", "vipbuy", "wealflag", "missions", "tips" };

        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskLadyInfo: the signed-in account's data
            server.Register(6001, req =>
            {
                s["uid"] = req["uid"];
                JObject reply = new JObject { ["result"] = 2, ["uid"] = s["uid"] };
                foreach (string f in Fields) reply[f] = s[f];
                reply["vipinfo"] = Store.VipInfo(s);
                reply["enliven"] = s["enliven"];
                return reply;
            });
            // CSAskCreateLady: 8 empty or too long, 9 markup characters, 10 taken, 2 done
            server.Register(6002, req =>
            {
                string name = (string)req["name"];
                if ((int?)req["b64"] == 1) name = Encoding.UTF8.GetString(Convert.FromBase64String(name));
                if (name.Length == 0 || name.Length > 12) return new JObject { ["result"] = 8 };
                if (name.IndexOfAny("<>&\\\"'".ToCharArray()) >= 0) return new JObject { ["result"] = 9 };
                if (s["others"].Any(o => (string)o["name"] == name)) return new JObject { ["result"] = 10 };
                s["name"] = name;
                return new JObject { ["result"] = 2 };
            });
        }
    }
}
