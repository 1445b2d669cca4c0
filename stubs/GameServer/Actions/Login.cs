// Stand-in for the game's server: the Login scene's actions (login, registration, quick account, entering a world).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static readonly string[] worldUserFields = { "id", "username", "avatar", "clock", "level", "current_score", "next_level", "total_score",
            "premium_visible", "premium_table", "premium_speed", "premium_drivers", "part_id", "part_name", "part_perms",
            "last_truck", "last_driver", "last_mechanic", "tutorial", "rated_game", "bonus_truck", "company" };

        static JObject FindUser(Request r, string username)
        {
            return (JObject)r.World["users"].FirstOrDefault(u => string.Equals((string)u["username"], username, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The player's state in a world, as UserDB.storeWorldJson reads it under data.user.</summary>
        public static JObject WorldUser(JObject u)
        {
            var o = new JObject();
            foreach (var f in worldUserFields) o[f] = u[f];
            return o;
        }

        static JObject NewUser(Request r, string username, string email, string password)
        {
            var u = (JObject)r.World["new_user"].DeepClone();
            u["id"] = r.World["users"].Max(x => (int)x["id"]) + 1;
            u["username"] = username;
            u["email"] = email;
            u["password"] = password;
            u["RUNNING_TOKEN"] = Guid.NewGuid().ToString("N");
            u["last_online"] = Server.Now();
            ((JArray)r.World["users"]).Add(u);
            return u;
        }

        /// <summary>user, pass → data.user (account and session token) and data.worlds.all.</summary>
        public static object login(Request r)
        {
            var u = FindUser(r, r["user"]);
            if (u == null || (string)u["password"] != r["pass"])
                return Err("Wrong username or password", "401");
            if ((string)u["RUNNING_TOKEN"] == "") u["RUNNING_TOKEN"] = Guid.NewGuid().ToString("N");
            u["last_online"] = Server.Now();
            return Ok(new JObject
            {
                ["user"] = new JObject { ["id"] = u["id"], ["RUNNING_TOKEN"] = u["RUNNING_TOKEN"], ["username"] = u["username"], ["email"] = u["email"],
                    ["avatar"] = u["avatar"], ["rank"] = u["rank"], ["diamonds"] = u["diamonds"] },
                ["worlds"] = new JObject { ["all"] = r.World["worlds"] },
                ["should_update"] = r.World["should_update"]
            });
        }

        /// <summary>user, email, pass, pass2 → a new account from the seed's new_user.</summary>
        public static object register(Request r)
        {
            if (r["user"].Length < 2 || r["pass"] == "" || r["email"] == "")
                return Err("Username, email and password are required", "400");
            if (r["pass"] != r["pass2"])
                return Err("Passwords do not match", "400");
            if (FindUser(r, r["user"]) != null)
                return Err("Username already taken", "409");
            return Ok(new JObject { ["user_id"] = NewUser(r, r["user"], r["email"], r["pass"])["id"] }, "Account created");
        }

        /// <summary>username → success when it is free.</summary>
        public static object checkUsername(Request r)
        {
            if (r["username"].Length < 2)
                return Err("Username too short", "400");
            if (FindUser(r, r["username"]) != null)
                return Err("Username already taken", "409");
            return Ok(null);
        }

        /// <summary>username[, password, confirm_password] → a new account; without a password it is "AUTOPASS".</summary>
        public static object fastRegister(Request r)
        {
            if (r["username"].Length < 2)
                return Err("Username too short", "400");
            if (r["password"] != r["confirm_password"])
                return Err("Passwords do not match", "400");
            if (FindUser(r, r["username"]) != null)
                return Err("Username already taken", "409");
            return Ok(new JObject { ["user_id"] = NewUser(r, r["username"], "", r["password"] == "" ? "AUTOPASS" : r["password"])["id"] }, "Account created");
        }

        /// <summary>Everything entering a world needs: data.user, data.cities, data.buildings, data.trucks, data.trailers, data.tables, data.time.</summary>
        public static object getWorld(Request r)
        {
            return Ok(new JObject
            {
                ["user"] = WorldUser(r.User),
                ["cities"] = r.World["cities"],
                ["buildings"] = r.World["buildings"],
                ["trucks"] = r.World["trucks"],
                ["trailers"] = r.World["trailers"],
                ["tables"] = r.World["tables"],
                ["time"] = Server.Now()
            });
        }
    }
}
