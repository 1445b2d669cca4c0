/*
 * Models the game's server data as serializable classes and turns WWW responses into them. Most
 * parsing goes through the json.get helper, which pulls a dotted path out of the response text.
 * The result then goes either to JsonUtility, for whole lists whose wrapper field names must match
 * the JSON keys, or to field-by-field int.Parse and float.Parse for single records.
 * UserDB.storeWorldXml instead reads an XML document embedded in the response and builds the user,
 * the company and all company asset lists. Truck also holds static helpers that turn raw truck
 * numbers into display strings and scores, reading _ENV.metric, _GLOBAL.getTime and labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System;
using System.Globalization;

namespace Store
{
    /// <summary>
    /// Wrapper type, because JsonUtility can only deserialize into an object, not a bare array; the
    /// list field name must match the "trucks" key in the extracted JSON.
    /// </summary>
    [Serializable]
    public class trucksCollectionStore
    {
        public List<Truck> trucks;
    }

    /// <summary>
    /// Catalog truck model as sent by the server. JsonUtility fills these public fields by exact
    /// name, so renaming one leaves it at its default without any error.
    /// </summary>
    [Serializable]
    public class Truck
    {
        public int id;
        public string name;
        public int year_min;
        public int year_max;
        public int for_city;
        public int tank;
        public string mechanic_parts;
        public int fatigue;
        public int price;
        public int rating;
        /// <summary>
        /// Raw capacity value; getTruckCapacity remaps the values 0, 7.5, 12 and 18 before use.
        /// </summary>
        public float size;
        public int photo;
        public int city_pos;
        public int hide;
        /// <summary>
        /// Starts as an empty list, so a Truck created in code has a usable engines list even when
        /// nothing fills it.
        /// </summary>
        public List<Engine> engines = new List<Engine>();

        /// <summary>
        /// Extracts the data.trucks section and deserializes it in one pass; callers read the list
        /// from the returned wrapper's trucks field.
        /// </summary>
        public static trucksCollectionStore storeJson(WWW response)
        {
            var responseJson = json.get("data.trucks", response, "trucks");
            var trucks = JsonUtility.FromJson<trucksCollectionStore>(responseJson);
            return trucks;
        }

        /// <summary>
        /// Builds a fuel consumption string: base_consum plus tone_consum times the capacity, where
        /// the capacity first goes through getTruckCapacity. Example: base 20, tone 0.5, size 0
        /// gives capacity 23, so the sum is 20 + 11.5 = 31.5. The metric output is "31.5 " followed
        /// by labels.consUnit. Otherwise the output is 235.215 / 31.5 formatted N2, giving "7.47".
        /// A zero sum in the non-metric branch is a float division, so it yields infinity instead
        /// of throwing.
        /// </summary>
        public static string getConsumtion(float base_consum, float tone_consum, float size)
        {
            size = getTruckCapacity(size);
            // The non-metric branch inverts the sum and rounds it to two decimals, using
            // current-culture separators. The metric branch prints the raw float sum without
            // rounding.
            if (!_ENV.metric)
                return "" + (235.215f / (base_consum + (tone_consum * size))).ToString("N2") + " " + labels.consUnit;
            else
                return "" + (base_consum + (tone_consum * size)) + " " + labels.consUnit;
        }

        /// <summary>
        /// Turns an absolute timestamp into a rounded-up countdown in the largest unit that fits,
        /// treating the difference from _GLOBAL.getTime as seconds. Example: 90000 left gives 90000
        /// / 86400 = 1.04, shown as 2 days. 7200 left gives exactly 2 hours, and 45 left gives
        /// ceil(0.75) = 1 minute. The comparisons are strict, so exactly 86400 falls through to
        /// hours and shows 24. Anything at or below 30, including timestamps already in the past,
        /// shows labels.now.
        /// </summary>
        public static string getNextControl(int timestamp)
        {
            var now = _GLOBAL.getTime();
            var result = (timestamp - now);
            if (result > 86400)
                return Mathf.CeilToInt(result / 86400f) + " " + labels.days;
            else if (result > 3600)
                return Mathf.CeilToInt(result / 3600f) + " " + labels.hours;
            else if (result > 30)
                return Mathf.CeilToInt(result / 60f) + " " + labels.minutes;
            else
                return labels.now;
        }

        /// <summary>
        /// Maps legacy capacity codes to current capacities: 0 becomes 23, 7.5 becomes 3.5, 12
        /// becomes 6 and 18 becomes 10. Any other value passes through unchanged. The exact float
        /// comparisons hold because all four literals are exactly representable. getConsumtion
        /// calls this, so every consumption figure it produces uses the mapped value.
        /// </summary>
        public static float getTruckCapacity(float size)
        {
            //Used for compatibility with old RT versions
            if (size == 0)
                size = 23;
            else if (size==7.5)
                size = 3.5f;
            else if (size == 12)
                size = 6f;
            else if (size == 18)
                size = 10f;
            return size ;
        }

        /// <summary>
        /// Computes a load power score from engine cc, horsepower, comfort and rating. confort is
        /// halved with integer division before being subtracted from 100, so 40 and 41 both give
        /// 80. Example: cc 12.8, hp 480, confort 40, rating 3. The sum is (11520 + 9120) / 100 =
        /// 206.4; times 80 is 16512; divided by 1000 is 16.512; plus (3 - 2) gives 17.512. A rating
        /// of 2 adds nothing, and lower ratings subtract.
        /// </summary>
        public static float getTruckLoadPower(float cc, int hp, int confort, int rating)
        {
            var confortRate = 100 - (confort / 2);
            return ( ( ( (cc * 900) + (hp * 19)) / 100) * confortRate / 1000) + (rating - 2);
        }
    }

    /// <summary>
    /// Engine option of a catalog truck, deserialized inside Truck.engines. Its consumption and
    /// size fields match the parameters of Truck.getConsumtion and Truck.getTruckLoadPower.
    /// </summary>
    [Serializable]
    public class Engine
    {
        public int id;
        public int truck_id;
        public float base_consum;
        public float tone_consum;
        public float cc;
        public int power;
        public int euro;
        public int price;
    }

    /// <summary>
    /// The player's record, which also owns the parsers that build a userStore from login JSON,
    /// world JSON and world XML responses. The RUNNING_ fields come from those parsers rather than
    /// from the user JSON itself. storeUserJson sets the id and password, and the world parsers
    /// copy all of them from User.me.
    /// </summary>
    [Serializable]
    public class UserDB
    {
        public int RUNNING_ID;
        public string RUNNING_PASS;
        public string RUNNING_TOKEN;
        public string username;
        public string avatar;
        public string email;
        public int rank;
        public int diamonds;

        public int clock;
        public int level;
        public int current_score;
        public int next_level;
        public int total_score;

        public int premium_visible;
        public int part_id;
        public int premium_table;
        public int premium_speed;
        public int premium_drivers;
        public int last_truck;
        public int last_driver;
        public int last_mechanic;
        public int tutorial;
        public int rated_game;

        public int bonus_truck;

        public string part_name;
        public string part_perms;

        /// <summary>
        /// Only storeWorldXml builds the company by hand; the JSON parsers leave it to whatever
        /// JsonUtility maps from the user section.
        /// </summary>
        public Company company;

        /// <summary>
        /// A single XmlDocument reused by every storeWorldXml call on this instance; LoadXml
        /// replaces its contents each time. It is private, so JsonUtility does not serialize it.
        /// </summary>
        XmlDocument getXml = new XmlDocument();

        /// <summary>
        /// Builds the userStore from a login response. When loginLogic.loggedIn is already set, it
        /// logs an error but still parses and returns a new object. RUNNING_ID is parsed separately
        /// from data.user.id, and int.Parse throws if that value is missing or not an integer. The
        /// password argument is stored exactly as given.
        /// </summary>
        public userStore storeUserJson(WWW response, string password)
        {
            if(loginLogic.loggedIn)
                Debug.LogError("CANNOT REUSE USER STORE");

            userStore data;
            string userJson = json.get("data.user", response, "user", true);
            data = JsonUtility.FromJson<userStore>(userJson);
            data.user.RUNNING_ID = int.Parse( json.get("data.user.id", response));
            data.user.RUNNING_PASS = password;

            return data;
        }

        /// <summary>
        /// Parses a world response into a new userStore. Account identity (id, password, username,
        /// email, rank, diamonds and token) is copied from User.me rather than taken from the
        /// response, so User.me must already be set. The premium, part_, last_ and tutorial fields
        /// are then re-read one by one through json.get and int.Parse, overwriting what JsonUtility
        /// produced. Any non-integer among them throws.
        /// </summary>
        public userStore storeWorldJson(WWW response)
        {
            userStore data;
            string userJson = json.get("data.user", response, "user", true);
            data = JsonUtility.FromJson<userStore>(userJson);
            data.user.RUNNING_ID = User.me.RUNNING_ID;
            data.user.RUNNING_PASS = User.me.RUNNING_PASS;
            data.user.username = User.me.username;
            data.user.email = User.me.email;
            data.user.rank = User.me.rank;
            data.user.diamonds = User.me.diamonds;
            // Any exception while copying the token is swallowed, leaving RUNNING_TOKEN at the
            // value JsonUtility gave it.
            try
            { data.user.RUNNING_TOKEN = User.me.RUNNING_TOKEN; } catch { }

            data.user.avatar = json.get("data.user.avatar", response);

            data.user.premium_visible = int.Parse(json.get("data.user.premium_visible", response));
            data.user.premium_table = int.Parse(json.get("data.user.premium_table", response));
            data.user.premium_speed = int.Parse(json.get("data.user.premium_speed", response));
            data.user.premium_drivers = int.Parse(json.get("data.user.premium_drivers", response));
            data.user.part_id = int.Parse(json.get("data.user.part_id", response));
            data.user.last_truck = int.Parse(json.get("data.user.last_truck", response));
            data.user.last_driver = int.Parse(json.get("data.user.last_driver", response));
            data.user.last_mechanic = int.Parse(json.get("data.user.last_mechanic", response));
            data.user.tutorial = int.Parse(json.get("data.user.tutorial", response));

            data.user.part_name = json.get("data.user.part_name", response);
            data.user.part_perms = json.get("data.user.part_perms", response);
            // bonus_truck uses TryParse, unlike the other fields. A missing or non-numeric value
            // keeps the deserialized value, 0 if the key was absent, instead of throwing.
            int bonusTruck;
            if (int.TryParse(json.get("data.user.bonus_truck", response), out bonusTruck))
                data.user.bonus_truck = bonusTruck;

            return data;
        }

        /// <summary>
        /// Builds a userStore from an XML document stored as a string at data.xml. The company and
        /// all its lists are created up front, so callers get empty lists rather than null when the
        /// asset section fails. The user section has no guard: a missing child element makes
        /// SelectSingleNode return null, and the InnerText access throws to the caller. The company
        /// and asset section runs inside one try block. Its first failure logs a message and stops
        /// parsing, and the method returns whatever had been added up to that point.
        /// </summary>
        public userStore storeWorldXml(WWW response)
        {
            userStore data = new userStore();
            data.user = new UserDB();
            data.user.company = new Company();
            data.user.company.drivers_list = new List<Drivers>();
            data.user.company.mechanics_list = new List<Mechanics>();
            data.user.company.trucks_list = new List<UserTruck>();
            data.user.company.trailers_list = new List<UserTrailer>();
            data.user.company.location = new List<Locations>();

            // A null resolver means LoadXml resolves no external DTDs or entities while parsing.
            getXml.XmlResolver = null;
            // The XML text can carry JSON-escaped slashes, so "\/" is turned back into "/" before
            // parsing; for example, "a\/b" becomes "a/b".
            getXml.LoadXml(json.get("data.xml", response).Replace("\\/", "/"));

            // GetElementsByTagName searches the whole document at any depth, so each list holds
            // every element with that tag wherever it sits.
            XmlNodeList userXml = getXml.GetElementsByTagName("user_t");
            XmlNodeList companyXml = getXml.GetElementsByTagName("company_t");
            XmlNodeList locationXml = getXml.GetElementsByTagName("location_t");
            XmlNodeList buildingsXml = getXml.GetElementsByTagName("building_t");
            XmlNodeList driversXml = getXml.GetElementsByTagName("driver_t");
            XmlNodeList trucksXml = getXml.GetElementsByTagName("truck_t");
            XmlNodeList mechanicsXml = getXml.GetElementsByTagName("mechanic_t");
            XmlNodeList trailersXml = getXml.GetElementsByTagName("trailer_t");

            // With several user_t elements, the last one wins. With none, even the User.me
            // identity fields are not copied, and the user stays at its defaults.
            foreach (XmlNode node in userXml)
            {
                data.user.RUNNING_ID = User.me.RUNNING_ID;
                data.user.RUNNING_PASS = User.me.RUNNING_PASS;
                data.user.username = User.me.username;
                data.user.email = User.me.email;
                data.user.rank = User.me.rank;
                data.user.diamonds = User.me.diamonds;
                try
                { data.user.RUNNING_TOKEN = User.me.RUNNING_TOKEN; } catch { }

                data.user.avatar = node.SelectSingleNode("avatar").InnerText;
                data.user.clock = int.Parse(node.SelectSingleNode("clock").InnerText);
                data.user.level = int.Parse(node.SelectSingleNode("level").InnerText);
                data.user.current_score = int.Parse(node.SelectSingleNode("current_score").InnerText);
                data.user.next_level = int.Parse(node.SelectSingleNode("next_level").InnerText);
                data.user.total_score = int.Parse(node.SelectSingleNode("total_score").InnerText);
                data.user.premium_visible = int.Parse(node.SelectSingleNode("p_visible").InnerText);
                data.user.premium_table = int.Parse(node.SelectSingleNode("p_table").InnerText);
                data.user.premium_speed = int.Parse(node.SelectSingleNode("p_speed").InnerText);
                data.user.premium_drivers = int.Parse(node.SelectSingleNode("p_drivers").InnerText);
                data.user.last_truck = int.Parse(node.SelectSingleNode("l_truck").InnerText);
                data.user.last_driver = int.Parse(node.SelectSingleNode("l_driver").InnerText);
                data.user.last_mechanic = int.Parse(node.SelectSingleNode("l_mechanic").InnerText);
                data.user.part_id = int.Parse(node.SelectSingleNode("pt_id").InnerText);
                data.user.tutorial = int.Parse(node.SelectSingleNode("tutorial").InnerText);
                data.user.rated_game = int.Parse(node.SelectSingleNode("rated").InnerText);
                data.user.part_name = node.SelectSingleNode("pt_name").InnerText;
                data.user.part_perms = node.SelectSingleNode("pt_perms").InnerText;
            }
            // One try block covers the company, locations, buildings, drivers, trucks, mechanics
            // and trailers. A failure in an early section therefore skips every later one.
            try
            {
                // With several company_t elements, the last one overwrites the fields; with none,
                // the company keeps its zero defaults and its empty lists.
                foreach (XmlNode node in companyXml)
                {
                    data.user.company.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    data.user.company.company_name = node.SelectSingleNode("company_name").InnerText;
                    data.user.company.reputation = int.Parse(node.SelectSingleNode("reputation").InnerText);
                    data.user.company.money = int.Parse(node.SelectSingleNode("money").InnerText);
                    data.user.company.total_km = int.Parse(node.SelectSingleNode("total_km").InnerText);
                    data.user.company.city_id = int.Parse(node.SelectSingleNode("city_id").InnerText);
                    data.user.company.trucks = int.Parse(node.SelectSingleNode("trucks").InnerText);
                    data.user.company.drivers = int.Parse(node.SelectSingleNode("drivers").InnerText);
                    data.user.company.tickets = int.Parse(node.SelectSingleNode("tickets").InnerText);
                    data.user.company.tickets_value = int.Parse(node.SelectSingleNode("tickets_value").InnerText);
                    data.user.company.crimes = int.Parse(node.SelectSingleNode("crimes").InnerText);
                    data.user.company.bank_loan = int.Parse(node.SelectSingleNode("bank_loan").InnerText);
                    data.user.company.bank_daily = int.Parse(node.SelectSingleNode("bank_daily").InnerText);
                    data.user.company.gas_tanks = node.SelectSingleNode("gas_tanks").InnerText;
                }

                //Building a DataHolder for Locations
                foreach (XmlNode node in locationXml)
                {
                    Locations loc = new Locations();
                    loc.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    loc.distance = int.Parse(node.SelectSingleNode("distance").InnerText);
                    data.user.company.location.Add(loc);
                    // Each location pass replaces the buildings list of the first location only.
                    // As a result, all buildings are attached to location[0], and the other
                    // locations keep a null buildings list.
                    data.user.company.location[0].buildings = new List<CompanyBuildings>();
                }

                //Building a DataHolder for Buildings
                foreach (XmlNode node in buildingsXml)
                {
                    // Must run after the location loop, because it appends to
                    // location[0].buildings. If no location_t exists, the first building throws
                    // and the catch below ends parsing.
                    CompanyBuildings building = new CompanyBuildings();
                    building.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    building.building_type = int.Parse(node.SelectSingleNode("type").InnerText);
                    building.level = int.Parse(node.SelectSingleNode("level").InnerText);
                    building.current_points = int.Parse(node.SelectSingleNode("current_p").InnerText);
                    building.next_level_points = int.Parse(node.SelectSingleNode("next_p").InnerText);
                    building.working_finish = int.Parse(node.SelectSingleNode("working_finish").InnerText);
                    building.working_level = int.Parse(node.SelectSingleNode("working_level").InnerText);
                    data.user.company.location[0].buildings.Add(building);
                }

                foreach (XmlNode node in driversXml)
                {
                    Drivers driver = new Drivers();
                    driver.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    driver.photo = int.Parse(node.SelectSingleNode("photo").InnerText);
                    driver.truck = int.Parse(node.SelectSingleNode("truck").InnerText);
                    driver.name = node.SelectSingleNode("name").InnerText;
                    driver.gender = node.SelectSingleNode("gen").InnerText;
                    driver.rating = int.Parse(node.SelectSingleNode("rtg").InnerText);
                    // Floats are parsed with InvariantCulture so a "." decimal point reads the
                    // same on any device locale. Ints use the current culture, which does not
                    // matter for digit-only values.
                    driver.km = float.Parse(node.SelectSingleNode("km").InnerText, CultureInfo.InvariantCulture);
                    driver.wage = int.Parse(node.SelectSingleNode("wage").InnerText);
                    driver.energy_left = float.Parse(node.SelectSingleNode("energy").InnerText, CultureInfo.InvariantCulture);
                    driver.fragile_license = int.Parse(node.SelectSingleNode("fragile").InnerText);
                    driver.danger_license = int.Parse(node.SelectSingleNode("danger").InnerText);
                    driver.oversized_license = int.Parse(node.SelectSingleNode("oversized").InnerText);
                    driver.clocks = int.Parse(node.SelectSingleNode("clocks").InnerText);
                    driver.blocked_reason = node.SelectSingleNode("bl_reason").InnerText;
                    driver.blocked_finish = int.Parse(node.SelectSingleNode("bl_finish").InnerText);

                    data.user.company.drivers_list.Add(driver);
                }
                // The XML uses short tags (tr_id, d1, rtg, the t_ prefixes and others) that differ
                // from the JSON keys read in storeTruck. A missing tag throws and ends parsing of
                // this and every later list.
                foreach (XmlNode node in trucksXml)
                {
                    UserTruck truck = new UserTruck();
                    truck.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    truck.company_id = int.Parse(node.SelectSingleNode("company").InnerText);
                    truck.truck_id = int.Parse(node.SelectSingleNode("tr_id").InnerText);
                    truck.truck_name = node.SelectSingleNode("name").InnerText;
                    truck.plate = node.SelectSingleNode("plate").InnerText;
                    truck.for_city = int.Parse(node.SelectSingleNode("for_city").InnerText);
                    truck.driver1 = int.Parse(node.SelectSingleNode("d1").InnerText);
                    truck.driver2 = int.Parse(node.SelectSingleNode("d2").InnerText);
                    truck.trailer_id = int.Parse(node.SelectSingleNode("trailer").InnerText);
                    truck.size = float.Parse(node.SelectSingleNode("size").InnerText, CultureInfo.InvariantCulture);
                    truck.year = int.Parse(node.SelectSingleNode("year").InnerText);
                    truck.tank = int.Parse(node.SelectSingleNode("tank").InnerText);
                    truck.fuel_left = float.Parse(node.SelectSingleNode("fuel_left").InnerText, CultureInfo.InvariantCulture);
                    truck.autorefill = int.Parse(node.SelectSingleNode("autorefill").InnerText);
                    truck.confort_rate = int.Parse(node.SelectSingleNode("confort").InnerText);
                    truck.rating = int.Parse(node.SelectSingleNode("rtg").InnerText);
                    truck.km = float.Parse(node.SelectSingleNode("km").InnerText, CultureInfo.InvariantCulture);
                    truck.next_control = int.Parse(node.SelectSingleNode("control").InnerText);
                    truck.revision = node.SelectSingleNode("revision").InnerText;
                    truck.damaged = node.SelectSingleNode("damaged").InnerText;
                    truck.base_consum = float.Parse(node.SelectSingleNode("b_consum").InnerText, CultureInfo.InvariantCulture);
                    truck.tone_consum = float.Parse(node.SelectSingleNode("t_consum").InnerText, CultureInfo.InvariantCulture);
                    truck.cc = float.Parse(node.SelectSingleNode("cc").InnerText, CultureInfo.InvariantCulture);
                    truck.power = int.Parse(node.SelectSingleNode("power").InnerText);
                    truck.euro = int.Parse(node.SelectSingleNode("euro").InnerText);
                    truck.repairs = node.SelectSingleNode("repairs").InnerText;
                    truck.paint = node.SelectSingleNode("paint").InnerText;
                    truck.blocked_finish = int.Parse(node.SelectSingleNode("bl_finish").InnerText);
                    truck.blocked_reason = node.SelectSingleNode("bl_reason").InnerText;
                    truck.marketplace_published_date = int.Parse(node.SelectSingleNode("mark_date").InnerText);
                    truck.marketplace_price = int.Parse(node.SelectSingleNode("mark_price").InnerText);
                    truck.price = int.Parse(node.SelectSingleNode("price").InnerText);
                    truck.transport_id = int.Parse(node.SelectSingleNode("t_id").InnerText);
                    truck.transport_cargo = node.SelectSingleNode("t_cargo").InnerText;
                    truck.transport_type = node.SelectSingleNode("t_type").InnerText;
                    truck.transport_cantity = float.Parse(node.SelectSingleNode("t_cantity").InnerText, CultureInfo.InvariantCulture);
                    truck.transport_weight = float.Parse(node.SelectSingleNode("t_weight").InnerText, CultureInfo.InvariantCulture);
                    truck.transport_revenue = int.Parse(node.SelectSingleNode("t_revenue").InnerText);
                    truck.transport_city = int.Parse(node.SelectSingleNode("t_city").InnerText);
                    truck.transport_supplier_id = int.Parse(node.SelectSingleNode("t_spl_id").InnerText);
                    truck.transport_damage = float.Parse(node.SelectSingleNode("t_damage").InnerText, CultureInfo.InvariantCulture);
                    truck.transport_load_time = int.Parse(node.SelectSingleNode("t_l_time").InnerText);
                    truck.transport_load_distance = float.Parse(node.SelectSingleNode("t_l_dist").InnerText, CultureInfo.InvariantCulture);
                    truck.transport_driving_time = int.Parse(node.SelectSingleNode("t_dr_time").InnerText);
                    truck.city = int.Parse(node.SelectSingleNode("city").InnerText);
                    truck.route_destination = int.Parse(node.SelectSingleNode("r_dest").InnerText);
                    truck.route_distance = int.Parse(node.SelectSingleNode("r_dist").InnerText);
                    truck.route_remaining = float.Parse(node.SelectSingleNode("r_rmn").InnerText, CultureInfo.InvariantCulture);
                    truck.current_speed = int.Parse(node.SelectSingleNode("speed").InnerText);
                    truck.driving_style = int.Parse(node.SelectSingleNode("style").InnerText);
                    truck.action = node.SelectSingleNode("act").InnerText;
                    data.user.company.trucks_list.Add(truck);
                }

                foreach (XmlNode node in mechanicsXml)
                {
                    // Mechanic tags mostly use full names (gender, rating) while driver tags use
                    // short ones (gen, rtg), so the two loops cannot share tag names.
                    Mechanics mec = new Mechanics();
                    mec.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    mec.photo = int.Parse(node.SelectSingleNode("photo").InnerText);
                    mec.name = node.SelectSingleNode("name").InnerText;
                    mec.gender = node.SelectSingleNode("gender").InnerText;
                    mec.truck = int.Parse(node.SelectSingleNode("truck").InnerText);
                    mec.rating = int.Parse(node.SelectSingleNode("rating").InnerText);
                    mec.hours = int.Parse(node.SelectSingleNode("hours").InnerText);
                    mec.clocks = int.Parse(node.SelectSingleNode("clocks").InnerText);
                    mec.wage = int.Parse(node.SelectSingleNode("wage").InnerText);
                    mec.blocked_reason = node.SelectSingleNode("bl_reason").InnerText;
                    mec.blocked_finish = int.Parse(node.SelectSingleNode("bl_finish").InnerText);
                    mec.other_mechanics_blocked = int.Parse(node.SelectSingleNode("o_m_b").InnerText);
                    data.user.company.mechanics_list.Add(mec);
                }

                foreach (XmlNode node in trailersXml)
                {
                    // The XML path never sets user_id or company_id, so trailers built here keep 0
                    // in both fields.
                    UserTrailer trail = new UserTrailer();
                    trail.id = int.Parse(node.SelectSingleNode("id").InnerText);
                    trail.truck_id = int.Parse(node.SelectSingleNode("truck").InnerText);
                    trail.type_name = node.SelectSingleNode("name").InnerText;
                    trail.type = int.Parse(node.SelectSingleNode("type").InnerText);
                    trail.capacity = int.Parse(node.SelectSingleNode("capacity").InnerText);
                    trail.volume = int.Parse(node.SelectSingleNode("volume").InnerText);
                    trail.europal = int.Parse(node.SelectSingleNode("europal").InnerText);
                    trail.price = int.Parse(node.SelectSingleNode("price").InnerText);
                    trail.blocked_finish = int.Parse(node.SelectSingleNode("bl_finish").InnerText);
                    trail.blocked_reason = node.SelectSingleNode("bl_reason").InnerText;
                    data.user.company.trailers_list.Add(trail);
                }
            }
            catch (Exception)
            {
                // The same message covers both a missing company and any parse error in the
                // assets. The caller still receives the partly filled data.
                Debug.Log("ERROR: Cannot receive company assets or there is not a company");
            }

            return data;
        }
    } //End userDB

    /// <summary>
    /// Wrapper whose user field must match the "user" key for JsonUtility to map it.
    /// </summary>
    [Serializable]
    public class userStore
    {
        public UserDB user;
    }

    /// <summary>
    /// Trailer owned by the company. It is filled from JSON by storeJson or storeTrailer, and from
    /// XML by UserDB.storeWorldXml.
    /// </summary>
    [Serializable]
    public class UserTrailer
    {
        public int id;
        public int user_id;
        public int company_id;
        public int truck_id;
        public string type_name;
        public int type;
        public int capacity;
        public int volume;
        public int europal;
        public int price;
        public int blocked_finish;
        public string blocked_reason;

        /// <summary>
        /// The caller supplies the path, so the same parser serves any response section that holds
        /// a trailer array under the "trailers" wrapper.
        /// </summary>
        public static userTrailersCollectionStore storeJson(WWW response, string path)
        {
            var responseJson = json.get(path, response, "trailers");
            var trailers = JsonUtility.FromJson<userTrailersCollectionStore>(responseJson);
            return trailers;
        }

        /// <summary>
        /// Reads one trailer field by field from the object at path. Each numeric field uses
        /// int.Parse, so a missing or non-integer value throws and no partial trailer is returned.
        /// </summary>
        public static UserTrailer storeTrailer(WWW response, string path)
        {
            var trailer = new UserTrailer();
            string trailerJSON = "{" + json.get(path, response) + "}"; // json.get strips the braces of an object, as in storeTruck

            trailer.id = int.Parse(json.get("id", trailerJSON));
            trailer.user_id = int.Parse(json.get("user_id", trailerJSON));
            trailer.company_id = int.Parse(json.get("company_id", trailerJSON));
            trailer.truck_id = int.Parse(json.get("truck_id", trailerJSON));
            trailer.type_name = json.get("type_name", trailerJSON);
            trailer.type = int.Parse(json.get("type", trailerJSON));
            trailer.capacity = int.Parse(json.get("capacity", trailerJSON));
            trailer.volume = int.Parse(json.get("volume", trailerJSON));
            trailer.europal = int.Parse(json.get("europal", trailerJSON));
            trailer.price = int.Parse(json.get("price", trailerJSON));
            trailer.blocked_finish = int.Parse(json.get("blocked_finish", trailerJSON));
            trailer.blocked_reason = json.get("blocked_reason", trailerJSON);

            return trailer;
        }
    }

    [Serializable]
    public class userTrailersCollectionStore
    {
        /// <summary>
        /// Must be named trailers to match the key that storeJson asks json.get to wrap.
        /// </summary>
        public List<UserTrailer> trailers;
    }

    /// <summary>
    /// A truck owned by the company, with its catalog specs, live fuel, route and transport state.
    /// storeJson and storeTruck read JSON keys equal to these field names, while
    /// UserDB.storeWorldXml reads short XML tags.
    /// </summary>
    [Serializable]
    public class UserTruck
    {
        public int id;
        public int company_id;
        public int truck_id;

        public string truck_name;
        public string plate;

        public int for_city;
        public int driver1;
        public int driver2;
        public int trailer_id;
        public float size;
        public int year;

        public int tank;
        public float fuel_left;
        public int autorefill;

        public int confort_rate;
        public int rating;
        public float km;
        public int next_control;
        public string revision;
        public string damaged;

        public float base_consum;
        public float tone_consum;
        public float cc;
        public int power;
        public int euro;

        public string repairs;
        public string paint;

        public int blocked_finish;
        public string blocked_reason;

        public int marketplace_published_date;
        public int marketplace_price;
        public int price;

        public int transport_id;
        public string transport_cargo;
        public string transport_type;
        public float transport_cantity;
        public float transport_weight;
        public int transport_revenue;
        public int transport_city;
        public int transport_supplier_id;
        public float transport_damage;

        public int transport_load_time;
        public float transport_load_distance;
        public int transport_driving_time;

        public int city;

        public int route_destination;
        public int route_distance;
        public float route_remaining;

        public int current_speed;
        public int driving_style;
        public string action;

        /// <summary>
        /// The caller supplies the path; the list is deserialized in one pass under the "trucks"
        /// key.
        /// </summary>
        public static userTrucksCollectionStore storeJson(WWW response, string path)
        {
            var responseJson = json.get(path, response, "trucks");
            var userTrucks = JsonUtility.FromJson<userTrucksCollectionStore>(responseJson);
            return userTrucks;
        }

        /// <summary>
        /// Reads one truck field by field from the object at path, using int.Parse for ints and
        /// invariant-culture float.Parse for decimals. The first missing or malformed numeric value
        /// throws, and no partial truck is returned.
        /// </summary>
        public static UserTruck storeTruck(WWW response, string path)
        {
            var truck = new UserTruck();
            string truckJSON = "{"+json.get(path, response)+"}"; //Don't know why API-OFFICE misses the "{}" on this file

            truck.id = int.Parse(json.get("id", truckJSON));
            truck.company_id = int.Parse(json.get("company_id", truckJSON));
            truck.truck_id = int.Parse(json.get("truck_id", truckJSON));
            truck.truck_name = json.get("truck_name", truckJSON);
            truck.for_city = int.Parse(json.get("for_city", truckJSON));
            truck.driver1 = int.Parse(json.get("driver1", truckJSON));
            truck.driver2 = int.Parse(json.get("driver2", truckJSON));
            truck.trailer_id = int.Parse(json.get("trailer_id", truckJSON));
            truck.size = float.Parse(json.get("size", truckJSON), CultureInfo.InvariantCulture);
            truck.year = int.Parse(json.get("year", truckJSON));
            truck.tank = int.Parse(json.get("tank", truckJSON));
            truck.fuel_left = float.Parse(json.get("fuel_left", truckJSON), CultureInfo.InvariantCulture);
            truck.autorefill = int.Parse(json.get("autorefill", truckJSON));
            truck.confort_rate = int.Parse(json.get("confort_rate", truckJSON));
            truck.rating = int.Parse(json.get("rating", truckJSON));
            truck.km = float.Parse(json.get("km", truckJSON), CultureInfo.InvariantCulture);
            truck.next_control = int.Parse(json.get("next_control", truckJSON));
            truck.revision = json.get("revision", truckJSON);
            truck.base_consum = float.Parse(json.get("base_consum", truckJSON), CultureInfo.InvariantCulture);
            truck.tone_consum = float.Parse(json.get("tone_consum", truckJSON), CultureInfo.InvariantCulture);
            truck.cc = float.Parse(json.get("cc", truckJSON), CultureInfo.InvariantCulture);
            truck.power = int.Parse(json.get("power", truckJSON));
            truck.euro = int.Parse(json.get("euro", truckJSON));
            truck.paint = json.get("paint", truckJSON);
            truck.blocked_finish = int.Parse(json.get("blocked_finish", truckJSON));
            truck.blocked_reason = json.get("blocked_reason", truckJSON);
            truck.plate = json.get("plate", truckJSON);
            truck.repairs = json.get("repairs", truckJSON);
            truck.damaged = json.get("damaged", truckJSON);
            truck.marketplace_published_date = int.Parse(json.get("marketplace_published_date", truckJSON));
            truck.marketplace_price = int.Parse(json.get("marketplace_price", truckJSON));
            truck.price = int.Parse(json.get("price", truckJSON));
            truck.transport_id = int.Parse(json.get("transport_id", truckJSON));
            truck.transport_cargo = json.get("transport_cargo", truckJSON);
            truck.transport_type = json.get("transport_type", truckJSON);
            truck.transport_cantity = float.Parse(json.get("transport_cantity", truckJSON), CultureInfo.InvariantCulture);
            truck.transport_weight = float.Parse(json.get("transport_weight", truckJSON), CultureInfo.InvariantCulture);
            truck.transport_revenue = int.Parse(json.get("transport_revenue", truckJSON));
            truck.transport_city = int.Parse(json.get("transport_city", truckJSON));
            truck.transport_supplier_id = int.Parse(json.get("transport_supplier_id", truckJSON));
            truck.transport_load_time = int.Parse(json.get("transport_load_time", truckJSON));
            truck.transport_load_distance = float.Parse(json.get("transport_load_distance", truckJSON), CultureInfo.InvariantCulture);
            truck.transport_driving_time = int.Parse(json.get("transport_driving_time", truckJSON));
            truck.transport_damage = float.Parse(json.get("transport_damage", truckJSON), CultureInfo.InvariantCulture);
            truck.city = int.Parse(json.get("city", truckJSON));
            truck.route_destination = int.Parse(json.get("route_destination", truckJSON));
            truck.route_distance = int.Parse(json.get("route_distance", truckJSON));
            truck.route_remaining = float.Parse(json.get("route_remaining", truckJSON), CultureInfo.InvariantCulture);
            truck.current_speed = int.Parse(json.get("current_speed", truckJSON));
            truck.driving_style = int.Parse(json.get("driving_style", truckJSON));
            truck.action = json.get("action", truckJSON);

            return truck;
        }
    }

    [Serializable]
    public class userTrucksCollectionStore
    {
        /// <summary>
        /// Must be named trucks to match the key that storeJson asks json.get to wrap.
        /// </summary>
        public List<UserTruck> trucks;
    }

    /// <summary>
    /// Cargo offer at a location; JsonUtility maps these fields by exact name from each element of
    /// the cargos list.
    /// </summary>
    [Serializable]
    public class Warehouse
    {
        public int id;
        public int location_id;
        public int company_id;
        public string company_name;
        public int cargo_id;
        public string cargo_name;
        public string load_type;
        public int volume;
        public float weight;
        public int pal;
        public int expire;
        public int distance;

        /// <summary>
        /// Parses cargo offers. The nested brackets are flattened into a single list, and
        /// escaped slashes are unescaped before deserialization.
        /// </summary>
        public static warehouseCollectionStore storeJson(WWW response)
        {
            var responseJson = json.get("data.cargos", response, "cargos");
            // JsonUtility cannot fill nested arrays, so a list like {"cargos":[[{...}]]} is
            // reduced to {"cargos":[{...}]}, which maps onto List<Warehouse>.
            responseJson = responseJson.Replace("[[", "[").Replace("]]", "]").Replace("\\/", "/");
            var cargos = JsonUtility.FromJson<warehouseCollectionStore>(responseJson);
            return cargos;
        }
    }

    [Serializable]
    public class warehouseCollectionStore
    {
        public List<Warehouse> cargos;
    }
}
