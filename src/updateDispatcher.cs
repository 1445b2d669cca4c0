/*
 * Refreshes the player's stored game state from the server on a fixed timer. Start schedules
 * startUpdate every 125 s; it posts an empty form to "getUpdate2" and polls until the reply is
 * done. The reply is parsed as XML on the main thread, then copied into User.me, User.company,
 * User.trucks and User.drivers by proceedUpdate2 on a new worker thread. When the worker finishes
 * it sets static flags, and Update on the main thread turns updateCheckPerformance into a timing
 * log. proceedUpdate reads the same kinds of values from JSON text in responseText.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class updateDispatcher : MonoBehaviour
{
    WWW response;
    string responseText;
    /// <summary>
    /// Game time of the latest finished update, set at Start and at the end of each update pass.
    /// </summary>
    public static int lastUpdate;
    /// <summary>
    /// Set by the worker thread when a pass ends and cleared by Update, which checks it once per
    /// frame.
    /// </summary>
    static bool updateCheckPerformance = false;
    /// <summary>
    /// Time.time when the reply was done; the start point of the logged execution time.
    /// </summary>
    static float updateCheckTime;

    /// <summary>
    /// Holds the parsed reply. It is loaded on the main thread before the worker thread that reads
    /// it starts.
    /// </summary>
    System.Xml.XmlDocument getXml = new System.Xml.XmlDocument();

    void Start()
    {
        // The first update comes 125 s after Start and then every 125 s; lastUpdate holds the
        // current game time until then.
        InvokeRepeating("startUpdate", 125f, 125f);
        lastUpdate = _GLOBAL.getTime();
    }
    public void startUpdate()
    {
        WWWForm postForm = new WWWForm();
        response = _GLOBAL.online("getUpdate2", _ENV.URL_LOGISTICS, postForm, string.Empty);
        InvokeRepeating("startUpdateWait", 0.1f, 0.1f);
    }
    void startUpdateWait()
    {
        if (response.isDone)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The clock starts when the reply is done. The logged time therefore covers XML
            // loading, the worker's pass and the wait for the frame in which Update notices the
            // flag.
            updateCheckTime = Time.time;
            System.Threading.Thread workerThread = new System.Threading.Thread(proceedUpdate2);
            try
            {
                // If the text is not valid XML, LoadXml throws and the worker thread is never
                // started. The exception is dropped, so no state or flag changes until the next
                // 125 s tick.
                getXml.LoadXml(response.text);
                workerThread.Start();
            }
            catch (Exception) { }
        }
    }
    void Update()
    {
        // Runs on the main thread each frame. The flag hands the end of the worker's pass back
        // here, where Time.time is read, and is cleared so each pass is logged once.
        if (updateCheckPerformance)
        {
            updateCheckPerformance = false;
            float updateCheckFinishTime = Time.time;
            float updateCheckElapsedTime = updateCheckFinishTime - updateCheckTime;
            print("Execution time: " + updateCheckElapsedTime);
        }
    }
    void proceedUpdate2()
    {
        try
        {
            // GetElementsByTagName searches the whole document, so each list holds every element
            // with that tag at any depth.
            System.Xml.XmlNodeList users = getXml.GetElementsByTagName("user");
            System.Xml.XmlNodeList settings = getXml.GetElementsByTagName("settings");
            System.Xml.XmlNodeList company = getXml.GetElementsByTagName("company");
            System.Xml.XmlNodeList trucks = getXml.GetElementsByTagName("trk");
            System.Xml.XmlNodeList drivers = getXml.GetElementsByTagName("drv");
            foreach (System.Xml.XmlNode node in users)
            {
                User.me.clock = int.Parse(node.SelectSingleNode("clock").InnerText);
                User.me.level = int.Parse(node.SelectSingleNode("level").InnerText);
                User.me.current_score = int.Parse(node.SelectSingleNode("score").InnerText);
                User.me.next_level = int.Parse(node.SelectSingleNode("next").InnerText);
                User.me.total_score = int.Parse(node.SelectSingleNode("total").InnerText);
            }
            foreach (System.Xml.XmlNode node in settings)
            {
                _GLOBAL.setTime(node.SelectSingleNode("time").InnerText);
            }
            foreach (System.Xml.XmlNode node in company)
            {
                User.company.reputation = int.Parse(node.SelectSingleNode("rep").InnerText);
                User.company.money = int.Parse(node.SelectSingleNode("money").InnerText);
                User.company.total_km = int.Parse(node.SelectSingleNode("km").InnerText);
                User.company.trucks = int.Parse(node.SelectSingleNode("trucks").InnerText);
                User.company.tickets = int.Parse(node.SelectSingleNode("tickets").InnerText);
                User.company.tickets_value = int.Parse(node.SelectSingleNode("tickets_val").InnerText);
                User.company.gas_tanks = node.SelectSingleNode("tanks").InnerText;
            }
            // Only trucks listed in the reply are touched, matched by their id child. Stored
            // trucks without a trk element keep their old values.
            foreach (System.Xml.XmlNode node in trucks)
            {
                // Find parses the id text again for each entry it compares. If no truck matches,
                // updateTruck is null and the next line throws. That is caught below and ends the
                // whole pass, so later trucks and all drivers keep their old values.
                Store.UserTruck updateTruck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(node.SelectSingleNode("id").InnerText));
                // Decimal fields use InvariantCulture, so a value such as "12.5" reads the same on
                // devices whose locale uses a comma. Integer fields use the current culture.
                updateTruck.km = float.Parse(node.SelectSingleNode("km").InnerText, CultureInfo.InvariantCulture);
                updateTruck.driver1 = int.Parse(node.SelectSingleNode("d1").InnerText);
                updateTruck.driver2 = int.Parse(node.SelectSingleNode("d2").InnerText);
                updateTruck.damaged = node.SelectSingleNode("dmg").InnerText;
                updateTruck.city = int.Parse(node.SelectSingleNode("city").InnerText);
                updateTruck.fuel_left = float.Parse(node.SelectSingleNode("fuel").InnerText, CultureInfo.InvariantCulture);
                updateTruck.route_destination = int.Parse(node.SelectSingleNode("dest").InnerText);
                updateTruck.route_distance = int.Parse(node.SelectSingleNode("dist").InnerText);
                updateTruck.route_remaining = float.Parse(node.SelectSingleNode("rmn").InnerText, CultureInfo.InvariantCulture);
                updateTruck.current_speed = int.Parse(node.SelectSingleNode("spd").InnerText);
                updateTruck.driving_style = int.Parse(node.SelectSingleNode("syl").InnerText);
                updateTruck.transport_cargo = node.SelectSingleNode("crg").InnerText;
                updateTruck.transport_damage = float.Parse(node.SelectSingleNode("tdmg").InnerText, CultureInfo.InvariantCulture);
                updateTruck.transport_load_time = int.Parse(node.SelectSingleNode("ltm").InnerText);
                updateTruck.transport_driving_time = int.Parse(node.SelectSingleNode("dtm").InnerText);
                updateTruck.transport_load_distance = float.Parse(node.SelectSingleNode("ldit").InnerText, CultureInfo.InvariantCulture);
                updateTruck.action = node.SelectSingleNode("act").InnerText;
            }
            foreach (System.Xml.XmlNode node in drivers)
            {
                // Drivers are matched the same way. Each drv element updates the distance,
                // assigned truck id and energy of one stored driver.
                Store.Drivers updateDriver = User.drivers.Find(Drivers => Drivers.id == int.Parse(node.SelectSingleNode("id").InnerText));
                updateDriver.km = float.Parse(node.SelectSingleNode("km").InnerText, CultureInfo.InvariantCulture);
                updateDriver.truck = int.Parse(node.SelectSingleNode("t").InnerText);
                updateDriver.energy_left = float.Parse(node.SelectSingleNode("e").InnerText, CultureInfo.InvariantCulture);
            }
        }
        catch (Exception) { }
        // These run even after a failed pass, so the header is marked for refresh, lastUpdate
        // moves forward and the timing is logged either way.
        HeaderUI.forceHeaderUpdate = true;
        lastUpdate = _GLOBAL.getTime();
        updateCheckPerformance = true;
    }
    /// <summary>
    /// Reads the same state from JSON in responseText, with a separate try per section and per
    /// entry. One bad value is logged and skipped while the rest still applies.
    /// </summary>
    void proceedUpdate()
    {
        string jsondata = string.Empty;
        string jsonblock = string.Empty;
        try
        {
            _GLOBAL.setTime(json.get("data.settings.time", responseText, string.Empty, false));
        }
        catch (Exception e)
        {
            Debug.LogError("Crashed update settings: " + e.Message);
        }
        try
        {
            User.me.clock = int.Parse(json.get("data.user.clock", responseText, string.Empty, false));
            User.me.level = int.Parse(json.get("data.user.level", responseText, string.Empty, false));
            User.me.current_score = int.Parse(json.get("data.user.current_score", responseText, string.Empty, false));
            User.me.next_level = int.Parse(json.get("data.user.next_level", responseText, string.Empty, false));
        }
        catch (Exception e)
        {
            Debug.LogError("Crashed update user: " + e.Message);
        }
        try
        {
            User.company.reputation = int.Parse(json.get("data.company.reputation", responseText, string.Empty, false));
            User.company.money = int.Parse(json.get("data.company.money", responseText, string.Empty, false));
            User.company.total_km = int.Parse(json.get("data.company.total_km", responseText, string.Empty, false));
            User.company.trucks = int.Parse(json.get("data.company.trucks", responseText, string.Empty, false));
            User.company.tickets = int.Parse(json.get("data.company.tickets", responseText, string.Empty, false));
            User.company.tickets_value = int.Parse(json.get("data.company.tickets_value", responseText, string.Empty, false));
            User.company.crimes = int.Parse(json.get("data.company.crimes", responseText, string.Empty, false));
            User.company.gas_tanks = json.get("data.company.gas_tanks", responseText, string.Empty, false);
        }
        catch (Exception e)
        {
            Debug.LogError("Crashed update company: " + e.Message);
        }
        // The value fetched for data.trucks is wrapped in braces again so each truck's block can
        // be fetched with its id as the key. The loop runs over the stored trucks, so a truck
        // missing from the reply fails alone and is logged with its id.
        jsondata = "{" + json.get("data.trucks", responseText, string.Empty, false) + "}";
        foreach (Store.UserTruck truck in User.trucks)
        {
            try
            {
                jsonblock = "{" + json.get(truck.id.ToString(), jsondata, string.Empty, false) + "}";
                truck.km = float.Parse(json.get("km", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                truck.driver1 = int.Parse(json.get("driver1", jsonblock, string.Empty, false));
                truck.driver2 = int.Parse(json.get("driver2", jsonblock, string.Empty, false));
                truck.damaged = json.get("damaged", jsonblock, string.Empty, false);
                truck.transport_cargo = json.get("transport_cargo", jsonblock, string.Empty, false);
                truck.city = int.Parse(json.get("city", jsonblock, string.Empty, false));
                truck.fuel_left = float.Parse(json.get("fuel_left", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                truck.route_destination = int.Parse(json.get("route_destination", jsonblock, string.Empty, false));
                truck.route_distance = int.Parse(json.get("route_distance", jsonblock, string.Empty, false));
                truck.route_remaining = float.Parse(json.get("route_remaining", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                truck.current_speed = int.Parse(json.get("current_speed", jsonblock, string.Empty, false));
                truck.driving_style = int.Parse(json.get("driving_style", jsonblock, string.Empty, false));
                truck.transport_damage = float.Parse(json.get("transport_damage", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                truck.transport_load_time = int.Parse(json.get("transport_load_time", jsonblock, string.Empty, false));
                truck.transport_driving_time = int.Parse(json.get("transport_driving_time", jsonblock, string.Empty, false));
                truck.transport_load_distance = float.Parse(json.get("transport_load_distance", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                truck.action = json.get("action", jsonblock, string.Empty, false);

            }
            catch (Exception e)
            {
                Debug.LogError("Crashed update truck ID " + truck.id + ": " + e.Message);
            }
        }
        // Drivers follow the same pattern as trucks, keyed by driver id.
        jsondata = "{" + json.get("data.drivers", responseText, string.Empty, false) + "}";
        foreach (Store.Drivers driver in User.drivers)
        {
            try
            {
                jsonblock = "{" + json.get(driver.id.ToString(), jsondata, string.Empty, false) + "}";
                driver.truck = int.Parse(json.get("truck", jsonblock, string.Empty, false));
                driver.km = float.Parse(json.get("km", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
                driver.energy_left = float.Parse(json.get("energy_left", jsonblock, string.Empty, false), CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                Debug.LogError("Crashed update driver ID " + driver.id + ": " + e.Message);
            }
        }
        foreach (Store.Mechanics mechanic in User.mechanics)
        {
            // The mechanics object is rebuilt on each iteration. Each mechanic's hours are read by
            // the dotted path "<id>.hours", such as "7.hours".
            jsondata = "{" + json.get("data.mechanics", responseText, string.Empty, false) + "}";
            try
            {
                mechanic.hours = int.Parse(json.get(mechanic.id + ".hours", jsondata, string.Empty, false));
            }
            catch (Exception e)
            {
                Debug.LogError("Crashed update mechanic ID " + mechanic.id + ": " + e.Message);
            }
        }
        HeaderUI.forceHeaderUpdate = true;
        lastUpdate = _GLOBAL.getTime();
        updateCheckPerformance = true;
    }
}
