// Stand-in for the game's server: the social actions (chat, private messages, profiles, friends, bans, leaderboard, achievements, coffee house).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static JObject SocialUser(Request r, string id)
        {
            return (JObject)r.World["users"].FirstOrDefault(u => (string)u["id"] == id);
        }

        /// <summary>The friendship row between the player and user_id, or null.</summary>
        static JToken Friendship(Request r)
        {
            int me = (int)r.User["id"];
            return r.World["friends"].FirstOrDefault(f => (int)f["friend1"] == me && (string)f["friend2"] == r["user_id"] || (int)f["friend2"] == me && (string)f["friend1"] == r["user_id"]);
        }

        static JObject ChatMsg(JToken m)
        {
            return new JObject { ["id"] = m["id"], ["user_id"] = m["user_id"], ["user"] = m["username"], ["avatar"] = m["avatar"], ["message"] = m["message"], ["date"] = m["time"], ["premium"] = m["premium"] ?? 0 };
        }

        static JObject PMRow(Request r, JToken m)
        {
            JObject from = SocialUser(r, S(m["from"])), to = SocialUser(r, S(m["to"]));
            return new JObject { ["id"] = m["id"], ["sender_id"] = m["from"], ["sender_name"] = from["username"], ["sender_avatar"] = from["avatar"],
                ["receiver_id"] = m["to"], ["receiver_name"] = to["username"], ["receiver_avatar"] = to["avatar"], ["text"] = m["message"],
                ["conversation"] = string.Join("-", new[] { (int)m["from"], (int)m["to"] }.OrderBy(i => i)), ["time"] = m["time"], ["readed"] = m["read"] };
        }

        /// <summary>data.chat of the channel, newest first: the last `limit` messages, or those after from_id.</summary>
        public static object getChat(Request r)
        {
            var list = r.World["chat"].Where(m => S(m["channel"]) == r["channel"]).OrderByDescending(m => (int)m["id"]);
            var shown = r["from_id"] != "" ? list.Where(m => (int)m["id"] > int.Parse(r["from_id"])) : list.Take(int.Parse(r["limit"] == "" ? "30" : r["limit"]));
            return Ok(new JObject { ["chat"] = new JArray(shown.Select(ChatMsg)) });
        }

        /// <summary>Adds the player's message to the channel; data.chat holds it.</summary>
        public static object sendChat(Request r)
        {
            if (r["message"].Trim() == "") return Err("Write a message first");
            var m = new JObject { ["id"] = NextId(r.World["chat"]), ["channel"] = r["channel"], ["user_id"] = r.User["id"], ["username"] = r.User["username"],
                ["avatar"] = r.User["avatar"], ["time"] = Server.Now(), ["message"] = r["message"], ["premium"] = 0 };
            ((JArray)r.World["chat"]).Add(m);
            return Ok(new JObject { ["chat"] = new JArray(ChatMsg(m)) });
        }

        /// <summary>data.pm: the newest message of each conversation of the player, newest first.</summary>
        public static object getPMConversations(Request r)
        {
            int me = (int)r.User["id"];
            var last = r.World["pms"].Where(m => (int)m["from"] == me || (int)m["to"] == me).OrderByDescending(m => (int)m["id"])
                .GroupBy(m => (int)m["from"] == me ? (int)m["to"] : (int)m["from"]).Select(g => g.First());
            return Ok(new JObject { ["pm"] = new JArray(last.Select(m => PMRow(r, m))) });
        }

        /// <summary>data.pm: the messages between the player and other_user_id; those to the player become read.</summary>
        public static object getPMConversation(Request r)
        {
            var other = SocialUser(r, r["other_user_id"]);
            if (other == null) return Err("Unknown player");
            int me = (int)r.User["id"], you = (int)other["id"];
            var thread = r.World["pms"].Where(m => (int)m["from"] == me && (int)m["to"] == you || (int)m["from"] == you && (int)m["to"] == me).ToList();
            var rows = new JArray(thread.Select(m => PMRow(r, m)));
            foreach (var m in thread.Where(m => (int)m["to"] == me)) m["read"] = 1;
            return Ok(new JObject { ["pm"] = rows });
        }

        /// <summary>Sends message to the player named `to`; data.pm holds the sent message.</summary>
        public static object sendPM(Request r)
        {
            var to = (JObject)r.World["users"].FirstOrDefault(u => (string)u["username"] == r["to"]);
            if (to == null) return Err("Unknown player: " + r["to"]);
            if (r["message"].Trim() == "") return Err("Write a message first");
            var m = new JObject { ["id"] = NextId(r.World["pms"]), ["from"] = r.User["id"], ["to"] = to["id"], ["read"] = 0, ["time"] = Server.Now(), ["message"] = r["message"] };
            ((JArray)r.World["pms"]).Add(m);
            return Ok(new JObject { ["pm"] = new JArray(PMRow(r, m)) }, "Message sent");
        }

        /// <summary>data.profile of user_id (with its trucks) and data.friendship when the two have one.</summary>
        public static object getOtherProfile(Request r)
        {
            var u = SocialUser(r, r["user_id"]);
            if (u == null) return Err("Unknown player");
            var c = u["company"];
            var p = new JObject();
            foreach (var f in new[] { "username", "avatar", "level", "current_score", "next_level", "register_date",
                "ban_chat_time", "ban_chat_reason", "ban_user_time", "ban_user_reason" }) p[f] = u[f];
            foreach (var f in new[] { "company_name", "city_id", "reputation", "money", "total_km" }) p[f] = c[f];
            p["trucks_nr"] = c["trucks_list"].Count();
            p["drivers_nr"] = c["drivers_list"].Count();
            p["mechanics_nr"] = c["mechanics_list"]?.Count() ?? 0;
            p["trailers_nr"] = c["trailers_list"]?.Count() ?? 0;
            p["trucks"] = new JArray(c["trucks_list"].Select(t => new JObject { ["truck_id"] = t["truck_id"], ["plate"] = t["plate"], ["rating"] = t["rating"], ["year"] = t["year"], ["paint"] = t["paint"] }));
            var data = new JObject { ["profile"] = p };
            var f1 = Friendship(r);
            if (f1 != null) data["friendship"] = f1;
            return Ok(data);
        }

        public static object sendFriendRequest(Request r)
        {
            if (SocialUser(r, r["user_id"]) == null) return Err("Unknown player");
            if (Friendship(r) != null) return Err("You already have a friendship with this player");
            ((JArray)r.World["friends"]).Add(new JObject { ["id"] = NextId(r.World["friends"]), ["friend1"] = r.User["id"], ["friend2"] = int.Parse(r["user_id"]),
                ["sender"] = r.User["id"], ["accepted"] = 0 });
            return Ok(null, "Friend request sent");
        }

        public static object acceptFriendRequest(Request r)
        {
            var f = Friendship(r);
            if (f == null || (int)f["accepted"] == 1 || (int)f["sender"] == (int)r.User["id"]) return Err("No friend request from this player");
            f["accepted"] = 1;
            return Ok(null, "Friend request accepted");
        }

        /// <summary>Removes the friendship (request, invitation or friend) with user_id.</summary>
        public static object deleteFriendRequest(Request r)
        {
            var f = Friendship(r);
            if (f == null) return Err("No friendship with this player");
            f.Remove();
            return Ok(null);
        }

        /// <summary>Moderators (rank >= 2) ban user_id's chat or account for `time` hours; data.action/type echo it.</summary>
        public static object banUser(Request r)
        {
            var u = SocialUser(r, r["user_id"]);
            if (u == null) return Err("Unknown player");
            if ((int)r.User["rank"] < 2) return Err("Not allowed");
            string kind = r["ban_type"] == "chat" ? "chat" : r["ban_type"] == "account" ? "user" : null;
            if (kind == null) return Err("Unknown ban type");
            u["ban_" + kind + "_time"] = Server.Now() + int.Parse(r["time"]) * 3600;
            u["ban_" + kind + "_reason"] = r["reason"];
            return Ok(new JObject { ["action"] = "ban", ["type"] = r["ban_type"] });
        }

        public static object unbanUser(Request r)
        {
            var u = SocialUser(r, r["user_id"]);
            if (u == null) return Err("Unknown player");
            if ((int)r.User["rank"] < 2) return Err("Not allowed");
            string kind = r["ban_type"] == "chat" ? "chat" : r["ban_type"] == "account" ? "user" : null;
            if (kind == null) return Err("Unknown ban type");
            u["ban_" + kind + "_time"] = 0;
            return Ok(new JObject { ["action"] = "unban", ["type"] = r["ban_type"] });
        }

        /// <summary>data.leaderboard: page `page` of `entries` rows of players (level, money, reputation) or partnerships (part-*).</summary>
        public static object getLeaderboard(Request r)
        {
            int page = int.Parse(r["page"]), entries = int.Parse(r["entries"]);
            var users = r.World["users"];
            var parts = r.World["partnerships"] ?? new JArray();
            System.Collections.Generic.IEnumerable<JToken> rows;
            switch (r["type"])
            {
                case "level": rows = users.OrderByDescending(u => (int)u["level"]).ThenByDescending(u => (int)u["current_score"]); break;
                case "money": rows = users.OrderByDescending(u => (long)u["company"]["money"]); break;
                case "reputation": rows = users.OrderByDescending(u => (int)u["company"]["reputation"]); break;
                case "part-current": rows = parts.OrderByDescending(p => (int)p["current_score"]); break;
                case "part-seassons": rows = parts.OrderByDescending(p => (int)p["seassons_score"]); break;
                default: return Err("Unknown leaderboard: " + r["type"]);
            }
            var list = new JArray(rows.Skip((page - 1) * entries).Take(entries).Select(x => r["type"].StartsWith("part") ?
                new JObject { ["id"] = x["id"], ["name"] = x["name"], ["current_score"] = x["current_score"], ["seassons_score"] = x["seassons_score"] } :
                new JObject { ["user_id"] = x["id"], ["username"] = x["username"], ["avatar"] = x["avatar"], ["level"] = x["level"], ["current_score"] = x["current_score"],
                    ["next_level"] = x["next_level"], ["money"] = x["company"]["money"], ["reputation"] = x["company"]["reputation"] }));
            return Ok(new JObject { ["leaderboard"] = list, ["page"] = page, ["type"] = r["type"] });
        }

        /// <summary>data.achievements: current/next/level of the player's seven achievements.</summary>
        public static object getAchievements(Request r)
        {
            var a = (JObject)r.World["achievements"].FirstOrDefault(x => (int)x["user_id"] == (int)r.User["id"]);
            if (a == null) return Err("No achievements yet");
            var o = (JObject)a.DeepClone();
            o.Remove("user_id");
            return Ok(new JObject { ["achievements"] = o });
        }

        static JObject SeatRow(Request r, JToken s)
        {
            var v = SocialUser(r, S(s["visitor_id"]));
            var o = (JObject)s.DeepClone();
            o["visitor_name"] = v["username"];
            o["visitor_avatar"] = v["avatar"];
            return o;
        }

        /// <summary>data.friends (with both names and avatars), data.seats (visitors at the player's table not yet collected,
        /// and the player's own visits of the last 24 hours), data.all_coffees.</summary>
        public static object getFriendsAndSeats(Request r)
        {
            int me = (int)r.User["id"], now = Server.Now();
            var friends = r.World["friends"].Where(f => (int)f["friend1"] == me || (int)f["friend2"] == me).Select(f =>
            {
                var o = (JObject)f.DeepClone();
                JObject a = SocialUser(r, S(f["friend1"])), b = SocialUser(r, S(f["friend2"]));
                o["friend1_name"] = a["username"]; o["friend1_avatar"] = a["avatar"];
                o["friend2_name"] = b["username"]; o["friend2_avatar"] = b["avatar"];
                return o;
            });
            var seats = r.World["seats"].Where(s => (int)s["host"] == me && (int)s["collected"] == 0 || (int)s["visitor_id"] == me && now - (int)s["time"] < 86400);
            return Ok(new JObject { ["friends"] = new JArray(friends), ["seats"] = new JArray(seats.Select(s => SeatRow(r, s))), ["all_coffees"] = r.User["all_coffees"] });
        }

        /// <summary>Collects the coffees of the player's table: its seats become collected; data.coffees is the new total.</summary>
        public static object collectCoffees(Request r)
        {
            var mine = r.World["seats"].Where(s => (int)s["host"] == (int)r.User["id"] && (int)s["collected"] == 0).ToList();
            if (mine.Count == 0) return Err("No coffees to collect");
            foreach (var s in mine) s["collected"] = 1;
            r.User["all_coffees"] = (int)r.User["all_coffees"] + mine.Count;
            return Ok(new JObject { ["coffees"] = r.User["all_coffees"] });
        }

        /// <summary>The player takes a seat at friend user_id's table.</summary>
        public static object visitCoffeeHouse(Request r)
        {
            var f = Friendship(r);
            if (f == null || (int)f["accepted"] != 1) return Err("You can visit only your friends");
            ((JArray)r.World["seats"]).Add(new JObject { ["id"] = NextId(r.World["seats"]), ["host"] = int.Parse(r["user_id"]), ["visitor_id"] = r.User["id"],
                ["collected"] = 0, ["time"] = Server.Now() });
            return Ok(null, "Coffee served");
        }
    }
}
