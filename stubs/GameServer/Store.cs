// Game server stand-in: the lucky draw, the VIP tiers and daily prize, the store and its goods, the daily
// free power, the group buy and the gift codes, computed from the player's state.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Store
    {
        // Result codes: 40 short of gold or gems, 41 event not running, 42 already taken today,
        // 43 already bought, 44 nothing to take, 45 VIP level too low, 46 unknown goods, 47 unknown code, 48 code used.
        static readonly Random Dice = new Random();

        public static void Register(GameServer server)
        {
            JObject s = server.State;

            // CSAskLuckyRoulInit: prices with their discount while it lasts (left = seconds), free draws, prizes, nominated clothes
            server.Register(8101, req =>
            {
                JObject l = (JObject)s["lucky"];
                JObject reply = new JObject { ["result"] = 2, ["welcome"] = l["welcome"], ["free"] = l["free"],
                    ["prizes"] = l["pool"], ["nomi"] = l["nomi"] };
                foreach (string n in new[] { "1", "10" })
                {
                    int left = Left(l["agioend" + n]);
                    int agio = left > 0 ? (int)l["agio" + n] : 100;
                    reply["price" + n] = l["price" + n];
                    reply["agio" + n] = agio;
                    reply["left" + n] = left;
                    reply["now" + n] = Now(l, n);
                }
                return reply;
            });
            // CSAskLuckyRoulDraw: a free draw while any is left, else the price in gems
            server.Register(8102, req =>
            {
                JObject l = (JObject)s["lucky"];
                if ((int)l["free"] > 0) l["free"] = (int)l["free"] - 1;
                else if (!Pay(s, 2, Now(l, "1"))) return new JObject { ["result"] = 40 };
                JToken item = Draw(s, l);
                JObject reply = Totals(s);
                reply["item"] = item;
                reply["free"] = l["free"];
                return reply;
            });
            // CSAskLuckyRoulDrawTen: ten prizes for the ten-draw price
            server.Register(8103, req =>
            {
                JObject l = (JObject)s["lucky"];
                if (!Pay(s, 2, Now(l, "10"))) return new JObject { ["result"] = 40 };
                JArray items = new JArray(Enumerable.Range(0, 10).Select(i => Draw(s, l)));
                JObject reply = Totals(s);
                reply["items"] = items;
                return reply;
            });

            // CSAskVIPDailyPrize: the tier's daily gold and gems, once a day
            server.Register(8104, req =>
            {
                if ((string)s["vipprize"] == Today()) return new JObject { ["result"] = 42 };
                JToken tier = s["viptable"].First(t => (int)t["lv"] == (int)s["viplev"]);
                int gold = (int)tier["GoldPerDay"], gem = (int)tier["GemPerDay"];
                if (gold == 0 && gem == 0) return new JObject { ["result"] = 44 };
                s["money"] = (int)s["money"] + gold;
                s["gem"] = (int)s["gem"] + gem;
                s["vipprize"] = Today();
                return new JObject { ["result"] = 2, ["gold"] = gold, ["gem"] = gem, ["sgold"] = s["money"], ["sgem"] = s["gem"] };
            });

            // CSAskStoreContent: the goods for gold or gems (VIP packs among them) and the platform-paid goods
            server.Register(8001, req => new JObject { ["result"] = 2, ["goods"] = s["store"]["goods"], ["pay"] = s["store"]["pay"] });
            // CSAskStoreBuy: a VIP pack needs the level and is bought once
            server.Register(8002, req =>
            {
                JToken goods = s["store"]["goods"].FirstOrDefault(g => (int)g["id"] == (int)req["iid"]);
                if (goods == null) return new JObject { ["result"] = 46 };
                int vip = (int)goods["vip"];
                if ((int)s["viplev"] < vip) return new JObject { ["result"] = 45 };
                if (vip >= 1 && s["vipbuy"].Any(id => (int)id == (int)goods["id"])) return new JObject { ["result"] = 43 };
                int price = (int)goods["agio"] != 0 ? (int)goods["agio"] : (int)goods["price"];
                if (!Pay(s, (int)goods["currency"], price)) return new JObject { ["result"] = 40 };
                foreach (JToken item in goods["items"]) Grant(s, (int)item["type"], (int)item["param"]);
                if (vip >= 1) ((JArray)s["vipbuy"]).Add(goods["id"]);
                JObject reply = Totals(s);
                reply["currency"] = goods["currency"];
                reply["price"] = price;
                reply["item"] = goods["items"];
                return reply;
            });

            // CSAskDailyPowerInfo: active while the time of day is inside the event's hours, prize 1 until taken today
            server.Register(8105, req =>
            {
                bool active = PowerActive(s);
                return new JObject { ["result"] = 2, ["active"] = active ? 1 : 0,
                    ["prize"] = active && (string)s["dailypower"]["last"] != Today() ? 1 : 0 };
            });
            // CSAskGetDailyPower: the event's power, once a day; power is the new total
            server.Register(8106, req =>
            {
                if (!PowerActive(s)) return new JObject { ["result"] = 41 };
                if ((string)s["dailypower"]["last"] == Today()) return new JObject { ["result"] = 42 };
                s["power"] = (int)s["power"] + (int)s["dailypower"]["power"];
                s["dailypower"]["last"] = Today();
                return new JObject { ["result"] = 2, ["power"] = s["power"] };
            });

            // CSAskGroupBuyContent: the goods and the ids bought
            server.Register(8107, req => new JObject { ["result"] = 2, ["goods"] = s["groupbuy"]["goods"], ["record"] = s["groupbuy"]["record"] });
            // CSAskBuyGroupBuyItem: region 1 goods once each, region 2 as often as paid for
            server.Register(8108, req =>
            {
                JToken goods = s["groupbuy"]["goods"].FirstOrDefault(g => (int)g["id"] == (int)req["id"]);
                if (goods == null) return new JObject { ["result"] = 46 };
                JArray record = (JArray)s["groupbuy"]["record"];
                bool once = (int)goods["region"] == 1;
                if (once && record.Any(id => (int)id == (int)goods["id"])) return new JObject { ["result"] = 43 };
                if (!Pay(s, (int)goods["ctype"], (int)goods["cost"])) return new JObject { ["result"] = 40 };
                int type = (int)goods["type"];
                int param = type == 4 || type == 8 ? ((int)goods["item"] << 16) | (int)goods["num"] : (int)goods["num"] << 16;
                Grant(s, type, param);
                if (once) record.Add(goods["id"]);
                JObject reply = Totals(s);
                reply["item"] = new JObject { ["type"] = type, ["param"] = param };
                reply["record"] = record;
                return reply;
            });

            // CSAskUseDCode: a known code's prizes, once
            server.Register(8109, req =>
            {
                string code = ((string)req["code"]).Trim();
                JToken prizes = s["dcodes"][code];
                if (prizes == null) return new JObject { ["result"] = 47 };
                if (s["dcodeused"].Any(c => (string)c == code)) return new JObject { ["result"] = 48 };
                foreach (JToken p in prizes) Grant(s, (int)p["type"], (int)p["param"]);
                ((JArray)s["dcodeused"]).Add(code);
                return new JObject { ["result"] = 2, ["prizes"] = prizes };
            });
        }

        /// <summary>The VIP tiers, packs' coupons and whether today's VIP prize waits (the tier gives some and it is not taken), as the player's data carries them.</summary>
        public static JObject VipInfo(JObject s)
        {
            JToken tier = s["viptable"].First(t => (int)t["lv"] == (int)s["viplev"]);
            bool waits = (string)s["vipprize"] != Today() && ((int)tier["GoldPerDay"] > 0 || (int)tier["GemPerDay"] > 0);
            return new JObject { ["prize"] = waits ? 1 : 0, ["ctx"] = s["viptable"],
                ["vipSaleCtx"] = s["vipsale"], ["vipSaleList"] = s["vipsalelist"] };
        }

        // Seconds left of a discount that ends at the given time (0 when none or over).
        static int Left(JToken end)
        {
            if (end == null || (string)end == "") return 0;
            return Math.Max(0, (int)((DateTime)end - DateTime.Now).TotalSeconds);
        }

        // The price now: the discount (percent) applies while it lasts.
        static int Now(JObject l, string n)
        {
            int price = (int)l["price" + n];
            return Left(l["agioend" + n]) > 0 ? price * (int)l["agio" + n] / 100 : price;
        }

        static JToken Draw(JObject s, JObject l)
        {
            JArray pool = (JArray)l["pool"];
            JToken item = pool[Dice.Next(pool.Count)].DeepClone();
            Grant(s, (int)item["type"], (int)item["param"]);
            return item;
        }

        // Takes the price in gold (1) or gems (2); false when short.
        static bool Pay(JObject s, int currency, int price)
        {
            string field = currency == 1 ? "money" : currency == 2 ? "gem" : null;
            if (field == null || (int)s[field] < price) return false;
            s[field] = (int)s[field] - price;
            return true;
        }

        // Gives an item: amounts in the param's high half; material and clothes have the id there and the count below.
        public static void Grant(JObject s, int type, int param)
        {
            int high = param >> 16, low = param & 0xFFFF;
            switch (type)
            {
                case 1: s["money"] = (int)s["money"] + high; break;
                case 2: s["gem"] = (int)s["gem"] + high; break;
                case 16: s["power"] = (int)s["power"] + high; break;
                case 32: s["powermax"] = (int)s["powermax"] + high; break;
                case 4: AddMaterial(s, high, Math.Max(low, 1)); break;
                case 8: Clothes.Add(s, high, Math.Max(low, 1)); break;
            }
        }

        static void AddMaterial(JObject s, int id, int num)
        {
            JObject entry = (JObject)s["material"].FirstOrDefault(e => (int)e["id"] == id);
            if (entry == null) ((JArray)s["material"]).Add(new JObject { ["id"] = id, ["num"] = num });
            else entry["num"] = (int)entry["num"] + num;
        }

        // The totals that the client takes after a draw or a purchase.
        static JObject Totals(JObject s)
        {
            return new JObject { ["result"] = 2, ["money"] = s["money"], ["gem"] = s["gem"], ["power"] = s["power"], ["depot"] = s["clothes"].DeepClone() };
        }

        static bool PowerActive(JObject s)
        {
            TimeSpan now = DateTime.Now.TimeOfDay;
            return now >= TimeSpan.Parse((string)s["dailypower"]["from"]) && now <= TimeSpan.Parse((string)s["dailypower"]["to"]);
        }

        static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }
    }
}
