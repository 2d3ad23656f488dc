// Game server stand-in: the activities' own requests (the stage-clear gift, the online-time gift, the gem
// investment, the feast suit exchange) and the weal gifts of the first top-up, computed from the player's state.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Activities
    {
        // Result codes: 40 short of gems, 80 activity not running, 81 not claimable yet (or a past day),
        // 82 already claimed, 83 short of material, 84 no summons left today.
        static readonly Random Dice = new Random();
        // 问转: the gain on the stake of each summon of the day, lowest and highest
        static readonly double[,] InvestGain = { { 0.35, 0.40 }, { 0.17, 0.25 }, { 0.17, 0.25 }, { 0.06, 0.14 }, { 0.05, 0.13 } };

        public static void Register(GameServer server)
        {
            JObject s = server.State;

            // CSAskMissionGift: the gift of each day and the claimed days (bit n = day n, from 1)
            server.Register(8201, req =>
            {
                JObject g = (JObject)s["missiongift"];
                return new JObject { ["result"] = 2, ["prizes"] = g["prizes"], ["mask"] = g["mask"] };
            });
            // CSAskGetMissionGift: only today's gift (the activity's flag is today's day from 0), once its stage is cleared
            server.Register(8202, req =>
            {
                JToken act = Running(s, 11);
                if (act == null) return new JObject { ["result"] = 80 };
                JObject g = (JObject)s["missiongift"];
                int index = (int)req["index"];
                JToken gift = index >= 1 && index <= g["prizes"].Count() ? g["prizes"][index - 1] : null;
                if (gift == null || (int)gift["time"] != int.Parse((string)act["flag"])
                    || !s["missions"].Any(m => (int)m["id"] == (int)gift["lv"])) return new JObject { ["result"] = 81 };
                int bit = 1 << index;
                if (((int)g["mask"] & bit) != 0) return new JObject { ["result"] = 82 };
                g["mask"] = (int)g["mask"] | bit;
                Clothes.Add(s, (int)gift["cloth"], 1);
                return new JObject { ["result"] = 2, ["cloth"] = gift["cloth"], ["mask"] = g["mask"], ["depot"] = s["clothes"].DeepClone() };
            });

            // CSAskOnlineGiftInitialize: the gifts, the session counting (0 once all are taken) and its seconds left;
            // the first ask starts the count
            server.Register(8203, req =>
            {
                if (Running(s, 7) == null) return new JObject { ["result"] = 80 };
                JObject o = (JObject)s["onlinegift"];
                if ((string)o["since"] == "") o["since"] = DateTime.Now.ToString("o");
                return OnlineState(o, new JObject { ["result"] = 2, ["gifts"] = new JArray(o["gifts"].Select(g => new JObject { ["id"] = g["id"], ["time"] = g["time"] })) });
            });
            // CSAskOnlineGiftPrize: the counting session's gift once its time is up; the next gift starts counting
            server.Register(8204, req =>
            {
                JObject o = (JObject)s["onlinegift"];
                int session = (int)o["session"];
                if (Running(s, 7) == null) return new JObject { ["result"] = 80 };
                if (session == 0 || (int)req["session"] != session || (string)o["since"] == "" || Left(o) > 0) return new JObject { ["result"] = 81 };
                JToken gift = o["gifts"].First(g => (int)g["id"] == session);
                foreach (JToken p in gift["prize"]) Store.Grant(s, (int)p["type"], (int)p["param"]);
                JToken next = o["gifts"].FirstOrDefault(g => (int)g["id"] > session);
                o["session"] = next == null ? 0 : (int)next["id"];
                o["since"] = DateTime.Now.ToString("o");
                return OnlineState(o, new JObject { ["result"] = 2, ["prize"] = gift["prize"] });
            });

            // CSAskInvestContent: summons made today (of 5) and the stake of each
            server.Register(8205, req =>
            {
                if (Running(s, 12) == null) return new JObject { ["result"] = 80 };
                JObject v = Invest(s);
                return new JObject { ["result"] = 2, ["time"] = v["time"], ["prizes"] = v["prizes"] };
            });
            // CSAskInvestExe: stakes the next summon's gems and gives them back with the gain (gems = the gain)
            server.Register(8206, req =>
            {
                if (Running(s, 12) == null) return new JObject { ["result"] = 80 };
                JObject v = Invest(s);
                int time = (int)v["time"];
                if (time >= 5) return new JObject { ["result"] = 84 };
                int stake = (int)v["prizes"][time];
                if ((int)s["gem"] < stake) return new JObject { ["result"] = 40 };
                int gain = (int)(stake * (InvestGain[time, 0] + Dice.NextDouble() * (InvestGain[time, 1] - InvestGain[time, 0])));
                s["gem"] = (int)s["gem"] + gain;
                v["time"] = time + 1;
                return new JObject { ["result"] = 2, ["times"] = v["time"], ["gems"] = gain, ["sgem"] = s["gem"] };
            });

            // CSAskFeastInitialize: the exchange's name and material, today's and the held count, the outfits and those exchanged
            server.Register(8207, req =>
            {
                if (Running(s, 29) == null) return new JObject { ["result"] = 80 };
                JObject f = (JObject)s["feast"];
                int material = (int)f["material"];
                return new JObject { ["result"] = 2, ["name"] = f["name"], ["material"] = material, ["today"] = f["today"],
                    ["num"] = Material(s, material), ["prizes"] = f["prizes"], ["history"] = f["history"] };
            });
            // CSAskFeastExchange: an outfit for its cost in material, once
            server.Register(8208, req =>
            {
                if (Running(s, 29) == null) return new JObject { ["result"] = 80 };
                JObject f = (JObject)s["feast"];
                int id = (int)req["id"], material = (int)f["material"];
                JToken prize = f["prizes"].FirstOrDefault(p => (int)p["id"] == id);
                if (prize == null) return new JObject { ["result"] = 81 };
                if (f["history"].Any(h => (int)h == id)) return new JObject { ["result"] = 82 };
                if (Material(s, material) < (int)prize["cost"]) return new JObject { ["result"] = 83 };
                JToken held = s["material"].First(m => (int)m["id"] == material);
                held["num"] = (int)held["num"] - (int)prize["cost"];
                ((JArray)f["history"]).Add(id);
                Clothes.Add(s, (int)prize["cloth"], 1);
                return new JObject { ["result"] = 2, ["cloth"] = prize["cloth"], ["num"] = Material(s, material), ["depot"] = s["clothes"].DeepClone() };
            });

            // CSAskWealGiftPrize: a first top-up tier's gift once the player's top-ups reach its sum
            server.Register(8209, req =>
            {
                string wealid = (string)req["wealid"];
                JToken weal = s["weal"][wealid];
                if (weal == null || (int)s["payrmbnew"] < (int)weal["need"]) return new JObject { ["result"] = 81 };
                if (s["wealflag"].Any(w => (string)w == wealid)) return new JObject { ["result"] = 82 };
                foreach (JToken p in weal["prizes"]) Store.Grant(s, (int)p["type"], (int)p["param"]);
                ((JArray)s["wealflag"]).Add(int.Parse(wealid));
                return new JObject { ["result"] = 2, ["prizes"] = weal["prizes"] };
            });
        }

        // The activity of this type while it runs, else null.
        static JToken Running(JObject s, int id)
        {
            return s["activities"].FirstOrDefault(a => (int)a["id"] == id && (DateTime)a["end"] > DateTime.Now);
        }

        static int Left(JObject o)
        {
            int session = (int)o["session"];
            JToken gift = o["gifts"].FirstOrDefault(g => (int)g["id"] == session);
            if (gift == null) return 0;
            double gone = (DateTime.Now - DateTime.Parse((string)o["since"])).TotalSeconds;
            return Math.Max(0, (int)Math.Ceiling((int)gift["time"] - gone));
        }

        static JObject OnlineState(JObject o, JObject reply)
        {
            reply["session"] = o["session"];
            reply["left"] = Left(o);
            return reply;
        }

        // Today's summons: the count starts again each day.
        static JObject Invest(JObject s)
        {
            JObject v = (JObject)s["invest"];
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if ((string)v["day"] != today)
            {
                v["day"] = today;
                v["time"] = 0;
            }
            return v;
        }

        static int Material(JObject s, int id)
        {
            JToken m = s["material"] == null ? null : s["material"].FirstOrDefault(x => (int)x["id"] == id);
            return m == null ? 0 : (int)m["num"];
        }
    }
}
