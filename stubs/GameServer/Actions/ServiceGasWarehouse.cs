// Stand-in for the game's server: service (repairs, part replacements, revisions), gas station (tanks, refuelling) and warehouse (storage, city and long-haul loads).
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        /// <summary>A part of the truck's catalogue model (its mechanic_parts), or null.</summary>
        static JObject ServicePart(Request r, JObject t)
        {
            var model = r.World["trucks"].First(m => (int)m["id"] == (int)t["truck_id"]);
            return JObject.Parse((string)model["mechanic_parts"])[r["part"]] as JObject;
        }

        /// <summary>Locks the truck and the mechanics (comma-separated ids) for that many minutes; reply with the truck's service fields.</summary>
        static object ServiceBlock(Request r, JObject t, string mechanicIds, int minutes, string reason, string part = null, JObject extra = null)
        {
            var co = r.User["company"];
            var ids = mechanicIds.Split(',');
            var mechanics = ids.Select(id => co["mechanics_list"].FirstOrDefault(m => (string)m["id"] == id)).ToList();
            if (mechanicIds == "" || mechanics.Contains(null))
                return Err("Unknown mechanic: " + mechanicIds, "404");
            int finish = Server.Now() + minutes * 60;
            foreach (var m in mechanics)
            {
                m["truck"] = t["id"]; m["blocked_finish"] = finish; m["blocked_reason"] = reason; m["other_mechanics_blocked"] = ids.Length;
            }
            if (part != null)
            {
                t["revision"] = string.Join("|", ((string)t["revision"]).Split('|').Select(p => p.Split('=')[0] == part ? part + "=5" : p));
                t["repairs"] = string.Join(",", ((string)t["repairs"]).Split(',').Where(p => p != "" && p != part));
            }
            t["blocked_finish"] = finish;
            t["blocked_reason"] = reason + "|" + ids.Length;
            var data = new JObject { ["revision"] = t["revision"], ["repairs"] = t["repairs"], ["blocked_finish"] = finish, ["blocked_reason"] = t["blocked_reason"] };
            if (extra != null) data.Merge(extra);
            return Ok(data, reason + " started");
        }

        /// <summary>truck_id, part, mechanics → the part repaired (level 5, out of repairs) for its reparable-price, truck and mechanics locked reparable-time minutes.</summary>
        public static object repairTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var p = ServicePart(r, t);
            if (p == null || (string)p["reparable"] != "true")
                return Err("This part cannot be repaired", "400");
            var co = r.User["company"];
            if ((int)co["money"] < (int)p["reparable-price"])
                return Err("Not enough money", "402");
            var reply = ServiceBlock(r, t, r["mechanics"], (int)p["reparable-time"], "Repair", r["part"]);
            if ((string)((JObject)reply)["status"] == "success") co["money"] = (int)co["money"] - (int)p["reparable-price"];
            return reply;
        }

        /// <summary>truck_id, part, quality (1 standard: replace-price, 2 superior: x1.75, 3 premium: price/50 diamonds), mechanics → as repairTruck, data.quality.</summary>
        public static object replacePartTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var p = ServicePart(r, t);
            if (p == null)
                return Err("Unknown part: " + r["part"], "404");
            int price = (int)p["replace-price"];
            var co = r.User["company"];
            string purse = r["quality"] == "3" ? "diamonds" : "money";
            var owner = purse == "diamonds" ? (JToken)r.User : co;
            int cost = r["quality"] == "3" ? price / 50 : r["quality"] == "2" ? (int)(price * 1.75) : price;
            if ((int)owner[purse] < cost)
                return Err(purse == "diamonds" ? "Not enough VTP" : "Not enough money", "402");
            var reply = ServiceBlock(r, t, r["mechanics"], (int)p["replace-time"], "Replace", r["part"], new JObject { ["quality"] = r["quality"] });
            if ((string)((JObject)reply)["status"] == "success") owner[purse] = (int)owner[purse] - cost;
            return reply;
        }

        /// <summary>truck_id, mechanic (comma-separated ids) → truck and mechanics locked revision_time[rating] minutes, next control in 30 days:
        /// data.next_control, data.mechanic_blocked_reason.</summary>
        public static object startRevision(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            int next = Server.Now() + 30 * 86400;
            var reply = (JObject)ServiceBlock(r, t, r["mechanic"], (int)r.World["tables"]["revision_time"][(int)t["rating"]], "Revision", null,
                new JObject { ["next_control"] = next, ["mechanic_blocked_reason"] = "Revision" });
            if ((string)reply["status"] == "success") t["next_control"] = next;
            return reply;
        }

        static JObject GasTanks(Request r)
        {
            return JObject.Parse((string)r.User["company"]["gas_tanks"]);
        }

        /// <summary>tanks ("t1,t3") → the tanks filled to their cap for the litres times the refuel_tanks_discounts tier: data.price, data.gas_tanks (JSON text).</summary>
        public static object refillTanks(Request r)
        {
            var co = r.User["company"];
            var tanks = GasTanks(r);
            var names = r["tanks"].Split(',');
            if (names.Any(n => tanks[n] == null))
                return Err("Unknown tank: " + r["tanks"], "404");
            int litres = names.Sum(n => (int)tanks[n]["cap"] - (int)tanks[n]["left"]);
            int tier = new[] { 3000, 10000, 20000, 30000, 40000 }.Count(bound => litres >= bound);
            int price = (int)Math.Round(litres * (double)r.World["tables"]["refuel_tanks_discounts"][tier]);
            if ((int)co["money"] < price)
                return Err("Not enough money", "402");
            foreach (var n in names) tanks[n]["left"] = tanks[n]["cap"];
            co["money"] = (int)co["money"] - price;
            co["gas_tanks"] = tanks.ToString(Formatting.None);
            return Ok(new JObject { ["price"] = price, ["gas_tanks"] = co["gas_tanks"] }, "Tanks refilled");
        }

        /// <summary>truck_id, gas_amount, fuel_pump ("t1".."t5") → the litres move from that tank into the truck: data.company_tanks.</summary>
        public static object refillTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var tanks = GasTanks(r);
            var pump = tanks[r["fuel_pump"]];
            if (pump == null)
                return Err("Unknown tank: " + r["fuel_pump"], "404");
            int amount = int.Parse(r["gas_amount"]);
            if ((int)pump["left"] < amount)
                return Err("Not enough fuel in this tank", "400");
            pump["left"] = (int)pump["left"] - amount;
            t["fuel_left"] = (int)t["fuel_left"] + amount;
            r.User["company"]["gas_tanks"] = tanks.ToString(Formatting.None);
            return Ok(new JObject { ["company_tanks"] = tanks }, "Truck refuelled");
        }

        static JArray Storage(Request r)
        {
            return (JArray)r.User["company"]["warehouse_storage"] ?? new JArray();
        }

        /// <summary>The cargo stored in the company's warehouse: data.cargos.</summary>
        public static object getWarehouseStorage(Request r)
        {
            return Ok(new JObject { ["cargos"] = Storage(r) });
        }

        static JToken CityDemand(Request r, string city, string company, string cargo)
        {
            return r.World["city_demands"].FirstOrDefault(d => (string)d["city"] == city && (string)d["company_id"] == company && (string)d["cargo_id"] == cargo);
        }

        /// <summary>city_id, company_id, cargo_id, distance → the city company's demand for that cargo: data.cargo, data.distance (the form's).</summary>
        public static object getCargoFromCity(Request r)
        {
            var d = CityDemand(r, r["city_id"], r["company_id"], r["cargo_id"]);
            if (d == null)
                return Err("No demand for this cargo in the city", "404");
            return Ok(new JObject { ["cargo"] = d, ["distance"] = int.Parse(r["distance"]) });
        }

        /// <summary>truck_id, driver_id, cargo_id, company_id → the city truck (size 7.5/12/18 takes city_trucks_weight/pal/volume[0..2]) loads from storage
        /// and leaves with the driver: data.truck, data.transport (the cargo left, or "delete" when used up).</summary>
        public static object loadCityTruck(Request r)
        {
            var co = r.User["company"];
            var t = GarageTruck(r);
            var d = GarageDriver(r);
            var s = Storage(r).FirstOrDefault(x => (string)x["company_id"] == r["company_id"] && (string)x["cargo_id"] == r["cargo_id"]);
            if (t == null || d == null || s == null)
                return Err("Unknown truck, driver or cargo", "404");
            int size = Array.IndexOf(new[] { 7.5, 12, 18 }, (double)t["size"]);
            if (size < 0)
                return Err("Not a city truck", "400");
            string type = (string)s["load_type"];
            string field = type == "p" ? "pal" : type == "v" ? "volume" : "weight";
            double q = (double)r.World["tables"][type == "p" ? "city_trucks_pal" : type == "v" ? "city_trucks_volume" : "city_trucks_weight"][size];
            double left = Math.Max(0, (double)s[field] - q);
            s[field] = field == "weight" ? (JToken)left : (int)left;
            var demand = CityDemand(r, (string)co["city_id"], r["company_id"], r["cargo_id"]);
            int distance = demand == null ? (int)s["distance"] : (int)demand["far_city"];
            t["driver1"] = d["id"]; t["transport_id"] = s["id"]; t["transport_cantity"] = q; t["transport_city"] = co["city_id"];
            t["transport_cargo"] = s["cargo_name"]; t["transport_type"] = type; t["transport_supplier_id"] = s["company_id"];
            t["route_destination"] = co["city_id"]; t["route_distance"] = distance; t["route_remaining"] = distance;
            d["truck"] = t["id"];
            JToken transport = new JObject { ["weight"] = s["weight"], ["pal"] = s["pal"], ["volume"] = s["volume"] };
            if (left <= 0)
            {
                s.Remove();
                transport = "delete";
            }
            return Ok(new JObject { ["truck"] = t, ["transport"] = transport }, "Truck sent");
        }

        /// <summary>city → the companies with demands there: data = [{company_id, company_name}].</summary>
        public static object getCompaniesFromCity(Request r)
        {
            return Ok(new JArray(r.World["city_demands"].Where(d => (string)d["city"] == r["city"]).GroupBy(d => (int)d["company_id"])
                .Select(g => new JObject { ["company_id"] = g.Key, ["company_name"] = g.First()["company_name"] })));
        }

        /// <summary>city, company_id → that company's demands there: data = [demand].</summary>
        public static object getDemandsFromCity(Request r)
        {
            return Ok(new JArray(r.World["city_demands"].Where(d => (string)d["city"] == r["city"] && (string)d["company_id"] == r["company_id"])));
        }

        /// <summary>city, company_id, cargo_id → the supplier of that cargo nearest the city: data.supplier {supplier, distance}, and
        /// data.distances from the supplier's city to the others.</summary>
        public static object getCloseSupplier(Request r)
        {
            int city = int.Parse(r["city"]);
            var s = r.World["suppliers"].Where(x => (string)x["cargo_id"] == r["cargo_id"]).OrderBy(x => RoadDistance(r, city, (int)x["city"])).FirstOrDefault();
            if (s == null)
                return Err("No supplier for this cargo", "404");
            int from = (int)s["city"];
            return Ok(new JObject
            {
                ["supplier"] = new JObject { ["supplier"] = s, ["distance"] = RoadDistance(r, city, from) },
                ["distances"] = new JArray(r.World["cities"].Where(c => (int)c["id"] != from).Select(c => new JObject { ["to"] = c["id"], ["distance"] = RoadDistance(r, from, (int)c["id"]) }))
            });
        }

        /// <summary>truck_id, transport_id → the truck drives to the supplier to load what its trailer holds (up to what is available):
        /// data.truck, data.load-max, data.load-available.</summary>
        public static object loadSupplierLongHaul(Request r)
        {
            var t = GarageTruck(r);
            var s = r.World["suppliers"].FirstOrDefault(x => (string)x["id"] == r["transport_id"]);
            if (t == null || s == null)
                return Err("Unknown truck or transport", "404");
            var l = r.User["company"]["trailers_list"].FirstOrDefault(x => (int)x["id"] == (int)t["trailer_id"]);
            if (l == null)
                return Err("The truck has no trailer", "400");
            string type = (string)s["load_type"];
            double q = Math.Min((double)s["available"], (double)l[type == "p" ? "europal" : type == "v" ? "volume" : "capacity"]);
            s["available"] = (double)s["available"] - q;
            int distance = RoadDistance(r, (int)t["city"], (int)s["city"]);
            t["transport_id"] = s["id"]; t["transport_cantity"] = q; t["transport_city"] = s["city"]; t["transport_cargo"] = s["cargo_name"];
            t["transport_type"] = type; t["transport_supplier_id"] = s["company_id"];
            t["route_destination"] = s["city"]; t["route_distance"] = distance; t["route_remaining"] = distance;
            return Ok(new JObject { ["truck"] = t, ["load-max"] = s["max"], ["load-available"] = s["available"] }, "Truck sent to the supplier");
        }
    }
}
