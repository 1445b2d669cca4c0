// Stand-in for the game's server: the building screens' actions (clocks, upgrade, skip), weekly tax, money history and notifications.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        /// <summary>The session's building of building_type at location_id, or null.</summary>
        static JObject FindBuilding(Request r)
        {
            var loc = r.User["company"]["location"].FirstOrDefault(l => (string)l["id"] == r["location_id"]);
            return loc == null ? null : (JObject)loc["buildings"].FirstOrDefault(b => (string)b["building_type"] == r["building_type"]);
        }

        /// <summary>Upgrade table entry of a building type at a level, or null.</summary>
        static JToken Upgrade(Request r, int type, int level)
        {
            var b = r.World["buildings"].FirstOrDefault(x => (int)x["type"] == type);
            return b == null ? null : b["upgrades"].FirstOrDefault(u => (int)u["level"] == level);
        }

        /// <summary>Changes the company's money by amount and writes the change to the money history.</summary>
        static void Book(Request r, int amount, string action)
        {
            var c = r.User["company"];
            int before = (int)c["money"];
            c["money"] = before + amount;
            ((JArray)r.World["money_transactions"]).Add(new JObject { ["user_id"] = r.User["id"], ["before_transaction"] = before,
                ["money_transaction"] = amount, ["after_transaction"] = before + amount, ["action"] = action, ["date"] = Server.Now() });
        }

        /// <summary>building_type, location_id, clocks → data.user_clocks, data.building_clocks.</summary>
        public static object useClockForBuilding(Request r)
        {
            var b = FindBuilding(r);
            if (b == null) return Err("Unknown building", "404");
            int clocks;
            if (!int.TryParse(r["clocks"], out clocks) || clocks < 1 || clocks > (int)r.User["clock"])
                return Err("Not enough clock points", "400");
            r.User["clock"] = (int)r.User["clock"] - clocks;
            b["current_points"] = (int)b["current_points"] + clocks;
            return Ok(new JObject { ["user_clocks"] = r.User["clock"], ["building_clocks"] = b["current_points"] });
        }

        /// <summary>building_type, location_id → data.old_money, data.cost, data.building (working_level, next_level_points, working_finish);
        /// refused while the next level's mandatoryLevel ("type=>level") is not reached.</summary>
        public static object upgradeBuilding(Request r)
        {
            var b = FindBuilding(r);
            if (b == null) return Err("Unknown building", "404");
            int type = (int)b["building_type"], level = Math.Max((int)b["level"], (int)b["working_level"]);
            var next = Upgrade(r, type, level + 1);
            if (next == null) return Err("Building is at its last level", "400");
            if ((int)b["current_points"] < (int)b["next_level_points"]) return Err("Not enough clock points", "400");
            var need = ((string)next["mandatoryLevel"]).Split(new[] { "=>" }, StringSplitOptions.None);   // "type=>level"
            if (need.Length == 2 && (int?)b.Parent.FirstOrDefault(x => (string)x["building_type"] == need[0])?["level"] < int.Parse(need[1]))
                return Err("Building type " + need[0] + " must reach level " + need[1] + " first", "400");
            int money = (int)r.User["company"]["money"], cost = (int)next["money"];
            if (money < cost) return Err("Not enough money", "400");
            Book(r, -cost, "Building upgrade");
            var after = Upgrade(r, type, level + 2);
            b["working_level"] = level + 1;
            b["working_finish"] = Server.Now() + (int)next["time"];
            b["current_points"] = 0;
            b["next_level_points"] = after == null ? 0 : (int)after["clockPoints"];
            return Ok(new JObject { ["old_money"] = money, ["cost"] = cost, ["building"] = b }, "Upgrade started");
        }

        /// <summary>building_type, location_id → data.diamonds_used (DIAMONDS_PER_HOUR per started hour left); the upgrade ends now.</summary>
        public static object skipBuildingTime(Request r)
        {
            var b = FindBuilding(r);
            if (b == null) return Err("Unknown building", "404");
            int left = (int)b["working_finish"] - Server.Now();
            if (left <= 0) return Err("No upgrade in progress", "400");
            int used = (int)r.World["tables"]["DIAMONDS_PER_HOUR"] * (int)Math.Ceiling(left / 3600.0);
            if ((int)r.User["diamonds"] < used) return Err("Not enough diamonds", "400");
            r.User["diamonds"] = (int)r.User["diamonds"] - used;
            b["level"] = b["working_level"];
            b["working_finish"] = 0;
            return Ok(new JObject { ["diamonds_used"] = used });
        }

        static object Tax(Request r, int paid)
        {
            var c = r.User["company"];
            return Ok(new JObject { ["next_tax"] = (int)c["last_tax_paid"] + 7 * 86400, ["tax"] = (int?)c["weekly_tax"] ?? 0, ["paid"] = paid });
        }

        /// <summary>→ data.next_tax (a week after the last payment), data.tax, data.paid 0.</summary>
        public static object getWeeklyTax(Request r)
        {
            return Tax(r, 0);
        }

        /// <summary>→ the tax is paid now: money -= tax; data.paid.</summary>
        public static object payWeeklyTax(Request r)
        {
            var c = r.User["company"];
            int tax = (int?)c["weekly_tax"] ?? 0;
            if ((int)c["money"] < tax) return Err("Not enough money", "400");
            Book(r, -tax, "Weekly tax");
            c["last_tax_paid"] = Server.Now();
            return Tax(r, tax);
        }

        /// <summary>→ the next tax moves one day later; data.paid 0.</summary>
        public static object postponeWeeklyTax(Request r)
        {
            var c = r.User["company"];
            c["last_tax_paid"] = (int)c["last_tax_paid"] + 86400;
            return Tax(r, 0);
        }

        /// <summary>→ data.transactions of the player, newest first.</summary>
        public static object getMoneyTransactions(Request r)
        {
            return Ok(new JObject { ["transactions"] = new JArray(r.World["money_transactions"].Where(t => (int)t["user_id"] == (int)r.User["id"])
                .OrderByDescending(t => (int)t["date"]).Select(t => { var o = (JObject)t.DeepClone(); o.Remove("user_id"); return o; })) });
        }

        /// <summary>→ data.notifications of the player (id, notification, last_update, read), newest first; they are read afterwards.</summary>
        public static object getNotifications(Request r)
        {
            var mine = r.World["notifications"].Where(n => (int)n["user_id"] == (int)r.User["id"]).OrderByDescending(n => (int)n["time"]).ToList();
            var list = new JArray(mine.Select(n => new JObject { ["id"] = n["id"], ["notification"] = n["message"], ["last_update"] = n["time"], ["read"] = n["read"] }));
            foreach (var n in mine) n["read"] = 1;
            return Ok(new JObject { ["notifications"] = list });
        }
    }
}
