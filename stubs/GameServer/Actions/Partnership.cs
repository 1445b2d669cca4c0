// Stand-in for the game's server: partnerships (status, members, invitations and requests, season milestones, wildcards, settings, profiles).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static int PartMe(Request r) { return (int)r.User["id"]; }

        static JObject PartById(Request r, string id)
        {
            return (JObject)r.World["partnerships"].FirstOrDefault(p => (string)p["id"] == id);
        }

        /// <summary>The caller's partnership, or null.</summary>
        static JObject PartOf(Request r)
        {
            return (JObject)r.World["partnerships"].FirstOrDefault(p => PartEntry(p, "members", PartMe(r)) != null);
        }

        static JObject PartEntry(JToken p, string list, int userId)
        {
            return (JObject)p[list].FirstOrDefault(m => (int)m["user_id"] == userId);
        }

        static int PartUserId(Request r) { int id; return int.TryParse(r["user_id"], out id) ? id : 0; }

        /// <summary>An account as a row of the member, invitation and request lists.</summary>
        static JObject PartPerson(JObject u)
        {
            return new JObject { ["user_id"] = u["id"], ["username"] = u["username"], ["avatar"] = u["avatar"], ["level"] = (string)u["level"],
                ["current_score"] = u["current_score"], ["next_level"] = u["next_level"], ["trucks"] = u["company"]["trucks_list"].Count().ToString(),
                ["message"] = "", ["date"] = Server.Now() };
        }

        /// <summary>Moves an invitation/request row into the members with the given permissions.</summary>
        static void PartJoin(Request r, JObject p, JObject row, string perms)
        {
            if (row.Parent != null) row.Remove();
            row.Remove("message");
            row.Remove("date");
            row["nickname"] = ""; row["permissions"] = perms; row["score_contribution"] = 0; row["claims"] = new string('-', 15); row["cards"] = 0;
            ((JArray)p["members"]).Add(row);
            PartAccount(r, (int)row["user_id"], p, perms);
        }

        /// <summary>Keeps an account's part_id/part_name/part_perms (read at login) in step; p null clears them.</summary>
        static void PartAccount(Request r, int userId, JObject p, string perms)
        {
            var u = SocialUser(r, userId.ToString());
            if (u == null) return;
            u["part_id"] = p == null ? 0 : (int)p["id"];
            u["part_name"] = p == null ? "" : (string)p["name"];
            u["part_perms"] = p == null ? "" : perms;
        }

        static object NoPart() { return Err("You are not in a partnership", "404"); }

        /// <summary>data.you for a member; else data.invitations and data.requests of the caller.</summary>
        public static object getPartnershipStatus(Request r)
        {
            var p = PartOf(r);
            if (p != null)
            {
                var m = PartEntry(p, "members", PartMe(r));
                return Ok(new JObject { ["you"] = new JObject { ["part_id"] = p["id"], ["part_name"] = p["name"], ["permissions"] = m["permissions"],
                    ["nickname"] = m["nickname"], ["score_contribution"] = m["score_contribution"] } });
            }
            Func<string, JArray> mine = list => new JArray(r.World["partnerships"].Where(x => PartEntry(x, list, PartMe(r)) != null).Select(x => new JObject
                { ["part_id"] = x["id"], ["part_name"] = x["name"], ["user_id"] = PartMe(r), ["user_name"] = r.User["username"],
                  ["message"] = PartEntry(x, list, PartMe(r))["message"], ["date"] = PartEntry(x, list, PartMe(r))["date"] }));
            return Ok(new JObject { ["invitations"] = mine("invitations"), ["requests"] = mine("requests") });
        }

        /// <summary>part_name → a new partnership owned by the caller for partnership_price: data.partnership, data.permissions, data.price.</summary>
        public static object createNewPartnership(Request r)
        {
            var name = r["part_name"].Trim();
            int price = (int)r.World["partnership_price"];
            if (name == "")
                return Err("Enter a partnership name", "400");
            if (PartOf(r) != null)
                return Err("You are already in a partnership", "409");
            if (r.World["partnerships"].Any(x => string.Equals((string)x["name"], name, StringComparison.OrdinalIgnoreCase)))
                return Err("Partnership name already taken", "409");
            var co = r.User["company"];
            if ((long)co["money"] < price)
                return Err("Not enough money", "402");
            co["money"] = (long)co["money"] - price;
            var p = new JObject { ["id"] = NextId(r.World["partnerships"]), ["name"] = name, ["owner_id"] = PartMe(r),
                ["owner_name"] = r.User["username"], ["info"] = "", ["open_request"] = 1, ["current_score"] = 0, ["seassons_score"] = 0, ["members_limit"] = 10,
                ["wld1"] = 0, ["wld2"] = 0, ["wld3"] = 0, ["members"] = new JArray(), ["invitations"] = new JArray(), ["requests"] = new JArray() };
            ((JArray)r.World["partnerships"]).Add(p);
            PartJoin(r, p, PartPerson(r.User), "smw");
            return Ok(new JObject { ["partnership"] = new JObject { ["id"] = p["id"], ["name"] = name }, ["permissions"] = "smw", ["price"] = price }, "Partnership created");
        }

        static object DeleteOwn(Request r, string list)
        {
            var p = PartById(r, r["part_id"]);
            if (p == null)
                return Err("Unknown partnership: " + r["part_id"], "404");
            var row = PartEntry(p, list, PartMe(r));
            if (row == null)
                return Err(list == "requests" ? "No request to this partnership" : "No invitation from this partnership", "404");
            row.Remove();
            return Ok(null);
        }

        /// <summary>part_id → the caller's request to that partnership is withdrawn.</summary>
        public static object deleteOwnRequest(Request r) { return DeleteOwn(r, "requests"); }

        /// <summary>part_id → that partnership's invitation to the caller is turned down.</summary>
        public static object deleteOwnInvitation(Request r) { return DeleteOwn(r, "invitations"); }

        /// <summary>data.session_ending, data.partnership.current_score, data.member.claims, data.milestones ("1".."15": points), data.leaderboard.</summary>
        public static object getPartnershipMilestones(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var season = r.World["partnership_season"];
            var milestones = new JObject();
            int i = 1;
            foreach (var m in season["milestones"]) milestones[(i++).ToString()] = m["points"];
            return Ok(new JObject
            {
                ["session_ending"] = season["ending"],
                ["partnership"] = new JObject { ["id"] = p["id"], ["current_score"] = p["current_score"] },
                ["member"] = new JObject { ["claims"] = PartEntry(p, "members", PartMe(r))["claims"] },
                ["milestones"] = milestones,
                ["leaderboard"] = new JArray(r.World["partnerships"].OrderByDescending(x => (int)x["current_score"])
                    .Select(x => new JObject { ["id"] = x["id"], ["name"] = x["name"], ["current_score"] = x["current_score"] }))
            });
        }

        /// <summary>milestone (1-15) → its reward is applied to the caller: data.reward, data.value.</summary>
        public static object claimMilestone(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            int n;
            var all = r.World["partnership_season"]["milestones"];
            if (!int.TryParse(r["milestone"], out n) || n < 1 || n > all.Count())
                return Err("Unknown milestone: " + r["milestone"], "404");
            var member = PartEntry(p, "members", PartMe(r));
            var claims = ((string)member["claims"]).ToCharArray();
            if (claims[n - 1] != '0')
                return Err(claims[n - 1] == '1' ? "Reward already claimed" : "Reward not available", "409");
            claims[n - 1] = '1';
            member["claims"] = new string(claims);
            var m = all[n - 1];
            int value = (int)m["value"];
            var co = r.User["company"];
            switch ((string)m["reward"])
            {
                case "p_drivers": case "p_table":
                    var field = "premium_" + ((string)m["reward"]).Substring(2);
                    r.User[field] = Math.Max((int)r.User[field], Server.Now()) + value * 3600;
                    break;
                case "money": co["money"] = (long)co["money"] + value; break;
                case "sleep": foreach (var d in co["drivers_list"]) d["energy_left"] = 100; break;
                case "refill": foreach (var t in co["trucks_list"]) t["fuel_left"] = t["tank"]; break;
                case "forward":
                    foreach (var t in co["trucks_list"].Where(t => (int)t["route_destination"] > 0))
                        t["route_remaining"] = (double)t["route_remaining"] <= 250 ? 0.1 : (double)t["route_remaining"] - 250;
                    break;
            }
            return Ok(new JObject { ["reward"] = m["reward"], ["value"] = value }, "Reward claimed");
        }

        static object PartList(Request r, string list)
        {
            var p = PartOf(r);
            return p == null ? NoPart() : Ok(new JObject { ["members"] = p[list] });
        }

        /// <summary>data.members: the caller's partnership members.</summary>
        public static object getPartnershipMembers(Request r) { return PartList(r, "members"); }

        /// <summary>data.members: the players the partnership invited.</summary>
        public static object getPartnershipInvitations(Request r) { return PartList(r, "invitations"); }

        /// <summary>data.members: the players asking to join.</summary>
        public static object getPartnershipRequests(Request r) { return PartList(r, "requests"); }

        /// <summary>user (username) → an invitation from the caller's partnership.</summary>
        public static object inviteNewPartnershipMember(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var u = FindUser(r, r["user"]);
            if (u == null)
                return Err("Unknown player: " + r["user"], "404");
            if ((int)u["part_id"] != 0)
                return Err(u["username"] + " is already in a partnership", "409");
            if (PartEntry(p, "invitations", (int)u["id"]) != null)
                return Err(u["username"] + " is already invited", "409");
            ((JArray)p["invitations"]).Add(PartPerson(u));
            return Ok(null, "Invitation sent");
        }

        /// <summary>user_id, nickname, permissions → the member's settings.</summary>
        public static object changePartnershipMemberSettings(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var m = PartEntry(p, "members", PartUserId(r));
            if (m == null)
                return Err("Unknown member: " + r["user_id"], "404");
            m["nickname"] = r["nickname"];
            m["permissions"] = r["permissions"];
            PartAccount(r, (int)m["user_id"], p, r["permissions"]);
            return Ok(null);
        }

        /// <summary>user_id → the member leaves the partnership.</summary>
        public static object firePartnershipMember(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var m = PartEntry(p, "members", PartUserId(r));
            if (m == null)
                return Err("Unknown member: " + r["user_id"], "404");
            m.Remove();
            PartAccount(r, (int)m["user_id"], null, "");
            return Ok(null, "Member fired");
        }

        /// <summary>The caller leaves the partnership.</summary>
        public static object leaveThePartnership(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            PartEntry(p, "members", PartMe(r)).Remove();
            PartAccount(r, PartMe(r), null, "");
            return Ok(null);
        }

        static object PartRow(Request r, string list, bool accept)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var row = PartEntry(p, list, PartUserId(r));
            if (row == null)
                return Err("Unknown " + (list == "requests" ? "request: " : "invitation: ") + r["user_id"], "404");
            if (accept) PartJoin(r, p, row, "");
            else row.Remove();
            return Ok(null);
        }

        /// <summary>user_id → the player who asked joins as a member.</summary>
        public static object acceptPartnershipRequest(Request r) { return PartRow(r, "requests", true); }

        /// <summary>user_id → the player's request is turned down.</summary>
        public static object deletePartnershipRequest(Request r) { return PartRow(r, "requests", false); }

        /// <summary>user_id → the partnership's invitation to the player is withdrawn.</summary>
        public static object deletePartnershipInvitation(Request r) { return PartRow(r, "invitations", false); }

        /// <summary>data.partnership: name, info, open_request, owner_id.</summary>
        public static object getPartnershipSettings(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            return Ok(new JObject { ["partnership"] = new JObject { ["id"] = p["id"], ["name"] = p["name"], ["info"] = p["info"],
                ["open_request"] = p["open_request"], ["owner_id"] = p["owner_id"] } });
        }

        /// <summary>name, open_request, info → the partnership's settings.</summary>
        public static object changePartnershipSettings(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            if (r["name"].Trim() == "")
                return Err("Enter a partnership name", "400");
            p["name"] = r["name"].Trim();
            p["open_request"] = r["open_request"] == "0" ? 0 : 1;
            p["info"] = r["info"];
            foreach (var m in p["members"]) PartAccount(r, (int)m["user_id"], p, (string)m["permissions"]);
            return Ok(null);
        }

        /// <summary>The owner's partnership is deleted; its members are left without one.</summary>
        public static object deleteThePartnership(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            if ((int)p["owner_id"] != PartMe(r))
                return Err("Only the owner can delete the partnership", "403");
            foreach (var m in p["members"]) PartAccount(r, (int)m["user_id"], null, "");
            p.Remove();
            return Ok(null);
        }

        /// <summary>data.member.cards, data.partnership.wld1-3 (cards put in, or the finish time once active), data.wildcards (reward, time, cards).</summary>
        public static object getWildcards(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            return Ok(new JObject
            {
                ["member"] = new JObject { ["cards"] = PartEntry(p, "members", PartMe(r))["cards"] },
                ["partnership"] = new JObject { ["wld1"] = p["wld1"], ["wld2"] = p["wld2"], ["wld3"] = p["wld3"] },
                ["wildcards"] = r.World["partnership_wildcards"]
            });
        }

        static JToken Wildcard(Request r) { return r.World["partnership_wildcards"][r["wildcard"]]; }

        /// <summary>The partnership's field of the posted wildcard: its cards, or its finish time (1000 and above) while it runs; an ended one counts as empty.</summary>
        static string WildcardKey(Request r, JToken p)
        {
            var key = "wld" + r["wildcard"];
            if ((int)p[key] >= 1000 && (int)p[key] < Server.Now()) p[key] = 0;
            return key;
        }

        /// <summary>wildcard → the caller's cards go into it, up to its price: data.owncards, data.cards.</summary>
        public static object addCards(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var w = Wildcard(r);
            if (w == null)
                return Err("Unknown wildcard: " + r["wildcard"], "404");
            var member = PartEntry(p, "members", PartMe(r));
            var key = WildcardKey(r, p);
            int put = Math.Min((int)w["cards"] - (int)p[key], (int)member["cards"]);
            if ((int)p[key] >= 1000 || put <= 0)
                return Err("No cards to add", "409");
            p[key] = (int)p[key] + put;
            member["cards"] = (int)member["cards"] - put;
            return Ok(new JObject { ["owncards"] = member["cards"], ["cards"] = p[key] });
        }

        /// <summary>wildcard → a full wildcard runs for its time: data.time (finish).</summary>
        public static object activeWildcard(Request r)
        {
            var p = PartOf(r);
            if (p == null) return NoPart();
            var w = Wildcard(r);
            if (w == null)
                return Err("Unknown wildcard: " + r["wildcard"], "404");
            var key = WildcardKey(r, p);
            if ((int)p[key] >= 1000 || (int)p[key] < (int)w["cards"])
                return Err("The wildcard needs " + w["cards"] + " cards", "409");
            p[key] = Server.Now() + (int)w["time"];
            return Ok(new JObject { ["time"] = p[key] });
        }

        /// <summary>part_id → data.partnership, data.members, and data.invitation/data.request ("1"/"0") of the caller.</summary>
        public static object getPartnershipDetails(Request r)
        {
            var p = PartById(r, r["part_id"]);
            if (p == null)
                return Err("Unknown partnership: " + r["part_id"], "404");
            return Ok(new JObject
            {
                ["partnership"] = new JObject { ["id"] = p["id"], ["name"] = p["name"], ["owner_id"] = p["owner_id"], ["owner_name"] = p["owner_name"],
                    ["current_score"] = p["current_score"], ["members"] = p["members"].Count(), ["members_limit"] = p["members_limit"], ["info"] = p["info"],
                    ["open_request"] = p["open_request"] },
                ["members"] = p["members"],
                ["invitation"] = PartEntry(p, "invitations", PartMe(r)) != null ? "1" : "0",
                ["request"] = PartEntry(p, "requests", PartMe(r)) != null ? "1" : "0"
            });
        }

        /// <summary>part_id → the caller asks to join.</summary>
        public static object requestPartnership(Request r)
        {
            var p = PartById(r, r["part_id"]);
            if (p == null)
                return Err("Unknown partnership: " + r["part_id"], "404");
            if (PartOf(r) != null)
                return Err("You are already in a partnership", "409");
            if ((int)p["open_request"] == 0 || PartEntry(p, "requests", PartMe(r)) != null)
                return Err("No request possible", "409");
            ((JArray)p["requests"]).Add(PartPerson(r.User));
            return Ok(null, "Request sent");
        }

        /// <summary>part_id → the caller joins the partnership that invited them.</summary>
        public static object acceptPartnershipInvitation(Request r)
        {
            var p = PartById(r, r["part_id"]);
            if (p == null)
                return Err("Unknown partnership: " + r["part_id"], "404");
            var row = PartEntry(p, "invitations", PartMe(r));
            if (row == null)
                return Err("No invitation from this partnership", "404");
            if (PartOf(r) != null)
                return Err("You are already in a partnership", "409");
            PartJoin(r, p, row, "");
            return Ok(null);
        }
    }
}
