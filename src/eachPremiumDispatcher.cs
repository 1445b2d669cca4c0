/*
 * Runs one truck card in a dispatcher list. assignTruck stores a Store.UserTruck, and updateUI
 * turns its fields into the visible buttons, labels, route bar and driver gauges. Player actions
 * either open other panels or post a form to _ENV.URL_LOGISTICS through _GLOBAL.online. A matching
 * ...Wait method, polled by InvokeRepeating, then reads the JSON reply, patches the local truck
 * and calls updateUI again. Update re-renders the card whenever updateDispatcher.lastUpdate moves
 * past the card's own stamp. Every request shares the response, postData and responseFailed
 * fields, so starting a new request on the same card replaces the one an earlier Wait method is
 * still polling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class eachPremiumDispatcher : MonoBehaviour
{

    /// <summary>
    /// Static, so every card writes to the same selection list. Entries are truck ids stored as
    /// strings.
    /// </summary>
    public static System.Collections.Generic.List<string> trucks_selected = new System.Collections.Generic.List<string>();

    public Text cargo, currentCity, fromCity, toCity, distance;
    public Text loadBtnText, unloadBtnText, routeBtnText, emergencyBtnText, skipTimeBtnText, skipTimeRemainingText;
    public Text truckPlate, drivingStyle;
    public Image truckImg, driver1Fatigue, driver2Fatigue, cityCompanyFrom, cityCompanyTo, driver1Rating, driver2Rating, trailerIcon;
    public GameObject driver2, cityGo, routeGo, hometownGo, unloadGo, routeTruckPosition;
    public GameObject loadBtn, unloadBtn, routeBtn, emergencyBtn, skipTimeRemaining, skipTimeButton, drivingStyleButtons;
    public GameObject drive_reverse, drive_start, drive_stop;
    public bool forceUpdate = false;
    /// <summary>
    /// Game time of this card's last render, set by updateUI. Update compares it with
    /// updateDispatcher.lastUpdate to decide when to redraw.
    /// </summary>
    public int lastUpdate = 0;
    public Toggle checkbox;

    Store.UserTruck truck;
    WWW response;
    WWWForm postData;
    /// <summary>
    /// Counts retries of the current request. Each request method resets it to 0, and each Wait
    /// method stops retrying once it reaches _GLOBAL.HTTPERRORTRIES.
    /// </summary>
    int responseFailed;
    /// <summary>
    /// Shared by all cards and filled once by assignColors. It is indexed by driving_style + 1, so
    /// its six entries cover styles -1 to 4.
    /// </summary>
    static Color[] drivingStyleColors = null;

    /// <summary>
    /// Toggle handler that mirrors the checkbox state into the static selection list. Add does not
    /// check for an existing entry, and Remove drops only the first matching id.
    /// </summary>
    public void check()
    {

        if (checkbox.isOn)
        {
            trucks_selected.Add(truck.id.ToString());
        }
        else
        {
            trucks_selected.Remove(truck.id.ToString());
        }

    }

    /// <summary>
    /// Entry point for a new card. assignColors must run before updateUI, because updateUI indexes
    /// drivingStyleColors, which stays null until that first call.
    /// </summary>
    public void assignTruck(Store.UserTruck truck)
    {
        this.truck = truck;
        assignColors();
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        updateUI();
    }
    /// <summary>
    /// Rebuilds the whole card from the truck fields. Later checks override earlier SetActive
    /// calls, so the final button set depends on the order of the branches below.
    /// </summary>
    public void updateUI()
    {

        // Stamping first means that Update will not call this again until the global dispatcher
        // stamp moves past this value.
        lastUpdate = _GLOBAL.getTime();

        truckImg.sprite = Sprites.getTruck(truck.truck_id);
        truckPlate.text = truck.plate;

        if (selectLang.selected != "it")
        {
            cargo.text = truck.transport_cargo;
        }
        else
        {
            // List.Find returns null when no translation matches, so reading .trans throws. The
            // catch then falls back to the untranslated cargo name.
            try
            {
                cargo.text = labels._cargos.Find(Translate => Translate.text == truck.transport_cargo).trans;

            }
            catch (Exception e)
            {
                cargo.text = truck.transport_cargo;
            }
        }

        emergencyBtnText.text = labels.emergency_service;
        skipTimeBtnText.text = labels.hurry_up;


        // City trucks and trucks without a trailer (trailer_id 0) show no trailer icon. Other
        // trucks look up their trailer type in User.trailers.
        if (truck.for_city == 1)
        {
            trailerIcon.sprite = null;
        }
        else if (truck.trailer_id == 0)
        {
            trailerIcon.sprite = null;
        }
        else
        {
            trailerIcon.sprite = Sprites.getGraphicTrailer(User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).type);
        }

        // A route_destination of 0 means the truck is parked in a city. Any other value is the id
        // of the city it is driving to.
        if (truck.route_destination == 0)
        {

            cityGo.SetActive(true);
            routeGo.SetActive(false);
            routeBtn.SetActive(true);
            emergencyBtn.SetActive(false);
            drivingStyleButtons.SetActive(false);

            // A city of 0 hides the city name and the hometown and unload markers. The unload
            // marker appears only when the truck stands in the city its cargo is bound for.
            if (truck.city != 0)
            {
                currentCity.text = _ENV.cities.cities.Find(City => City.id == truck.city).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.city).country;

                if (truck.city == User.company.city_id)
                {
                    hometownGo.SetActive(true);
                }
                else
                {
                    hometownGo.SetActive(false);
                }

                if (truck.city == truck.transport_city)
                {
                    unloadGo.SetActive(true);
                }
                else
                {
                    unloadGo.SetActive(false);
                }

            }
            else
            {
                currentCity.gameObject.SetActive(false);
                hometownGo.SetActive(false);
                unloadGo.SetActive(false);
            }


            // blocked_finish is a game timestamp. While it lies in the future, every action button
            // is hidden and a once-per-second countdown runs.
            if (truck.blocked_finish > _GLOBAL.getTime())
            {
                skipTimeRemaining.SetActive(true);
                skipTimeButton.SetActive(true);
                unloadBtn.SetActive(false);
                loadBtn.SetActive(false);
                emergencyBtn.SetActive(false);
                routeBtn.SetActive(false);

                // The IsInvoking guard stops each updateUI call from stacking a second countdown
                // timer.
                if (!IsInvoking("showRemainingSkipTime"))
                {
                    InvokeRepeating("showRemainingSkipTime", 0, 1);
                }
            }
            else
            {
                skipTimeRemaining.SetActive(false);
                skipTimeButton.SetActive(false);

                // An empty cargo string means the truck is unloaded. A loaded truck shows only the
                // unload action and loses the route button.
                if (truck.transport_cargo == string.Empty)
                {
                    loadBtn.SetActive(true);
                    unloadBtn.SetActive(false);
                }
                else
                {
                    loadBtn.SetActive(false);
                    unloadBtn.SetActive(true);
                    routeBtn.SetActive(false);
                }

                // An overdue next_control overrides the earlier choices: route and load are hidden
                // and the emergency button is shown. For example, a loaded truck past its control
                // ends with both unload and emergency visible.
                if (truck.next_control < _GLOBAL.getTime())
                {
                    routeBtn.SetActive(false);
                    loadBtn.SetActive(false);
                    emergencyBtn.SetActive(true);
                }


            }


        }
        else
        {

            cityGo.SetActive(false);
            routeGo.SetActive(true);
            routeBtn.SetActive(false);
            loadBtn.SetActive(false);
            unloadBtn.SetActive(false);

            // On the road, a blocked truck hides the driving-style panel two parents above the
            // style label. An unblocked truck shows either the style buttons or the emergency
            // button, depending on whether damaged is empty.
            if (truck.blocked_finish > _GLOBAL.getTime())
            { // BLOCCATO DA AZIONE IN CORSO

                skipTimeRemaining.SetActive(true);
                skipTimeButton.SetActive(true);
                drivingStyleButtons.SetActive(false);
                emergencyBtn.SetActive(false);
                drivingStyle.transform.parent.transform.parent.gameObject.SetActive(false);

                if (!IsInvoking("showRemainingSkipTime"))
                {
                    InvokeRepeating("showRemainingSkipTime", 0, 1);
                }

            }
            else
            {


                skipTimeRemaining.SetActive(false);
                skipTimeButton.SetActive(false);
                drivingStyle.transform.parent.transform.parent.gameObject.SetActive(true);

                if (truck.damaged == string.Empty)
                {
                    drivingStyleButtons.SetActive(true);
                    emergencyBtn.SetActive(false);
                }
                else
                {
                    drivingStyleButtons.SetActive(false);
                    emergencyBtn.SetActive(true);
                }
            }

            // For city trucks, the company logo at transport_supplier_id replaces one end of the
            // route. With cargo aboard, the logo sits at the destination and the origin city name
            // stays. Without cargo, the logo sits at the origin and the destination name stays.
            if (truck.for_city == 1)
            {
                if (truck.transport_cargo != string.Empty)
                { //D : C
                    fromCity.gameObject.SetActive(true);
                    toCity.gameObject.SetActive(false);
                    cityCompanyFrom.gameObject.SetActive(false);
                    cityCompanyTo.gameObject.SetActive(true);
                    cityCompanyTo.sprite = (FindObjectOfType<companiesSprites>().companies[truck.transport_supplier_id]);
                }
                else
                { // C : D
                    fromCity.gameObject.SetActive(false);
                    toCity.gameObject.SetActive(true);
                    cityCompanyFrom.gameObject.SetActive(true);
                    cityCompanyTo.gameObject.SetActive(false);
                    cityCompanyFrom.sprite = (FindObjectOfType<companiesSprites>().companies[truck.transport_supplier_id]);
                }
            }
            else
            {
                cityCompanyFrom.gameObject.SetActive(false);
                cityCompanyTo.gameObject.SetActive(false);
            }

            // The style text and colour arrays are both offset by one. For example, style 0 reads
            // index 1 (black) and style 2 reads index 3 (green).
            drivingStyle.text = labels.driving_styles[(truck.driving_style + 1)];
            drivingStyle.color = drivingStyleColors[truck.driving_style + 1];


            fromCity.text = _ENV.cities.cities.Find(City => City.id == truck.city).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.city).country;
            toCity.text = _ENV.cities.cities.Find(City => City.id == truck.route_destination).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.route_destination).country;

            // The non-metric branch scales the stored distance by 0.621 before formatting to one
            // decimal. For example, 100 becomes "62.1".
            if (_ENV.metric)
            {
                distance.text = truck.route_remaining.ToString("N1") + " " + labels.dUnit;
            }
            else
            {
                distance.text = (truck.route_remaining * 0.621f).ToString("N1") + " " + labels.dUnit;
            }


            // Places the truck marker on a 490-unit bar by the share of route still to drive. For
            // example, distance 200 and remaining 50 give 490/200*50 = 122.5, so x = 367.5, and
            // the marker moves right as remaining shrinks.
            float barWidth = 490f;
            float percent = barWidth / truck.route_distance * truck.route_remaining;
            float xOffset = barWidth - percent;
            routeTruckPosition.transform.localPosition = new Vector3(xOffset, -6, 0);


            // A style above 0 counts as driving, so the stop control shows. The reverse control
            // appears only for a moving non-city truck with a pending action, no supplier id, and
            // a destination other than the cargo city.
            if (truck.driving_style > 0)
            {
                drive_stop.SetActive(true);
                drive_start.SetActive(false);

                if ((truck.action != string.Empty) && (truck.for_city == 0) && (truck.transport_supplier_id == 0) && (truck.route_destination != truck.transport_city))
                {
                    drive_reverse.SetActive(true);
                }
                else
                {
                    drive_reverse.SetActive(false);
                }
            }
            else
            {
                drive_stop.SetActive(false);
                drive_start.SetActive(true);
                drive_reverse.SetActive(false);
            }


        }


        driver1Rating.sprite = Sprites.getRating(User.drivers.Find(Drivers => Drivers.id == truck.driver1).rating);
        // energy_left is scaled by 0.01 into the 0–1 fill range. For example, 75 fills 0.75 of the
        // gauge.
        driver1Fatigue.fillAmount = 0.01f * User.drivers.Find(Drivers => Drivers.id == truck.driver1).energy_left;

        // A driver2 of 0 means a single-driver truck, so the second driver block is hidden.
        if (truck.driver2 == 0)
        {
            driver2.SetActive(false);
        }
        else
        {
            driver2.SetActive(true);
            driver2Rating.sprite = Sprites.getRating(User.drivers.Find(Drivers => Drivers.id == truck.driver2).rating);
            driver2Fatigue.fillAmount = 0.01f * User.drivers.Find(Drivers => Drivers.id == truck.driver2).energy_left;
        }


        loadBtnText.text = labels.load.ToUpper();
        unloadBtnText.text = labels.unload.ToUpper();
        routeBtnText.text = labels.route.ToUpper();

    }


    public void openDrivingStyle()
    {

        FindObjectOfType<dispatcher_premium>().openDrivingStyle(truck.id.ToString());

    }

    /// <summary>
    /// Both branches confirm into the same emergencyRepair request. Only the dialog text differs,
    /// depending on whether next_control has passed.
    /// </summary>
    public void askForEmergencyRepair()
    {

        if (truck.next_control < _GLOBAL.getTime())
        {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        }
        else
        {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.emergency_service_title, labels.emergency_service_info, labels.ok);
        }

    }


    /// <summary>
    /// Request methods pass GetCurrentMethod().Name + "Wait" to InvokeRepeating. Renaming a request
    /// method without renaming its Wait method therefore breaks the polling.
    /// </summary>
    public void emergencyRepair()
    {

        postData = new WWWForm();
        postData.AddField("truck_id", truck.id);

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("emergencyRepairTruck", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
        // Polls the reply every 0.1 seconds until the Wait method cancels itself.
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    void emergencyRepairWait()
    {


        // A response with an empty url stops polling at once. It returns before stopWaiting, so
        // the wait indicator and the truck are left as they are.
        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        // Polling is cancelled as soon as the reply arrives, before the reply is inspected. Any
        // retry below has to re-arm the timer.
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e)
            {

            }
        }


        if (response.isDone && response.error != null)
        {

            // On the known HTTP error, the same url and form are re-sent up to
            // _GLOBAL.HTTPERRORTRIES times. Polling restarts because it was cancelled above. Any
            // other error, or the last failed retry, is printed for 3 seconds.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) // AVOID HTTP ERROR
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.printError(response.error, 3.0f);


        }
        else if (response.isDone && response.error == null)
        {


            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {

                // On success, the damage and repair strings are cleared and the block and control
                // times come from the reply. updateUI then hides the emergency button unless
                // next_control is still in the past.
                truck.repairs = string.Empty;
                truck.damaged = string.Empty;
                truck.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty));
                truck.blocked_reason = json.get("data.blocked_reason", response, string.Empty);
                truck.revision = json.get("data.revision", response, string.Empty);
                truck.next_control = int.Parse(json.get("data.next_control", response, string.Empty));

                updateUI();
                UI.updateHeader();

            }


        }


    }

    /// <summary>
    /// Sends the chosen style id for this truck. The card changes only after the server confirms,
    /// when the Wait method stores the returned style.
    /// </summary>
    public void changeDrivingStyle(int styleID)
    {

        postData = new WWWForm();
        postData.AddField("trucks", truck.id);
        postData.AddField("driving_style", styleID);


        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("drivingStyle", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

    }


    /// <summary>
    /// Follows the same poll, retry and error steps as emergencyRepairWait.
    /// </summary>
    void changeDrivingStyleWait()
    {


        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e)
            {

            }
        }


        if (response.isDone && response.error != null)
        {

            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) // AVOID HTTP ERROR
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.printError(response.error, 3.0f);


        }
        else if (response.isDone && response.error == null)
        {


            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {


                // The style is taken from the reply, not from styleID, so the card shows what the
                // server accepted.
                truck.driving_style = int.Parse(json.get("data.driving_style", response, string.Empty));
                updateUI();
            }


        }


    }


    public void askForReverseRoute()
    {
        _GLOBAL.message.printDialogPopup(reverseRoute, labels.ask_return_route_title, labels.ask_return_route_info, labels.ok);
    }

    /// <summary>
    /// The server reverses the route first. The local swap in returnRoute runs only on a success
    /// reply.
    /// </summary>
    public void reverseRoute()
    {

        postData = new WWWForm();
        postData.AddField("trucks", truck.id);

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("reverseRoute", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

    }


    /// <summary>
    /// Follows the same poll and retry steps as the other Wait methods. Success calls returnRoute.
    /// </summary>
    void reverseRouteWait()
    {


        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e)
            {

            }
        }


        if (response.isDone && response.error != null)
        {

            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) // AVOID HTTP ERROR
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.printError(response.error, 3.0f);


        }
        else if (response.isDone && response.error == null)
        {


            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {

                // S'INVERTONO LE ROTTE
                returnRoute();

            }


        }


    }

    /// <summary>
    /// Swaps origin and destination and turns the remaining distance into the part already driven.
    /// For example, distance 300 with 120 remaining becomes 180 remaining on the way back.
    /// </summary>
    public void returnRoute()
    {
        int newCity = truck.route_destination;
        truck.route_destination = truck.city;
        truck.city = newCity;
        truck.route_remaining = truck.route_distance - truck.route_remaining;
        updateUI();
    }

    /// <summary>
    /// Server call whose success triggers the local swap in switchDriver.
    /// </summary>
    public void switchDrivers()
    {

        postData = new WWWForm();
        postData.AddField("trucks", truck.id);

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("switchDrivers", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

    }

    /// <summary>
    /// Follows the same poll, retry and error steps as the other Wait methods.
    /// </summary>
    void switchDriversWait()
    {


        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            try
            {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e)
            {

            }
        }


        if (response.isDone && response.error != null)
        {

            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) // AVOID HTTP ERROR
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.printError(response.error, 3.0f);


        }
        else if (response.isDone && response.error == null)
        {


            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {

                switchDriver();


            }


        }


    }




    /// <summary>
    /// Clears every transport field locally without a server call. The empty cargo string makes
    /// updateUI show the load button again.
    /// </summary>
    public void unloadCargo()
    {
        truck.transport_id = 0;
        truck.transport_cargo = string.Empty;
        truck.transport_type = string.Empty;
        truck.transport_cantity = 0;

        truck.transport_city = 0;
        truck.transport_revenue = 0;

        updateUI();
    }

    /// <summary>
    /// An overdue next_control sends the player to the emergency repair dialog instead of the
    /// transport list. clickRoute does the same before opening the map.
    /// </summary>
    public void clickLoad()
    {
        if (truck.next_control < _GLOBAL.getTime())
        {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        }
        else
        {
            FindObjectOfType<dispatcher_active_trucks>().printTransports(truck);
        }
    }

    public void clickUnload()
    {
        // Passes this card so the unload panel can call back into it.
        FindObjectOfType<unload>().showUnloadPanel(truck, null, this);
    }

    public void clickRoute()
    {
        if (truck.next_control < _GLOBAL.getTime())
        {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        }
        else
        {
            FindObjectOfType<WorldMap>().openMap(truck.city, truck.id.ToString());
        }

    }

    /// <summary>
    /// Local swap of the two driver ids. If driver2 is 0, driver1 becomes 0 and the second driver
    /// block shows the former first driver.
    /// </summary>
    public void switchDriver()
    {

        int temp = truck.driver1;
        truck.driver1 = truck.driver2;
        truck.driver2 = temp;
        updateUI();

    }

    /// <summary>
    /// Price is DIAMONDS_PER_HOUR times the remaining hours, rounded up. For example, 5400 seconds
    /// left gives ceil(1.5) = 2 hours.
    /// </summary>
    public void skipTimeAsk()
    {

        int price = _ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((truck.blocked_finish - _GLOBAL.getTime()) / 3600.0f);

        // A blocked_reason with exactly one '|' multiplies the price by the integer after it. For
        // example, "x|3" triples it. The shown price is only for the dialog; the amount deducted
        // comes from the server reply.
        string[] block_reason = truck.blocked_reason.Split('|');
        if (block_reason.Length == 2)
        {
            price *= int.Parse(block_reason[1]);
        }

        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", price.ToString()), labels.ok);
    }

    /// <summary>
    /// Unlike the other requests, this one shows no wait indicator and polls every 0.01 seconds.
    /// </summary>
    public void skipTimeProceed()
    {

        postData = new WWWForm();
        postData.AddField("truck_id", truck.id);

        responseFailed = 0;
        response = _GLOBAL.online("skipTruckTime", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);

    }

    /// <summary>
    /// Same retry steps as the other Wait methods, but without stopWaiting, because no indicator
    /// was started.
    /// </summary>
    void skipTimeProceedWait()
    {

        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        if (response.isDone && response.error != null)
        {

            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) // AVOID HTTP ERROR
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.printError(response.error, 3.0f);

        }
        else if (response.isDone && response.error == null)
        {

            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                // Zeroing blocked_finish ends the block locally, so updateUI shows the normal
                // buttons again. The diamonds deducted are the amount the server reports.
                truck.blocked_finish = 0;
                User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response, string.Empty));
                updateUI();
                UI.updateHeader();
            }


        }


    }


    /// <summary>
    /// Fills the shared colour table only on the first call. Later cards reuse it.
    /// </summary>
    void assignColors()
    {
        if (drivingStyleColors == null)
        {
            drivingStyleColors = new Color[6];
            drivingStyleColors[0] = Color.black;
            drivingStyleColors[1] = Color.black;
            drivingStyleColors[2] = Color.cyan;
            drivingStyleColors[3] = Color.green;
            drivingStyleColors[4] = Color.red;
            drivingStyleColors[5] = Color.red;
        }
    }

    /// <summary>
    /// Countdown tick. Once the block time has passed, it stops itself and re-renders, which hides
    /// the skip-time controls.
    /// </summary>
    void showRemainingSkipTime()
    {
        if (truck.blocked_finish >= _GLOBAL.getTime())
        {
            skipTimeRemainingText.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(truck.blocked_finish));
        }
        else
        {
            CancelInvoke("showRemainingSkipTime");
            updateUI();
        }

    }

    /// <summary>
    /// Redraws once per newer global dispatcher stamp. A city truck with no route destination
    /// removes its own card instead.
    /// </summary>
    void Update()
    {
        if (lastUpdate < updateDispatcher.lastUpdate)
        {

            if ((truck.for_city == 1) && (truck.route_destination == 0))
            {
                Destroy(this.gameObject);
            }
            else
            {
                updateUI();
            }

        }
    }


}
