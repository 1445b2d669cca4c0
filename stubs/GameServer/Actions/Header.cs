// Stand-in for the game's server: the header's actions (clock points, diamonds, premium, rating, tutorial truck bonus).
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Actions
    {
        static int Shop(Request r, string figure)
        {
            return (int)r.World["shop"][figure];
        }

        /// <summary>clocks → data.clocks bought and data.diamonds_used (clocks × shop.clock_price).</summary>
        public static object buyClockPoints(Request r)
        {
            int clocks;
            if (!int.TryParse(r["clocks"], out clocks) || clocks < 1)
                return Err("Choose how many clock points to buy", "400");
            int used = clocks * Shop(r, "clock_price");
            if ((int)r.User["diamonds"] < used)
                return Err("Not enough diamonds", "402");
            r.User["diamonds"] = (int)r.User["diamonds"] - used;
            r.User["clock"] = (int)r.User["clock"] + clocks;
            return Ok(new JObject { ["clocks"] = clocks, ["diamonds_used"] = used });
        }

        /// <summary>token, verify (the store's receipt: base64 of "price*528+1248" + "CHECK") → data.vtp credited.</summary>
        public static object addVTP(Request r)
        {
            int code = -1;
            try
            {
                var v = Encoding.UTF8.GetString(Convert.FromBase64String(r["verify"]));
                if (v.EndsWith("CHECK")) code = int.Parse(v.Substring(0, v.Length - 5));
            }
            catch (FormatException) { }
            if (code < 1248 || (code - 1248) % 528 != 0)
                return Err("Purchase could not be verified", "400");
            int vtp = (code - 1248) / 528;
            r.User["diamonds"] = (int)r.User["diamonds"] + vtp;
            return Ok(new JObject { ["vtp"] = vtp }, vtp + " diamonds added");
        }

        /// <summary>level → data.available (fullAvailable|notAvailableYet|ppOnly) and data.pp (0 hides PayPal), from the seed's shop.</summary>
        public static object getPremiumAvailable(Request r)
        {
            return Ok(new JObject { ["available"] = r.World["shop"]["premium_available"], ["pp"] = r.World["shop"]["premium_pp"] });
        }

        /// <summary>vtp → diamonds -= vtp, money += data.cash (vtp × shop.money_per_diamond).</summary>
        public static object convertVTPtoMoney(Request r)
        {
            int vtp;
            if (!int.TryParse(r["vtp"], out vtp) || vtp < 1)
                return Err("Enter how many diamonds to exchange", "400");
            if ((int)r.User["diamonds"] < vtp)
                return Err("Not enough diamonds", "402");
            int cash = vtp * Shop(r, "money_per_diamond");
            r.User["diamonds"] = (int)r.User["diamonds"] - vtp;
            r.User["company"]["money"] = (int)r.User["company"]["money"] + cash;
            return Ok(new JObject { ["cash"] = cash });
        }

        /// <summary>feature (drivers|table|speed) → premium_* runs shop.premium_days longer from now or its expiry; data.time the new expiry.</summary>
        public static object extendPremium(Request r)
        {
            var feature = r["feature"];
            if (feature != "drivers" && feature != "table" && feature != "speed")
                return Err("Unknown premium feature: " + feature, "404");
            int price = (int)r.World["tables"]["DIAMONDS_FOR_PREMIUM_" + feature.ToUpper()];
            if ((int)r.User["diamonds"] < price)
                return Err("Not enough diamonds", "402");
            int time = Math.Max(Server.Now(), (int)r.User["premium_" + feature]) + Shop(r, "premium_days") * 86400;
            r.User["diamonds"] = (int)r.User["diamonds"] - price;
            r.User["premium_" + feature] = time;
            return Ok(new JObject { ["time"] = time });
        }

        /// <summary>password → data.vtp, the account's diamonds.</summary>
        public static object getDiamonds(Request r)
        {
            if (r["password"] != (string)r.User["password"])
                return Err("Wrong password", "401");
            return Ok(new JObject { ["vtp"] = r.User["diamonds"] });
        }

        /// <summary>The player rated the game: data.vtp (shop.rating_vtp) added, rated_game 99.</summary>
        public static object addRatingVTP(Request r)
        {
            int vtp = Shop(r, "rating_vtp");
            r.User["diamonds"] = (int)r.User["diamonds"] + vtp;
            r.User["rated_game"] = 99;
            return Ok(new JObject { ["vtp"] = vtp });
        }

        /// <summary>The player postponed the rating: rated_game one step lower (0, -1, -2), data.vtp 0.</summary>
        public static object postponeRatingVTP(Request r)
        {
            if ((int)r.User["rated_game"] <= 0)
                r.User["rated_game"] = (int)r.User["rated_game"] - 1;
            return Ok(new JObject { ["vtp"] = 0 });
        }

        /// <summary>The tutorial's truck: a copy of the seed's bonus_truck joins the company in its city; data.truck, bonus_truck 1.</summary>
        public static object truckBonus(Request r)
        {
            if ((int)r.User["bonus_truck"] == 1)
                return Err("The bonus truck was already given", "409");
            var c = r.User["company"];
            var t = (JObject)r.World["bonus_truck"].DeepClone();
            t["id"] = NextId(r, "trucks_list");
            t["company_id"] = c["id"];
            t["city"] = c["city_id"];
            ((JArray)c["trucks_list"]).Add(t);
            c["trucks"] = (int)c["trucks"] + 1;
            r.User["bonus_truck"] = 1;
            return Ok(new JObject { ["truck"] = t }, "You received a " + t["truck_name"] + " as a gift");
        }
    }
}
