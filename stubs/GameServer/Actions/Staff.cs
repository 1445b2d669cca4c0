// Stand-in for the game's server: staff (drivers and mechanics on offer, hiring, firing, skipping blocks, training).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static JObject StaffMechanic(Request r)
        {
            return (JObject)r.User["company"]["mechanics_list"].FirstOrDefault(m => (string)m["id"] == r["mechanic_id"]);
        }

        /// <summary>A new driver (or mechanic) of the company from an offer or the VTP form; reply with data = the hire, block_more.</summary>
        static object Hire(Request r, bool driver, JToken from, int blockMore, string message)
        {
            var co = r.User["company"];
            var list = driver ? "drivers_list" : "mechanics_list";
            var h = new JObject { ["id"] = NextId(r, list), ["code"] = from["code"] ?? 0, ["photo"] = from["photo"], ["truck"] = 0, ["name"] = from["name"],
                ["gender"] = from["gender"], ["rating"] = from["rating"], ["clocks"] = 0, ["wage"] = from["wage"], ["blocked_reason"] = "", ["blocked_finish"] = 0 };
            if (driver)
            {
                h["km"] = 0; h["fragile_license"] = 0; h["danger_license"] = 0; h["oversized_license"] = 0; h["energy_left"] = 100;
                co["drivers"] = (int)co["drivers"] + 1;
            }
            else
            {
                h["hours"] = 0; h["other_mechanics_blocked"] = 0;
            }
            ((JArray)co[list]).Add(h);
            if (blockMore == 1) r.User[driver ? "last_driver" : "last_mechanic"] = Server.Now();
            var reply = (JObject)Ok(h, message);
            reply["block_more"] = blockMore.ToString();
            return reply;
        }

        static object HireOffer(Request r, string offers, string code, bool driver)
        {
            var o = r.World[offers].FirstOrDefault(x => (string)x["code"] == code);
            if (o == null)
                return Err("Unknown " + (driver ? "driver: " : "mechanic: ") + code, "404");
            o.Remove();
            return Hire(r, driver, o, (int)o["block_more"], driver ? "Driver hired" : "Mechanic hired");
        }

        /// <summary>rating 2-5, gender, name → a hire paid with driver_vtp/mechanic_vtp[rating - 2] diamonds, wage from the wages table.</summary>
        static object HireVTP(Request r, bool driver)
        {
            int rating;
            if (!int.TryParse(r["rating"], out rating) || rating < 2 || rating > 5 || (r["gender"] != "male" && r["gender"] != "female"))
                return Err("Choose gender and rating", "400");
            int vtp = (int)r.World["tables"][driver ? "driver_vtp" : "mechanic_vtp"][rating - 2];
            if ((int)r.User["diamonds"] < vtp)
                return Err("Not enough VTP", "402");
            r.User["diamonds"] = (int)r.User["diamonds"] - vtp;
            var from = new JObject { ["photo"] = 1, ["name"] = r["name"].Trim(), ["gender"] = r["gender"], ["rating"] = rating,
                ["wage"] = r.World["tables"][driver ? "driver_wages" : "mechanic_wages"][rating - 1] };
            return Hire(r, driver, from, 0, driver ? "Driver hired" : "Mechanic hired");
        }

        /// <summary>clocks → the player's clock points go to the driver or mechanic: data.clocks.</summary>
        static object AddClockPoints(Request r, JToken who)
        {
            int clocks;
            if (!int.TryParse(r["clocks"], out clocks) || clocks < 1)
                return Err("Invalid clock points", "400");
            if ((int)r.User["clock"] < clocks)
                return Err("Not enough clock points", "402");
            r.User["clock"] = (int)r.User["clock"] - clocks;
            who["clocks"] = (int)who["clocks"] + clocks;
            return Ok(new JObject { ["clocks"] = clocks });
        }

        /// <summary>The training costs clocks and money, then the driver or mechanic waits TRAINING_TIME.</summary>
        static string Train(Request r, JToken who, int clocks, int price, string reason)
        {
            var co = r.User["company"];
            if ((int)who["clocks"] < clocks)
                return "Needs " + clocks + " clock points";
            if ((int)co["money"] < price)
                return "Not enough money";
            co["money"] = (int)co["money"] - price;
            who["clocks"] = (int)who["clocks"] - clocks;
            who["blocked_finish"] = Server.Now() + (int)r.World["tables"]["TRAINING_TIME"];
            who["blocked_reason"] = reason;
            return null;
        }

        /// <summary>→ data.drivers: the seed's drivers_offer.</summary>
        public static object getDriversList(Request r)
        {
            return Ok(new JObject { ["drivers"] = r.World["drivers_offer"] });
        }

        /// <summary>driver (offer code) → the offer becomes the company's driver: data = the driver, block_more.</summary>
        public static object hireDriver(Request r)
        {
            return HireOffer(r, "drivers_offer", r["driver"], true);
        }

        /// <summary>→ data.mechanics: the seed's mechanics_offer.</summary>
        public static object getMechanicsList(Request r)
        {
            return Ok(new JObject { ["mechanics"] = r.World["mechanics_offer"] });
        }

        /// <summary>mechanic (offer code) → the offer becomes the company's mechanic: data = the mechanic, block_more.</summary>
        public static object hireMechanic(Request r)
        {
            return HireOffer(r, "mechanics_offer", r["mechanic"], false);
        }

        public static object hireDriverVTP(Request r)
        {
            return HireVTP(r, true);
        }

        public static object hireMechanicVTP(Request r)
        {
            return HireVTP(r, false);
        }

        /// <summary>driver_id → the driver leaves the company and its truck.</summary>
        public static object fireDriver(Request r)
        {
            var d = GarageDriver(r);
            if (d == null)
                return Err("Unknown driver: " + r["driver_id"], "404");
            var co = r.User["company"];
            foreach (var t in co["trucks_list"])
                foreach (var seat in new[] { "driver1", "driver2" })
                    if ((int)t[seat] == (int)d["id"]) t[seat] = 0;
            d.Remove();
            co["drivers"] = (int)co["drivers"] - 1;
            return Ok(null, "Driver fired");
        }

        /// <summary>mechanic_id → the mechanic leaves the company.</summary>
        public static object fireMechanic(Request r)
        {
            var m = StaffMechanic(r);
            if (m == null)
                return Err("Unknown mechanic: " + r["mechanic_id"], "404");
            m.Remove();
            return Ok(null, "Mechanic fired");
        }

        /// <summary>mechanic_id → the block ends for diamonds (times other_mechanics_blocked), with every mechanic of its truck and the truck: data.diamonds_used.</summary>
        public static object skipMechanicTime(Request r)
        {
            var m = StaffMechanic(r);
            if (m == null)
                return Err("Unknown mechanic: " + r["mechanic_id"], "404");
            if ((int)m["blocked_finish"] <= Server.Now())
                return Err("Nothing to wait for", "400");
            int used = SkipDiamonds(r, m) * Math.Max(1, (int)m["other_mechanics_blocked"]);
            if ((int)r.User["diamonds"] < used)
                return Err("Not enough VTP", "402");
            var co = r.User["company"];
            int truck = (int)m["truck"];
            foreach (var x in co["mechanics_list"].Where(x => x == m || (truck > 0 && (int)x["truck"] == truck)))
            {
                x["truck"] = 0; x["blocked_finish"] = 0; x["blocked_reason"] = ""; x["other_mechanics_blocked"] = 0;
            }
            foreach (var t in co["trucks_list"].Where(t => truck > 0 && (int)t["id"] == truck))
            {
                t["blocked_finish"] = 0; t["blocked_reason"] = "";
            }
            r.User["diamonds"] = (int)r.User["diamonds"] - used;
            return Ok(new JObject { ["diamonds_used"] = used });
        }

        /// <summary>driver_id, clocks → data.clocks.</summary>
        public static object addDriverClockPoints(Request r)
        {
            var d = GarageDriver(r);
            return d == null ? Err("Unknown driver: " + r["driver_id"], "404") : AddClockPoints(r, d);
        }

        /// <summary>mechanic_id, clocks → data.clocks.</summary>
        public static object addMechanicClockPoints(Request r)
        {
            var m = StaffMechanic(r);
            return m == null ? Err("Unknown mechanic: " + r["mechanic_id"], "404") : AddClockPoints(r, m);
        }

        /// <summary>driver_id → rating + 1 for rating_clocks/rating_price[rating - 1], wage from driver_wages: data.driver-clocks, wage, blocked_finish, blocked_reason.</summary>
        public static object upgradeDriver(Request r)
        {
            var d = GarageDriver(r);
            if (d == null)
                return Err("Unknown driver: " + r["driver_id"], "404");
            int rating = (int)d["rating"];
            if (rating >= 5)
                return Err("The driver has the highest rating", "400");
            var error = Train(r, d, (int)r.World["tables"]["rating_clocks"][rating - 1], (int)r.World["tables"]["rating_price"][rating - 1], "Training");
            if (error != null)
                return Err(error, "402");
            d["rating"] = rating + 1;
            d["wage"] = r.World["tables"]["driver_wages"][rating];
            return Ok(new JObject { ["driver-clocks"] = d["clocks"], ["wage"] = d["wage"], ["blocked_finish"] = d["blocked_finish"], ["blocked_reason"] = d["blocked_reason"] }, "Driver trained");
        }

        /// <summary>mechanic_id → rating + 1 as for drivers, wage from mechanic_wages: data.mechanic-clocks, wage, blocked_finish, blocked_reason.</summary>
        public static object upgradeMechanic(Request r)
        {
            var m = StaffMechanic(r);
            if (m == null)
                return Err("Unknown mechanic: " + r["mechanic_id"], "404");
            int rating = (int)m["rating"];
            if (rating >= 5)
                return Err("The mechanic has the highest rating", "400");
            var error = Train(r, m, (int)r.World["tables"]["rating_clocks"][rating - 1], (int)r.World["tables"]["rating_price"][rating - 1], "Training");
            if (error != null)
                return Err(error, "402");
            m["rating"] = rating + 1;
            m["wage"] = r.World["tables"]["mechanic_wages"][rating];
            return Ok(new JObject { ["mechanic-clocks"] = m["clocks"], ["wage"] = m["wage"], ["blocked_finish"] = m["blocked_finish"], ["blocked_reason"] = m["blocked_reason"] }, "Mechanic trained");
        }

        /// <summary>driver_id, license fragile|danger|oversized → the licence for licenses_clocks/licenses_price: data.used-clocks, blocked_finish, blocked_reason, license.</summary>
        public static object getDriverLicense(Request r)
        {
            var d = GarageDriver(r);
            if (d == null)
                return Err("Unknown driver: " + r["driver_id"], "404");
            int i = Array.IndexOf(new[] { "fragile", "danger", "oversized" }, r["license"]);
            if (i < 0)
                return Err("Unknown license: " + r["license"], "404");
            if ((int)d[r["license"] + "_license"] == 1)
                return Err("The driver has this license", "400");
            int clocks = (int)r.World["tables"]["licenses_clocks"][i];
            var error = Train(r, d, clocks, (int)r.World["tables"]["licenses_price"][i], "License");
            if (error != null)
                return Err(error, "402");
            d[r["license"] + "_license"] = 1;
            return Ok(new JObject { ["used-clocks"] = clocks, ["blocked_finish"] = d["blocked_finish"], ["blocked_reason"] = d["blocked_reason"], ["license"] = r["license"] }, "License obtained");
        }
    }
}
