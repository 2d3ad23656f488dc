// Game server stand-in: what the world map asks on entering (message centre, prize centre, the 7-day
// login prize and the monthly sign-in), computed from the player's state.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class WorldMap
    {
        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskTidings: running activities (seconds left), heart-arena tickets, power, and the
            // messages numbered above the client's status
            server.Register(6101, req =>
            {
                int status = (int)req["status"];
                DateTime now = DateTime.Now;
                JArray activities = new JArray(s["activities"]
                    .Where(a => (DateTime)a["end"] > now)
                    .Select(a => new JObject { ["id"] = a["id"], ["end"] = (int)((DateTime)a["end"] - now).TotalSeconds, ["flag"] = a["flag"] }));
                return new JObject
                {
                    ["result"] = 2,
                    ["activities"] = activities,
                    ["heartinfo"] = new JObject { ["ctx"] = s["heart"] },
                    ["power"] = s["power"],
                    ["tidings"] = new JArray(s["tidings"].Where(t => (int)t["indx"] > status))
                };
            });
            // CSAskPrize: prizes numbered above the client's flag
            server.Register(6102, req =>
            {
                int flag = (int)req["flag"];
                return new JObject { ["result"] = 2, ["prizes"] = new JArray(s["prizes"].Where(p => (int)p["flag"] > flag)) };
            });
            // CSAskDailyAttendInfo: attend -1 once today's is taken or all 7 are done
            server.Register(6103, req =>
            {
                int day = (int)s["attend"]["day"];
                bool taken = (string)s["attend"]["last"] == Today();
                return new JObject { ["result"] = 2, ["attend"] = taken || day >= 7 ? -1 : 0 };
            });
            // CSAskMonthlyAttendContent: flag 1 while today is not signed, the prizes by day
            server.Register(6104, req =>
            {
                JToken days = s["monthly"]["days"];
                return new JObject
                {
                    ["result"] = 2,
                    ["flag"] = days.Any(d => (string)d == Today()) ? 0 : 1,
                    ["ctx"] = s["monthly"]["prizes"]
                };
            });
        }

        static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }
    }
}
