// Stand-in for the game's server: trucks and trailers (buying, selling, plates, drivers, trailers, skipping blocks).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static JObject GarageTruck(Request r)
        {
            return (JObject)r.User["company"]["trucks_list"].FirstOrDefault(t => (string)t["id"] == r["truck_id"]);
        }

        static JObject GarageTrailer(Request r)
        {
            return (JObject)r.User["company"]["trailers_list"].FirstOrDefault(t => (string)t["id"] == r["trailer_id"]);
        }

        static JObject GarageDriver(Request r)
        {
            return (JObject)r.User["company"]["drivers_list"].FirstOrDefault(d => (string)d["id"] == r["driver_id"]);
        }

        static int NextId(Request r, string list)
        {
            return NextId(r.World["users"].SelectMany(u => u["company"][list]));
        }

        /// <summary>One more than the highest id in the rows (1 for none).</summary>
        static int NextId(IEnumerable<JToken> rows)
        {
            return rows.Select(x => (int)x["id"]).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>Diamonds for skipping a block: DIAMONDS_PER_HOUR per started hour left, times n of a "reason|n".</summary>
        static int SkipDiamonds(Request r, JToken blocked)
        {
            var reason = ((string)blocked["blocked_reason"]).Split('|');
            return (int)r.World["tables"]["DIAMONDS_PER_HOUR"] * (int)Math.Ceiling(((int)blocked["blocked_finish"] - Server.Now()) / 3600.0)
                * (reason.Length == 2 ? int.Parse(reason[1]) : 1);
        }

        /// <summary>A new truck of the company from a catalogue model and engine (paid with money unless byVTP): reply with data.truck, data.price, block_more.</summary>
        static JObject BuyGarageTruck(Request r, int blockMore, JToken model, JToken engine, int year, int km, int price, bool byVTP = false)
        {
            var co = r.User["company"];
            if (engine == null)
                return (JObject)Err("Unknown engine", "404");
            if (!byVTP && (int)co["money"] < price)
                return (JObject)Err("Not enough money", "402");
            var t = new JObject
            {
                ["id"] = NextId(r, "trucks_list"), ["company_id"] = co["id"], ["truck_id"] = model["id"], ["truck_name"] = model["name"], ["plate"] = "",
                ["for_city"] = model["for_city"], ["driver1"] = 0, ["driver2"] = 0, ["trailer_id"] = 0, ["size"] = model["size"], ["year"] = year,
                ["tank"] = model["tank"], ["fuel_left"] = model["tank"], ["autorefill"] = 0, ["confort_rate"] = model["fatigue"], ["rating"] = model["rating"],
                ["km"] = km, ["next_control"] = Server.Now() + 30 * 86400, ["revision"] = "engine=5|gearbox=5|brakes=5|tyres=5|suspension=5", ["damaged"] = "",
                ["base_consum"] = engine["base_consum"], ["tone_consum"] = engine["tone_consum"], ["cc"] = engine["cc"], ["power"] = engine["power"], ["euro"] = engine["euro"],
                ["repairs"] = "", ["paint"] = "", ["blocked_finish"] = 0, ["blocked_reason"] = "", ["marketplace_published_date"] = 0, ["marketplace_price"] = 0, ["price"] = price,
                ["transport_id"] = 0, ["transport_cargo"] = "", ["transport_type"] = "", ["transport_cantity"] = 0, ["transport_weight"] = 0, ["transport_revenue"] = 0,
                ["transport_city"] = 0, ["transport_supplier_id"] = 0, ["transport_damage"] = 0, ["transport_load_time"] = 0, ["transport_load_distance"] = 0,
                ["transport_driving_time"] = 0, ["city"] = co["city_id"], ["route_destination"] = 0, ["route_distance"] = 0, ["route_remaining"] = 0,
                ["current_speed"] = 0, ["driving_style"] = 0, ["action"] = ""
            };
            ((JArray)co["trucks_list"]).Add(t);
            if (!byVTP) co["money"] = (int)co["money"] - price;
            co["trucks"] = (int)co["trucks"] + 1;
            if (blockMore == 1) r.User["last_truck"] = Server.Now();
            var reply = (JObject)Ok(new JObject { ["truck"] = t, ["price"] = price }, "Truck bought");
            reply["block_more"] = blockMore.ToString();
            return reply;
        }

        /// <summary>which_truck ("new"/"used", "City" in it for city trucks) → data.trucks: the seed's truck_offers of that kind.</summary>
        public static object getAvailableTrucks(Request r)
        {
            int city = r["which_truck"].Contains("City") ? 1 : 0, used = r["which_truck"].ToLower().Contains("used") ? 1 : 0;
            return Ok(new JObject
            {
                ["trucks"] = new JArray(r.World["truck_offers"].Where(o => (int)o["used"] == used
                    && (int)r.World["trucks"].First(m => (int)m["id"] == (int)o["truck_id"])["for_city"] == city))
            });
        }

        /// <summary>truck_code, engine → a new truck of the offer's model with that engine: data.truck, data.price (model + engine), block_more.</summary>
        public static object buyNewTruck(Request r)
        {
            var offer = r.World["truck_offers"].FirstOrDefault(o => (int)o["used"] == 0 && (string)o["code"] == r["truck_code"]);
            if (offer == null)
                return Err("Unknown truck: " + r["truck_code"], "404");
            var model = r.World["trucks"].First(m => (int)m["id"] == (int)offer["truck_id"]);
            var engine = model["engines"].FirstOrDefault(e => (string)e["id"] == r["engine"]);
            return BuyGarageTruck(r, (int)offer["block_more"], model, engine, (int)model["year_max"], 0, engine == null ? 0 : (int)model["price"] + (int)engine["price"]);
        }

        /// <summary>truck_code → the used offer becomes the company's truck (its engine, km, year, price): data.truck, data.price, block_more.</summary>
        public static object buyUsedTruck(Request r)
        {
            var offer = r.World["truck_offers"].FirstOrDefault(o => (int)o["used"] == 1 && (string)o["code"] == r["truck_code"]);
            if (offer == null)
                return Err("Unknown truck: " + r["truck_code"], "404");
            var model = r.World["trucks"].First(m => (int)m["id"] == (int)offer["truck_id"]);
            var reply = BuyGarageTruck(r, (int)offer["block_more"], model, model["engines"].FirstOrDefault(e => (int)e["id"] == (int)offer["engine_id"]),
                (int)offer["year"], (int)offer["km"], (int)offer["price"]);
            if ((string)reply["status"] == "success") offer.Remove();
            return reply;
        }

        /// <summary>The tutorial is done (tutorial 1).</summary>
        public static object finishTutorial(Request r)
        {
            r.User["tutorial"] = 1;
            return Ok(null);
        }

        /// <summary>truck_id (catalogue), engine → a new truck paid with VTP: price / truck_vtp[rating - 1] as the buy button shows; data.truck, data.vtp.</summary>
        public static object buyTruckVTP(Request r)
        {
            var model = r.World["trucks"].FirstOrDefault(m => (string)m["id"] == r["truck_id"]);
            if (model == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var engine = model["engines"].FirstOrDefault(e => (string)e["id"] == r["engine"]);
            if (engine == null)
                return Err("Unknown engine: " + r["engine"], "404");
            int price = (int)model["price"] + (int)engine["price"], vtp = price / (int)r.World["tables"]["truck_vtp"][(int)model["rating"] - 1];
            if ((int)r.User["diamonds"] < vtp)
                return Err("Not enough VTP", "402");
            var reply = BuyGarageTruck(r, 0, model, engine, (int)model["year_max"], 0, price, true);
            r.User["diamonds"] = (int)r.User["diamonds"] - vtp;
            reply["data"]["vtp"] = vtp;
            return reply;
        }

        /// <summary>truck_id, value 0-4 → autorefill at 100/85/70/55/40 % of the tank: data.autorefill.</summary>
        public static object updateAutoRefill(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var shares = new[] { 1f, 0.85f, 0.70f, 0.55f, 0.40f };
            if (!int.TryParse(r["value"], out int v) || v < 0 || v >= shares.Length)
                return Err("Unknown auto refill: " + r["value"], "400");
            t["autorefill"] = (int)Math.Floor((int)t["tank"] * shares[v]);
            return Ok(new JObject { ["autorefill"] = t["autorefill"] });
        }

        /// <summary>truck_id → the truck leaves the company for price x TRUCK_SALE_PERCENT: data.received; its drivers and trailer are freed.</summary>
        public static object sellTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            var co = r.User["company"];
            int received = (int)((int)t["price"] * (double)r.World["tables"]["TRUCK_SALE_PERCENT"]);
            foreach (var d in co["drivers_list"].Where(d => (int)d["truck"] == (int)t["id"])) d["truck"] = 0;
            foreach (var l in co["trailers_list"].Where(l => (int)l["truck_id"] == (int)t["id"])) l["truck_id"] = 0;
            t.Remove();
            co["money"] = (int)co["money"] + received;
            co["trucks"] = (int)co["trucks"] - 1;
            return Ok(new JObject { ["received"] = received }, "Truck sold");
        }

        /// <summary>truck_id → the block ends for diamonds: data.diamonds_used, data.other_mechanics (ids of the mechanics freed from it, "|"-joined).</summary>
        public static object skipTruckTime(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            if ((int)t["blocked_finish"] <= Server.Now())
                return Err("The truck is not waiting", "400");
            int used = SkipDiamonds(r, t);
            if ((int)r.User["diamonds"] < used)
                return Err("Not enough VTP", "402");
            var freed = r.User["company"]["mechanics_list"].Where(m => (int)m["truck"] == (int)t["id"]).ToList();
            foreach (var m in freed)
            {
                m["truck"] = 0; m["blocked_finish"] = 0; m["blocked_reason"] = ""; m["other_mechanics_blocked"] = 0;
            }
            t["blocked_finish"] = 0;
            t["blocked_reason"] = "";
            r.User["diamonds"] = (int)r.User["diamonds"] - used;
            return Ok(new JObject { ["diamonds_used"] = used, ["other_mechanics"] = string.Join("|", freed.Select(m => (string)m["id"])) });
        }

        /// <summary>truck_id[, plate] → the plate (a custom one for DIAMONDS_PER_REGISTRATION, else "B-RT nnn"), the truck waits REGISTRATION_TIME:
        /// data.plate, data.finish, data.reason, data.custom, data.currentTime.</summary>
        public static object registerTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            if ((string)t["plate"] != "")
                return Err("The truck is already registered", "400");
            int custom = r["plate"] == "" ? 0 : 1, cost = custom * (int)r.World["tables"]["DIAMONDS_PER_REGISTRATION"];
            if ((int)r.User["diamonds"] < cost)
                return Err("Not enough VTP", "402");
            r.User["diamonds"] = (int)r.User["diamonds"] - cost;
            t["plate"] = custom == 1 ? r["plate"] : "B-RT " + (100 + (int)t["id"]);
            t["blocked_finish"] = Server.Now() + (int)r.World["tables"]["REGISTRATION_TIME"];
            t["blocked_reason"] = "Registration";
            return Ok(new JObject { ["plate"] = t["plate"], ["finish"] = t["blocked_finish"], ["reason"] = t["blocked_reason"], ["custom"] = custom, ["currentTime"] = Server.Now() },
                "Truck registered");
        }

        /// <summary>truck_id → the plate is cleared.</summary>
        public static object unregisterTruck(Request r)
        {
            var t = GarageTruck(r);
            if (t == null)
                return Err("Unknown truck: " + r["truck_id"], "404");
            t["plate"] = "";
            return Ok(null, "Truck unregistered");
        }

        /// <summary>truck_id, driver_id → the free driver takes the first empty seat: data.driver1, data.driver2.</summary>
        public static object addNewDriver(Request r)
        {
            var t = GarageTruck(r);
            var d = GarageDriver(r);
            if (t == null || d == null)
                return Err(t == null ? "Unknown truck: " + r["truck_id"] : "Unknown driver: " + r["driver_id"], "404");
            if ((int)d["truck"] != 0)
                return Err("The driver already drives a truck", "400");
            var seat = (int)t["driver1"] == 0 ? "driver1" : (int)t["driver2"] == 0 ? "driver2" : null;
            if (seat == null)
                return Err("The truck has no free seat", "400");
            t[seat] = d["id"];
            d["truck"] = t["id"];
            return Ok(new JObject { ["driver1"] = t["driver1"], ["driver2"] = t["driver2"] }, "Driver assigned");
        }

        /// <summary>truck_id, driver_id → the driver gets off: data.driver1, data.driver2.</summary>
        public static object removeDriver(Request r)
        {
            var t = GarageTruck(r);
            var d = GarageDriver(r);
            if (t == null || d == null)
                return Err(t == null ? "Unknown truck: " + r["truck_id"] : "Unknown driver: " + r["driver_id"], "404");
            var seat = (string)t["driver1"] == r["driver_id"] ? "driver1" : (string)t["driver2"] == r["driver_id"] ? "driver2" : null;
            if (seat == null)
                return Err("The driver does not drive this truck", "400");
            t[seat] = 0;
            d["truck"] = 0;
            return Ok(new JObject { ["driver1"] = t["driver1"], ["driver2"] = t["driver2"] }, "Driver got off");
        }

        /// <summary>trailer_id, truck_id → the free trailer is attached to the truck.</summary>
        public static object attachTrailer(Request r)
        {
            var t = GarageTruck(r);
            var l = GarageTrailer(r);
            if (t == null || l == null)
                return Err(t == null ? "Unknown truck: " + r["truck_id"] : "Unknown trailer: " + r["trailer_id"], "404");
            if ((int)l["truck_id"] != 0 || (int)t["trailer_id"] != 0)
                return Err("Detach the trailer first", "400");
            t["trailer_id"] = l["id"];
            l["truck_id"] = t["id"];
            return Ok(null, "Trailer attached");
        }

        /// <summary>truck_id, trailer_id → the trailer is detached.</summary>
        public static object detachTrailer(Request r)
        {
            var t = GarageTruck(r);
            var l = GarageTrailer(r);
            if (t == null || l == null)
                return Err(t == null ? "Unknown truck: " + r["truck_id"] : "Unknown trailer: " + r["trailer_id"], "404");
            t["trailer_id"] = 0;
            l["truck_id"] = 0;
            return Ok(null, "Trailer detached");
        }

        /// <summary>trailer_id (catalogue) → a new trailer of that type, paid with money: data is the trailer.</summary>
        public static object buyTrailer(Request r)
        {
            var type = r.World["trailers"].FirstOrDefault(l => (string)l["id"] == r["trailer_id"]);
            if (type == null)
                return Err("Unknown trailer: " + r["trailer_id"], "404");
            var co = r.User["company"];
            if ((int)co["money"] < (int)type["price"])
                return Err("Not enough money", "402");
            var l2 = (JObject)type.DeepClone();
            l2["id"] = NextId(r, "trailers_list");
            l2["user_id"] = r.User["id"];
            l2["company_id"] = co["id"];
            ((JArray)co["trailers_list"]).Add(l2);
            co["money"] = (int)co["money"] - (int)type["price"];
            return Ok(l2, "Trailer bought");
        }

        /// <summary>trailer_id → the free trailer leaves the company for price x TRUCK_SALE_PERCENT: data.received.</summary>
        public static object sellTrailer(Request r)
        {
            var l = GarageTrailer(r);
            if (l == null)
                return Err("Unknown trailer: " + r["trailer_id"], "404");
            if ((int)l["truck_id"] != 0)
                return Err("Detach the trailer first", "400");
            var co = r.User["company"];
            int received = (int)((int)l["price"] * (double)r.World["tables"]["TRUCK_SALE_PERCENT"]);
            l.Remove();
            co["money"] = (int)co["money"] + received;
            return Ok(new JObject { ["received"] = received }, "Trailer sold");
        }

        /// <summary>trailer_id → the trailer's block ends for diamonds: data.diamonds_used.</summary>
        public static object skipTrailerTime(Request r)
        {
            var l = GarageTrailer(r);
            if (l == null)
                return Err("Unknown trailer: " + r["trailer_id"], "404");
            return GarageSkip(r, l);
        }

        /// <summary>driver_id → the driver's rest ends for diamonds: data.diamonds_used.</summary>
        public static object skipDriverTime(Request r)
        {
            var d = GarageDriver(r);
            if (d == null)
                return Err("Unknown driver: " + r["driver_id"], "404");
            return GarageSkip(r, d);
        }

        static object GarageSkip(Request r, JToken blocked)
        {
            if ((int)blocked["blocked_finish"] <= Server.Now())
                return Err("Nothing to wait for", "400");
            int used = SkipDiamonds(r, blocked);
            if ((int)r.User["diamonds"] < used)
                return Err("Not enough VTP", "402");
            blocked["blocked_finish"] = 0;
            blocked["blocked_reason"] = "";
            r.User["diamonds"] = (int)r.User["diamonds"] - used;
            return Ok(new JObject { ["diamonds_used"] = used });
        }
    }
}
