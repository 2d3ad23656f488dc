// Game server stand-in: the player's clothes (depot, buying at the table price), the saved avatar and
// the beauty salon's face choice, computed from the player's state.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Clothes
    {
        /// <summary>Puts num pieces of a cloth into the depot, marked new; other features' prizes use it too.</summary>
        public static void Add(JObject s, int id, int num)
        {
            JObject c = s["clothes"].OfType<JObject>().FirstOrDefault(x => (int)x["id"] == id);
            if (c == null)
                ((JArray)s["clothes"]).Add(new JObject { ["id"] = id, ["num"] = num, ["new"] = 1, ["active"] = 1 });
            else
            {
                c["num"] = (int)c["num"] + num;
                c["new"] = 1;
            }
        }

        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskClothDepot: every cloth held, [{id, num, new, active}]
            server.Register(6601, req => new JObject { ["result"] = 2, ["cloth"] = s["clothes"].DeepClone() });
            // CSAskBuyCloth: at the table price (clothprice: id -> [1 gold | 2 gems, price]);
            // 46 not for sale, 40 short of gold or gems
            server.Register(6602, req =>
            {
                int id = (int)req["cloth"];
                JArray price = s["clothprice"][id.ToString()] as JArray;
                if (price == null) return new JObject { ["result"] = 46 };
                string purse = (int)price[0] == 1 ? "money" : "gem";
                if ((int)s[purse] < (int)price[1]) return new JObject { ["result"] = 40 };
                s[purse] = (int)s[purse] - (int)price[1];
                Add(s, id, 1);
                return new JObject { ["result"] = 2, ["cloth"] = id, ["money"] = s["money"], ["gem"] = s["gem"], ["depot"] = s["clothes"].DeepClone() };
            });
            // CSAskFriendSaveAvt: the outfit shown to friends and in PK; 49 when it wears a cloth not held
            server.Register(6603, req =>
            {
                string avt = (string)req["avt"];
                foreach (string part in avt.Split(',').Take(15))
                {
                    int id = int.Parse(part);
                    if (id > 0 && !s["clothes"].Any(c => (int)c["id"] == id && (int)c["num"] > 0))
                        return new JObject { ["result"] = 49 };
                }
                s["avt"] = avt;
                s["img"] = req["img"];
                return new JObject { ["result"] = 2, ["img"] = s["img"], ["avt"] = s["avt"] };
            });
            // CSAskChangeAvt: the beauty salon's eyes, mouth and adornment
            server.Register(6604, req =>
            {
                s["eyes"] = req["eyes"];
                s["mouth"] = req["mouth"];
                s["adorn"] = req["adorn"];
                return new JObject { ["result"] = 2 };
            });
        }
    }
}
