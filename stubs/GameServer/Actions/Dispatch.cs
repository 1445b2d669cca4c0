// Stand-in for the game's server: dispatch (driving style, routes, drivers, repairs, transport offers, loading and unloading).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        /// <summary>The company's trucks named in the comma-separated "trucks" field, or null if one is unknown.</summary>
        static List<JObject> DispatchTrucks(Request r)
        {
            var list = r.User["company"]["trucks_list"];
            var trucks = r["trucks"].Split(',').Select(id => (JObject)list.FirstOrDefault(t => (string)t["id"] == id.Trim())).ToList();
            return trucks.Contains(null) ? null : trucks;
        }

        /// <summary>Road distance between two cities from the seed's distances table, 0 if none.</summary>
        static int RoadDistance(Request r, int from, int to)
        {
            var d = r.World["distances"].FirstOrDefault(x => (int)x["from"] == from && (int)x["to"] == to || (int)x["from"] == to && (int)x["to"] == from);
            return d == null ? 0 : (int)d["distance"];
        }

        /// <summary>truck_id → the truck is repaired in the service: damage and repairs cleared, full revision, blocked for revision_time[0] minutes,
        /// next control in 30 days: data.blocked_finish, blocked_reason, revision, next_control.</summary>
        public static object emergencyRepairTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            t["damaged"] = "";
            t["repairs"] = "";
            t["revision"] = "engine=5|gearbox=5|brakes=5|tyres=5|suspension=5";
            t["blocked_finish"] = Server.Now() + (int)r.World["tables"]["revision_time"][0] * 60;
            t["blocked_reason"] = "Emergency service";
            t["next_control"] = Server.Now() + 30 * 86400;
            return Ok(new JObject { ["blocked_finish"] = t["blocked_finish"], ["blocked_reason"] = t["blocked_reason"], ["revision"] = t["revision"], ["next_control"] = t["next_control"] });
        }

        /// <summary>trucks, driving_style (0 stops) → each truck drives in that style: data.driving_style.</summary>
        public static object drivingStyle(Request r)
        {
            var trucks = DispatchTrucks(r);
            if (trucks == null)
                return Err("Unknown truck: " + r["trucks"], "404");
            if (!int.TryParse(r["driving_style"], out int style) || style < 0 || style > 4)
                return Err("Unknown driving style: " + r["driving_style"], "400");
            foreach (var t in trucks) t["driving_style"] = style;
            return Ok(new JObject { ["driving_style"] = style });
        }

        /// <summary>trucks → each truck on a route turns back: city and destination swapped, remaining = distance - remaining.</summary>
        public static object reverseRoute(Request r)
        {
            var trucks = DispatchTrucks(r);
            if (trucks == null)
                return Err("Unknown truck: " + r["trucks"], "404");
            if (trucks.Any(t => (int)t["route_destination"] == 0))
                return Err("The truck is not on a route", "400");
            foreach (var t in trucks)
            {
                var city = t["city"];
                t["city"] = t["route_destination"];
                t["route_destination"] = city;
                t["route_remaining"] = (double)t["route_distance"] - (double)t["route_remaining"];
            }
            return Ok(null, "Route reversed");
        }

        /// <summary>trucks → each truck's first and second driver change seats.</summary>
        public static object switchDrivers(Request r)
        {
            var trucks = DispatchTrucks(r);
            if (trucks == null)
                return Err("Unknown truck: " + r["trucks"], "404");
            if (trucks.Any(t => (int)t["driver2"] == 0))
                return Err("The truck has no second driver", "400");
            foreach (var t in trucks)
            {
                var d = t["driver1"];
                t["driver1"] = t["driver2"];
                t["driver2"] = d;
            }
            return Ok(null, "Drivers switched");
        }

        /// <summary>trucks → each loaded truck delivers its cargo: the revenues go to the company, the experience shown on the unload panel
        /// (tonnes, x2.5 for volume/pallets, + 1 per 100 km) to the player: data.money, data.total_exp, data.exp (current_score, level, next_level, total_score).</summary>
        public static object unloadTruck(Request r)
        {
            var trucks = DispatchTrucks(r);
            if (trucks == null)
                return Err("Unknown truck: " + r["trucks"], "404");
            if (trucks.Any(t => (string)t["transport_cargo"] == ""))
                return Err("The truck has no cargo", "400");
            int money = 0, exp = 0;
            foreach (var t in trucks)
            {
                var type = (string)t["transport_type"];
                money += (int)t["transport_revenue"];
                exp += (int)Math.Ceiling((double)t["transport_weight"] * (type == "v" || type == "p" ? 2.5 : 1) + Math.Floor((double)t["transport_load_distance"] / 100));
                t["transport_id"] = 0; t["transport_cargo"] = ""; t["transport_type"] = ""; t["transport_cantity"] = 0; t["transport_weight"] = 0;
                t["transport_revenue"] = 0; t["transport_city"] = 0; t["transport_damage"] = 0;
            }
            var u = r.User;
            u["company"]["money"] = (int)u["company"]["money"] + money;
            u["current_score"] = (int)u["current_score"] + exp;
            u["total_score"] = (int)u["total_score"] + exp;
            return Ok(new JObject
            {
                ["money"] = money, ["total_exp"] = exp,
                ["exp"] = new JObject { ["current_score"] = u["current_score"], ["level"] = u["level"], ["next_level"] = u["next_level"], ["total_score"] = u["total_score"] }
            }, "Cargo delivered");
        }

        /// <summary>from, max_distance → data.distances: {to, distance} of the seed's road distances from that city within max_distance.</summary>
        public static object getDistances(Request r)
        {
            if (!r.World["cities"].Any(c => (string)c["id"] == r["from"]))
                return Err("Unknown city: " + r["from"], "404");
            int from = int.Parse(r["from"]), max = int.TryParse(r["max_distance"], out int m) ? m : int.MaxValue;
            return Ok(new JObject
            {
                ["distances"] = new JArray(r.World["cities"].Select(c => (int)c["id"]).Where(to => to != from)
                    .Select(to => new { to, distance = RoadDistance(r, from, to) }).Where(d => d.distance > 0 && d.distance <= max)
                    .Select(d => new JObject { ["to"] = d.to, ["distance"] = d.distance }))
            });
        }

        /// <summary>trucks, city_to → each truck sets off from its city: route_destination, route_distance and route_remaining (the road distance);
        /// data.truck holds them.</summary>
        public static object startRoute(Request r)
        {
            var trucks = DispatchTrucks(r);
            if (trucks == null)
                return Err("Unknown truck: " + r["trucks"], "404");
            int to = int.TryParse(r["city_to"], out int c) ? c : 0, distance = trucks.Select(t => RoadDistance(r, (int)t["city"], to)).Min();
            if (distance == 0)
                return Err("Choose a destination city", "400");
            foreach (var t in trucks)
            {
                t["route_destination"] = to;
                t["route_distance"] = distance;
                t["route_remaining"] = distance;
            }
            return Ok(new JObject { ["truck"] = new JObject { ["route_destination"] = to, ["route_distance"] = distance, ["route_remaining"] = distance } }, "Route started");
        }

        /// <summary>city_from → data.transports: the seed's transport offers from that city.</summary>
        public static object getTransports(Request r)
        {
            return Ok(new JObject { ["transports"] = new JArray(r.World["transports"].Where(t => (string)t["from_id"] == r["city_from"])) });
        }

        /// <summary>trucks, transport_id → each truck loads what its trailer holds of the offer (capacity/volume/europal by load type, at most
        /// what is left), revenue as the offer card shows it (distance / 100 x price x quantity), and sets off to the offer's city:
        /// data.truck.{id} with the transport and route fields.</summary>
        public static object loadTruck(Request r)
        {
            var trucks = DispatchTrucks(r);
            var offer = r.World["transports"].FirstOrDefault(t => (string)t["id"] == r["transport_id"]);
            if (trucks == null || offer == null)
                return Err(trucks == null ? "Unknown truck: " + r["trucks"] : "Unknown transport: " + r["transport_id"], "404");
            var type = (string)offer["load_type"];
            var field = type == "t" ? "capacity" : type == "v" ? "volume" : type == "p" ? "europal" : null;
            var trailers = trucks.Select(t => r.User["company"]["trailers_list"].FirstOrDefault(l => (int)l["id"] == (int)t["trailer_id"])).ToList();
            if (field == null || trailers.Any(l => l == null || !((string)offer["trailers"]).Contains((string)l["type"])))
                return Err("The trailer cannot carry this cargo", "400");
            var data = new JObject();
            foreach (var t in trucks)
            {
                var trailer = trailers[trucks.IndexOf(t)];
                int qty = Math.Min((int)trailer[field], (int)offer["cantity"]), distance = (int)offer["distance"];
                offer["cantity"] = (int)offer["cantity"] - qty;
                double weight = type == "t" ? qty : qty * (int)offer[type == "v" ? "weight_vol" : "weight_pal"] / 1000.0;
                t["transport_id"] = offer["id"]; t["transport_cargo"] = offer["cargo"]; t["transport_type"] = type; t["transport_cantity"] = qty;
                t["transport_weight"] = weight; t["transport_city"] = offer["to_id"]; t["transport_revenue"] = (int)Math.Floor(distance / 100.0 * (double)offer["price"] * qty);
                t["transport_load_time"] = Server.Now(); t["transport_load_distance"] = distance; t["transport_driving_time"] = 0; t["transport_damage"] = 0;
                t["route_destination"] = offer["to_id"]; t["route_distance"] = distance; t["route_remaining"] = distance;
                data[(string)t["id"]] = new JObject(((JObject)t).Properties().Where(p => p.Name.StartsWith("transport_") || p.Name.StartsWith("route_") || p.Name == "driving_style")
                    .Select(p => new JProperty(p.Name, p.Value)));
            }
            return Ok(new JObject { ["truck"] = data }, "Truck loaded");
        }
    }
}
