// Stand-in for the game's server: the actions every Game screen rests on (update, counters, online players).
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static string S(JToken t)
        {
            return t == null ? "" : t.Type == JTokenType.Float ? ((double)t).ToString(CultureInfo.InvariantCulture) : (string)t;
        }

        static XElement Tags(string name, JToken from, params string[] map)
        {
            var e = new XElement(name);
            for (int i = 0; i < map.Length; i += 2) e.Add(new XElement(map[i], S(from[map[i + 1]])));
            return e;
        }

        /// <summary>Raw XML: user, settings, company, one trk per truck and one drv per driver (updateDispatcher.proceedUpdate2).</summary>
        public static object getUpdate2(Request r)
        {
            var u = r.User;
            var c = u["company"];
            var root = new XElement("update",
                Tags("user", u, "clock", "clock", "level", "level", "score", "current_score", "next", "next_level", "total", "total_score"),
                new XElement("settings", new XElement("time", Server.Now())),
                Tags("company", c, "rep", "reputation", "money", "money", "km", "total_km", "trucks", "trucks", "tickets", "tickets", "tickets_val", "tickets_value", "tanks", "gas_tanks"));
            foreach (var t in c["trucks_list"])
                root.Add(Tags("trk", t, "id", "id", "km", "km", "d1", "driver1", "d2", "driver2", "dmg", "damaged", "city", "city", "fuel", "fuel_left",
                    "dest", "route_destination", "dist", "route_distance", "rmn", "route_remaining", "spd", "current_speed", "syl", "driving_style",
                    "crg", "transport_cargo", "tdmg", "transport_damage", "ltm", "transport_load_time", "dtm", "transport_driving_time",
                    "ldit", "transport_load_distance", "act", "action"));
            foreach (var d in c["drivers_list"])
                root.Add(Tags("drv", d, "id", "id", "km", "km", "t", "truck", "e", "energy_left"));
            return Raw(root.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Bare count of the player's unread notifications.</summary>
        public static object getNotificationsNr(Request r)
        {
            return Raw(r.World["notifications"].Count(n => (int)n["user_id"] == (int)r.User["id"] && (int)n["read"] == 0).ToString());
        }

        /// <summary>Bare count of the player's unread private messages.</summary>
        public static object getPMsNr(Request r)
        {
            return Raw(r.World["pms"].Count(m => (int)m["to"] == (int)r.User["id"] && (int)m["read"] == 0).ToString());
        }

        /// <summary>Bare id of the newest public chat message.</summary>
        public static object getLastChatID(Request r)
        {
            return Raw(r.World["chat"].Select(m => (int)m["id"]).DefaultIfEmpty(0).Max().ToString());
        }

        /// <summary>Bare count of players seen in the last 15 minutes; with print=1, data.users seen in the last 24 hours, newest first.</summary>
        public static object getOnlinePlayers(Request r)
        {
            var now = Server.Now();
            if (r["print"] != "1")
                return Raw(r.World["users"].Count(u => now - (int)u["last_online"] <= 15 * 60).ToString());
            return Ok(new JObject
            {
                ["users"] = new JArray(r.World["users"].Where(u => now - (int)u["last_online"] <= 24 * 3600).OrderByDescending(u => (int)u["last_online"])
                    .Select(u => new JObject { ["last_online"] = u["last_online"], ["user_id"] = u["id"], ["avatar"] = u["avatar"], ["username"] = u["username"] }))
            });
        }
    }
}
