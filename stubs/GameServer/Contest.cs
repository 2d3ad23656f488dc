// Game server stand-in: the beauty contest (theme, joining, judging two entrants with free votes that
// come back one per 180 s, the judge's prize after 20 votes, today's and last week's rankings), the theme
// contest (today's themes, its ranking) and the outfit magic, computed from the player's state and the
// other players in "others".
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Contest
    {
        const int VoteMax = 10, VoteSeconds = 180, PrizeVotes = 20;
        static readonly Random Rand = new Random();

        public static void Register(GameServer server)
        {
            JObject s = server.State;
            JObject c = (JObject)s["contest"];
            // CSAskJoinBeautyContest: enters (or re-enters) with the worn outfit; the votes start again
            server.Register(7301, req =>
            {
                c["joined"] = true;
                c["avt"] = req["avt"];
                c["score"] = 0;
                return new JObject { ["result"] = 2 };
            });
            // CSAskABeautyLady: two entrants other than the player; 11 when nobody else has entered
            server.Register(7302, req =>
            {
                List<JObject> others = Entrants(s, "score").Where(e => (string)e["uid"] != (string)s["uid"]).ToList();
                if (others.Count == 0) return new JObject { ["result"] = 11 };
                JArray usr = new JArray(others.OrderBy(e => Rand.Next()).Take(2).Select(e => new JObject { ["uid"] = e["uid"], ["name"] = e["name"], ["avt"] = e["avt"] }));
                int ts = Refill(c);
                return new JObject { ["result"] = 2, ["usr"] = usr, ["free"] = c["free"], ["use"] = c["use"], ["ts"] = ts };
            });
            // CSAskBeautyLadyEva: one free vote for oid; 71 no votes left, 72 no such entrant
            server.Register(7303, req =>
            {
                int ts = Refill(c);
                if ((int)c["free"] <= 0) return new JObject { ["result"] = 71 };
                JObject other = s["others"].OfType<JObject>().FirstOrDefault(o => (string)o["uid"] == (string)req["oid"] && ((string)o["avt"] ?? "") != "");
                if (other == null) return new JObject { ["result"] = 72 };
                other["score"] = (int)other["score"] + 1;
                if ((int)c["free"] == VoteMax) { c["refill"] = DateTime.Now.ToString("o"); ts = VoteSeconds; }
                c["free"] = (int)c["free"] - 1;
                c["use"] = (int)c["use"] + 1;
                return new JObject { ["result"] = 2, ["eva"] = c["use"], ["free"] = c["free"], ["time"] = ts };
            });
            // CSAskLastWeenkRanking and CSAskBeautyTodayRanking: entrants by votes, and the player's place (0 unrated)
            server.Register(7304, req => Ranking(s, "lastweek"));
            server.Register(7305, req => Ranking(s, "score"));
            // CSAskBeautyTheme: the theme runs to the end of the week
            server.Register(7306, req =>
            {
                DateTime now = DateTime.Now;
                int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
                DateTime end = now.Date.AddDays(days == 0 ? 7 : days);
                return new JObject { ["result"] = 2, ["theme"] = c["theme"], ["ts"] = (int)(end - now).TotalSeconds, ["time"] = (int)(now - new DateTime(1970, 1, 1)).TotalSeconds };
            });
            // CSAskRaterPrize: gold for every 20 votes cast; 73 fewer than 20
            server.Register(7307, req =>
            {
                int ts = Refill(c);
                if ((int)c["use"] < PrizeVotes) return new JObject { ["result"] = 73 };
                c["use"] = (int)c["use"] - PrizeVotes;
                s["money"] = (int)s["money"] + (int)c["raterprize"];
                return new JObject { ["result"] = 2, ["money"] = c["raterprize"], ["smoney"] = s["money"], ["sgem"] = s["gem"], ["eva"] = c["use"], ["ts"] = ts };
            });
            JObject t = (JObject)s["competition"];
            // CSAskCompetitionTheme: today's themes; 19 before the stage it opens at, 12 when today's tries are used
            server.Register(7308, req =>
            {
                if ((int)s["maxpoint"] < (int)t["needpoint"]) return new JObject { ["result"] = 19, ["themes"] = new JArray() };
                if ((int)t["times"] >= (int)t["maxtimes"]) return new JObject { ["result"] = 12, ["themes"] = new JArray() };
                return new JObject { ["result"] = 2, ["themes"] = t["themes"].DeepClone() };
            });
            // CSAskCompetitionRanking: the theme contest's scores and the player's place (0 unranked)
            server.Register(7309, req =>
            {
                List<JObject> list = Entrants(s, "theme").OrderByDescending(e => (int)e["theme"]).ToList();
                JArray ranking = new JArray(list.Select(e => new JObject { ["uid"] = e["uid"], ["name"] = e["name"], ["score"] = e["theme"] }));
                return new JObject { ["result"] = 2, ["mineranking"] = list.FindIndex(e => (string)e["uid"] == (string)req["uid"]) + 1, ["ranking"] = ranking };
            });
            // CSAskMagicRoomExeMI: turns a held cloth into its magic result for gems; 63 not held, 74 no magic for it, 40 short of gems
            server.Register(7401, req =>
            {
                JObject m = (JObject)s["magic"];
                int id = (int)req["id"];
                JObject held = s["clothes"].OfType<JObject>().FirstOrDefault(x => (int)x["id"] == id && (int)x["num"] > 0);
                if (held == null) return new JObject { ["result"] = 63 };
                if (m["to"][id.ToString()] == null) return new JObject { ["result"] = 74 };
                int cost = (int)m["cost"];
                if ((int)s["gem"] < cost) return new JObject { ["result"] = 40 };
                int to = (int)m["to"][id.ToString()];
                s["gem"] = (int)s["gem"] - cost;
                held["num"] = (int)held["num"] - 1;
                Clothes.Add(s, to, 1);
                return new JObject { ["result"] = 2, ["time"] = (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds, ["cost"] = cost,
                    ["item"] = new JObject { ["type"] = 8, ["param"] = (to << 16) | 1 } };
            });
        }

        /// <summary>The others who have entered, and the player once joined, each with uid, name, avt and the scores.</summary>
        static IEnumerable<JObject> Entrants(JObject s, string field)
        {
            JObject c = (JObject)s["contest"];
            foreach (JObject o in s["others"].OfType<JObject>())
                if (field == "score" ? ((string)o["avt"] ?? "") != "" : ((int?)o[field] ?? 0) > 0) yield return o;
            JObject me = new JObject { ["uid"] = s["uid"], ["name"] = s["name"], ["avt"] = c["avt"], ["score"] = c["score"], ["lastweek"] = c["lastweek"], ["theme"] = s["competition"]["score"] };
            if (field == "score" ? (bool)c["joined"] : (int)me[field] > 0) yield return me;
        }

        static JObject Ranking(JObject s, string field)
        {
            List<JObject> list = Entrants(s, field).OrderByDescending(e => (int)e[field]).ToList();
            JArray ranking = new JArray(list.Select(e => new JObject { ["uid"] = e["uid"], ["name"] = e["name"], ["avt"] = e["avt"], ["score"] = e[field] }));
            return new JObject { ["result"] = 2, ["own"] = list.FindIndex(e => (string)e["uid"] == (string)s["uid"]) + 1, ["ranking"] = ranking };
        }

        /// <summary>Gives back the free votes whose time has come; returns the seconds to the next one.</summary>
        static int Refill(JObject c)
        {
            if ((int)c["free"] >= VoteMax || (string)c["refill"] == "") { c["refill"] = ""; return VoteSeconds; }
            DateTime start = DateTime.Parse((string)c["refill"], null, System.Globalization.DateTimeStyles.RoundtripKind);
            int n = (int)((DateTime.Now - start).TotalSeconds / VoteSeconds);
            c["free"] = Math.Min(VoteMax, (int)c["free"] + n);
            if ((int)c["free"] >= VoteMax) { c["refill"] = ""; return VoteSeconds; }
            start = start.AddSeconds(n * VoteSeconds);
            c["refill"] = start.ToString("o");
            return VoteSeconds - (int)(DateTime.Now - start).TotalSeconds;
        }
    }
}
