// Game server stand-in: my shop (the six online sale slots, put on and taken off), the map's chests
// and the daily clearance-sale mission, computed from the player's state.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Shop
    {
        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskOnlineWhoisInfo: the six slots of the player's own shop (item id, 0 when empty, and gem price); 66 another's
            server.Register(6504, req =>
            {
                if ((string)req["uid"] != (string)s["uid"]) return new JObject { ["result"] = 66 };
                return new JObject { ["result"] = 2, ["slots"] = s["onlinesale"]["slots"].DeepClone(), ["price"] = s["onlinesale"]["price"].DeepClone() };
            });
            // CSAskAddOnlineSale: a held cloth into an empty slot at 100..9999 gems; 61 no such or a full slot,
            // 62 price out of range, 63 cloth not held
            server.Register(6509, req =>
            {
                int indx = (int)req["indx"], iid = (int)req["iid"], price = (int)req["price"];
                JArray slots = (JArray)s["onlinesale"]["slots"];
                if (indx < 0 || indx >= slots.Count || (int)slots[indx] != 0) return new JObject { ["result"] = 61 };
                if (price < 100 || price > 9999) return new JObject { ["result"] = 62 };
                JObject cloth = s["clothes"].OfType<JObject>().FirstOrDefault(c => (int)c["id"] == iid && (int)c["num"] > 0);
                if (cloth == null) return new JObject { ["result"] = 63 };
                cloth["num"] = (int)cloth["num"] - 1;
                slots[indx] = iid;
                s["onlinesale"]["price"][indx] = price;
                return new JObject { ["result"] = 2, ["indx"] = indx, ["iid"] = iid, ["price"] = price, ["depot"] = s["clothes"].DeepClone() };
            });
            // CSAskOffOnlineSale: the slot's cloth back into the depot; 61 no such or an empty slot (iid 0)
            server.Register(6510, req =>
            {
                int indx = (int)req["indx"];
                JArray slots = (JArray)s["onlinesale"]["slots"];
                if (indx < 0 || indx >= slots.Count || (int)slots[indx] == 0) return new JObject { ["result"] = 61, ["indx"] = indx, ["iid"] = 0 };
                int iid = (int)slots[indx];
                slots[indx] = 0;
                s["onlinesale"]["price"][indx] = 0;
                Clothes.Add(s, iid, 1);
                return new JObject { ["result"] = 2, ["indx"] = indx, ["iid"] = iid, ["depot"] = s["clothes"].DeepClone() };
            });
            // CSAskMapChest: the map's chests; a chest is locked until every one of its stages is cleared
            // with at least need S ratings (score 90 or more)
            server.Register(6420, req =>
            {
                JArray boxes = new JArray();
                foreach (JObject c in s["chests"].Where(c => (int)c["map"] == (int)req["map"]))
                    boxes.Add(new JObject
                    {
                        ["id"] = c["id"], ["type"] = c["type"], ["need"] = c["need"], ["s"] = SCount(s, c),
                        ["lock"] = Locked(s, c) ? 1 : 0, ["get"] = c["got"], ["prizes"] = c["prizes"].DeepClone()
                    });
                return new JObject { ["result"] = 2, ["boxes"] = boxes };
            });
            // CSAskOutpostPrize (level chest) and CSAskLevelChestPrize (rating chest): 64 locked, 65 taken
            server.Register(6411, req => Claim(s, (int)req["outpostid"], 1));
            server.Register(6421, req => Claim(s, (int)req["chestid"], 2));
            // CSAskDailySaleMission: today's three clothes to sell, how many sold, the gem prize and whether
            // it was taken; a new day starts the counts again
            server.Register(6512, req =>
            {
                JObject d = (JObject)s["dailysale"];
                string today = DateTime.Now.ToString("yyyy-MM-dd");
                if ((string)d["day"] != today)
                {
                    d["day"] = today;
                    d["sold"] = new JArray(0, 0, 0);
                    d["got"] = 0;
                }
                return new JObject { ["result"] = 2, ["items"] = d["items"], ["need"] = d["need"], ["status"] = d["sold"], ["gem"] = d["gem"], ["get"] = d["got"] };
            });
        }

        static int SCount(JObject s, JObject chest)
        {
            return s["missions"].Count(m => chest["missions"].Any(id => (int)id == (int)m["id"]) && (int)m["score"] >= 90);
        }

        static bool Locked(JObject s, JObject chest)
        {
            bool cleared = chest["missions"].All(id => s["missions"].Any(m => (int)m["id"] == (int)id && (int)m["score"] > 0));
            return !cleared || SCount(s, chest) < (int)chest["need"];
        }

        static JObject Claim(JObject s, int id, int type)
        {
            JObject chest = s["chests"].OfType<JObject>().FirstOrDefault(c => (int)c["id"] == id && (int)c["type"] == type);
            if (chest == null || Locked(s, chest)) return new JObject { ["result"] = 64 };
            if ((int)chest["got"] == 1) return new JObject { ["result"] = 65 };
            chest["got"] = 1;
            foreach (JToken p in chest["prizes"]) Store.Grant(s, (int)p["type"], (int)p["param"]);
            return new JObject
            {
                ["result"] = 2, ["prizes"] = chest["prizes"].DeepClone(),
                ["money"] = s["money"], ["gem"] = s["gem"], ["power"] = s["power"], ["depot"] = s["clothes"].DeepClone()
            };
        }
    }
}
