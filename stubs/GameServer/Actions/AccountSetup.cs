// Stand-in for the game's server: account and company setup (company name and city, settings, reset, avatar).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        /// <summary>company_name → success when it is given and no other company has it.</summary>
        public static object checkCompanyName(Request r)
        {
            if (r["company_name"].Trim() == "")
                return Err("Company name is required", "400");
            if (r.World["users"].Any(u => u != r.User && string.Equals((string)u["company"]["company_name"], r["company_name"], StringComparison.OrdinalIgnoreCase)))
                return Err("Company name already taken", "409");
            return Ok(null);
        }

        /// <summary>company_name, city_id → first setup (no location yet): the seed's new_location, data.user and vtp 0;
        /// else a move for the seed's change_company_vtp: idle trucks follow, data.company_name, data.city_id, data.vtp.</summary>
        public static object setCompany(Request r)
        {
            var city = r.World["cities"].FirstOrDefault(c => (string)c["id"] == r["city_id"]);
            if (city == null)
                return Err("Unknown city: " + r["city_id"], "404");
            if (r["company_name"].Trim() == "")
                return Err("Company name is required", "400");
            var u = r.User;
            var co = u["company"];
            int vtp = 0;
            if (((JArray)co["location"]).Count == 0)
                co["location"] = new JArray(r.World["new_location"].DeepClone());
            else
            {
                vtp = (int)r.World["change_company_vtp"];
                if ((int)u["diamonds"] < vtp)
                    return Err("Not enough VTP to move the headquarter", "close");
                u["diamonds"] = (int)u["diamonds"] - vtp;
                foreach (var t in co["trucks_list"].Where(t => (int)t["city"] == (int)co["city_id"] && (int)t["transport_id"] == 0 && (int)t["route_destination"] == 0))
                    t["city"] = city["id"];
            }
            co["company_name"] = r["company_name"];
            co["city_id"] = city["id"];
            return Ok(new JObject { ["vtp"] = vtp, ["company_name"] = co["company_name"], ["city_id"] = co["city_id"], ["user"] = WorldUser(u) });
        }

        /// <summary>email[, current_pass, new_pass, new_pass2] → e-mail (and password) changed; a first e-mail gives 10 diamonds.</summary>
        public static object changeSettings(Request r)
        {
            if (r["email"] == "")
                return Err("E-mail is required", "400");
            if (r["new_pass"] != "" || r["current_pass"] != "")
            {
                if (r["current_pass"] != (string)r.User["password"])
                    return Err("Wrong password", "401");
                if (r["new_pass"] != r["new_pass2"])
                    return Err("Passwords do not match", "400");
                r.User["password"] = r["new_pass"];
            }
            if (!((string)r.User["email"]).Contains("@"))
                r.User["diamonds"] = (int)r.User["diamonds"] + 10;   // a first e-mail, as saveEmail counts it
            r.User["email"] = r["email"];
            return Ok(null);
        }

        /// <summary>reset_pass → the player's world state starts again from the seed's new_user.</summary>
        public static object resetAccount(Request r)
        {
            if (r["reset_pass"] != (string)r.User["password"])
                return Err("Wrong password", "401");
            foreach (var f in worldUserFields.Except(new[] { "id", "username", "avatar" }))
                r.User[f] = r.World["new_user"][f].DeepClone();
            return Ok(null);
        }

        /// <summary>avatar → the player's avatar set.</summary>
        public static object changeAvatar(Request r)
        {
            if (r["avatar"] == "")
                return Err("No avatar chosen", "400");
            r.User["avatar"] = r["avatar"];
            return Ok(null);
        }
    }
}
