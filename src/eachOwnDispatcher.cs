/*
 * Shows one owned truck in a dispatcher panel and runs the server actions that apply to it.
 * assignTruck stores the truck and calls updateUI, which refills every label and shows or hides
 * each button from the truck's fields. Each action (emergency repair, driving style, reverse
 * route, driver swap, skip time) posts a form through _GLOBAL.online and polls the reply with
 * InvokeRepeating on a method named after it plus "Wait". On success that method edits the local
 * truck and calls updateUI again. All requests share the response, postData and responseFailed
 * fields, so starting a new request replaces the previous one's reply and form.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class eachOwnDispatcher : MonoBehaviour {

    public Text speedInfo;
    public Text fuelInfo;
    public Text cargo;
    public Text currentCity;
    public Text fromCity;
    public Text toCity;
    public Text distance;
    public Text loadBtnText;
    public Text unloadBtnText;
    public Text routeBtnText;
    public Text emergencyBtnText;
    public Text skipTimeBtnText;
    public Text skipTimeRemainingText;
    public Text truckPlate;
    public Text drivingStyle;
    public Image truckImg;
    public Image driver1;
    public Image driver2;
    public Image trailer;
    public Image driver1Fatigue;
    public Image driver2Fatigue;
    public Image cityCompanyFrom;
    public Image cityCompanyTo;
    public GameObject cityGo;
    public GameObject routeGo;
    public GameObject hometownGo;
    public GameObject unloadGo;
    public GameObject routeTruckPosition;
    public GameObject loadBtn;
    public GameObject unloadBtn;
    public GameObject routeBtn;
    public GameObject emergencyBtn;
    public GameObject skipTimeRemaining;
    public GameObject skipTimeButton;
    public GameObject driver1Go;
    public GameObject driver2Go;
    public GameObject drivingStyleButtons;
    public GameObject drive_reverse;
    public GameObject drive_start;
    public GameObject drive_stop;
    public bool forceUpdate;
    /// <summary>
    /// Game time of the last updateUI run; Update compares it with updateDispatcher.lastUpdate to
    /// decide when to refresh.
    /// </summary>
    public int lastUpdate;

    /// <summary>
    /// Shared by every panel and filled once by assignColors; indexed by driving_style + 1, so
    /// styles -1 to 4 map to slots 0 to 5.
    /// </summary>
    static Color[] drivingStyleColors;

    /// <summary>
    /// The truck whose fields updateUI reads and whose fields the success handlers overwrite after
    /// a server reply.
    /// </summary>
    Store.UserTruck truck;

    /// <summary>
    /// Polled by whichever Wait method is running; a retry replaces it with a new request.
    /// </summary>
    WWW response;
    /// <summary>
    /// Kept after sending so a retry can resend the same form.
    /// </summary>
    WWWForm postData;
    /// <summary>
    /// Counts retries of the current request; each sending method resets it to zero.
    /// </summary>
    int responseFailed;
    /// <summary>
    /// Carries the chosen style from changeDrivingStyle into doChangeDrivingStyle, because the
    /// popup callback takes no arguments.
    /// </summary>
    int styleID;

    /// <summary>
    /// assignColors must run before updateUI, because the route view indexes drivingStyleColors.
    /// The panel is also moved back to its parent's origin.
    /// </summary>
    public void assignTruck(Store.UserTruck truck) {
        this.truck = truck;
        assignColors();
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        updateUI();
    }

    public void updateUI() {
        // Stamped first so a dispatcher update arriving during this refresh still counts as newer.
        lastUpdate = _GLOBAL.getTime();
        truckImg.sprite = Sprites.getTruck(truck.truck_id);
        truckPlate.text = truck.plate;
        driver1Go.SetActive(true);

        // Italian looks the cargo up in the translation list. If the lookup throws, the
        // untranslated cargo text is shown instead.
        if (selectLang.selected != "it") {
            cargo.text = truck.transport_cargo;
        } else {
            try {
                cargo.text = labels._cargos.Find(Translate => Translate.text == truck.transport_cargo).trans;
            } catch (Exception) {
                cargo.text = truck.transport_cargo;
            }
        }

        emergencyBtnText.text = labels.emergency_service;
        skipTimeBtnText.text = labels.hurry_up;

        // Speed shows only while driving_style is above zero; zero or negative shows "0". In
        // imperial mode km/h is scaled by 0.621, e.g. 90 becomes 55.89 and rounds to 56.
        if (truck.driving_style > 0) {
            if (_ENV.metric) {
                speedInfo.text = truck.current_speed.ToString();
            } else {
                speedInfo.text = Mathf.RoundToInt(truck.current_speed * 0.621f).ToString();
            }
        } else {
            speedInfo.text = "0";
        }

        if (_ENV.metric) {
            fuelInfo.text = truck.fuel_left.ToString("N0");
        } else {
            // Litres are scaled to gallons by 0.264, e.g. 200 gives 52.8, which rounds to 53.
            // Because the value is already an integer, N1 prints a zero decimal.
            fuelInfo.text = Mathf.RoundToInt(truck.fuel_left * 0.264f).ToString("N1");
        }

        // The threshold uses raw litres, so in imperial mode the text turns red below about 13
        // shown gallons (50 × 0.264).
        if (truck.fuel_left < 50) {
            fuelInfo.color = Color.red;
        } else {
            fuelInfo.color = Color.black;
        }
        // A destination of 0 means no route is in progress, so the city view is built; otherwise
        // the route view is built in the else branch.
        if (truck.route_destination == 0) {
            cityGo.SetActive(true);
            routeGo.SetActive(false);
            routeBtn.SetActive(true);
            emergencyBtn.SetActive(false);
            drivingStyleButtons.SetActive(false);

            // A nonzero city is where the truck stands. The hometown and unload markers depend on
            // it matching the company city or the transport's target city.
            if (truck.city != 0) {//se è fermo
                currentCity.text = _ENV.cities.cities.Find(City => City.id == truck.city).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.city).country;

                if (truck.city == User.company.city_id) {//se sei all'hometown highlight info hometown
                    hometownGo.SetActive(true);
                } else {
                    hometownGo.SetActive(false);
                }

                if (truck.city == truck.transport_city) {//se c'è un trasporto a questa citta
                    unloadGo.SetActive(true);
                } else {
                    unloadGo.SetActive(false);
                }

            } else {
                // With no city, the city name and both markers are hidden.
                currentCity.gameObject.SetActive(false);
                hometownGo.SetActive(false);
                unloadGo.SetActive(false);
            }

            // An active block hides every action button and starts a once-per-second countdown.
            // IsInvoking keeps repeated updateUI calls from stacking extra countdowns.
            if (truck.blocked_finish > _GLOBAL.getTime()) {//se c'è un tempo di bloccaggio attivo
                skipTimeRemaining.SetActive(true);
                skipTimeButton.SetActive(true);
                unloadBtn.SetActive(false);
                loadBtn.SetActive(false);
                emergencyBtn.SetActive(false);
                routeBtn.SetActive(false);
                if (!IsInvoking("showRemainingSkipTime"))
                    InvokeRepeating("showRemainingSkipTime", 0, 1);
            } else {//se non ci sono tempi di bloccaggio

                skipTimeRemaining.SetActive(false);
                skipTimeButton.SetActive(false);
                // No cargo offers loading; with cargo, only unloading is offered and routing is
                // hidden.
                if (truck.transport_cargo == string.Empty) {//se non c'è un trasporto attivo
                    loadBtn.SetActive(true);
                    unloadBtn.SetActive(false);
                } else {//se c'è un trasporto attivo
                    loadBtn.SetActive(false);
                    unloadBtn.SetActive(true);
                    routeBtn.SetActive(false);
                }

                // Runs after the cargo check so an expired inspection overrides it: route and load
                // are hidden and emergency service is shown, while unload keeps its earlier state.
                if (truck.next_control < _GLOBAL.getTime()) {//se è scaduto il tempo entro cui effettuare revisione
                    routeBtn.SetActive(false);
                    loadBtn.SetActive(false);
                    emergencyBtn.SetActive(true);
                }
            }


        } else {//se c'è un percorso da fare
            // Route view: the city actions never apply while moving.
            cityGo.SetActive(false);
            routeGo.SetActive(true);
            routeBtn.SetActive(false);
            loadBtn.SetActive(false);
            unloadBtn.SetActive(false);

            if (truck.blocked_finish > _GLOBAL.getTime()) {//se c'è un tempo di bloccaggio attivo
                skipTimeRemaining.SetActive(true);
                skipTimeButton.SetActive(true);
                drivingStyleButtons.SetActive(false);
                emergencyBtn.SetActive(false);
                if (!IsInvoking("showRemainingSkipTime"))
                    InvokeRepeating("showRemainingSkipTime", 0, 1);
            } else {//se non ci sono tempi di bloccaggio

                skipTimeRemaining.SetActive(false);
                skipTimeButton.SetActive(false);
                // Undamaged trucks get driving-style controls; damaged ones get emergency service
                // instead.
                if (truck.damaged == string.Empty) {//se non ci sono danni
                    drivingStyleButtons.SetActive(true);
                    emergencyBtn.SetActive(false);
                } else {//se ci sono danni
                    drivingStyleButtons.SetActive(false);
                    emergencyBtn.SetActive(true);
                }
            }


            // For city jobs the company icon goes on the destination side when loaded and on the
            // origin side when empty; the sprite is indexed by transport_supplier_id.
            if (truck.for_city == 1) {
                if (truck.transport_cargo != string.Empty) {
                    fromCity.gameObject.SetActive(true);
                    toCity.gameObject.SetActive(false);
                    cityCompanyFrom.gameObject.SetActive(false);
                    cityCompanyTo.gameObject.SetActive(true);
                    cityCompanyTo.sprite = FindObjectOfType<companiesSprites>().companies[truck.transport_supplier_id];
                } else {
                    fromCity.gameObject.SetActive(false);
                    toCity.gameObject.SetActive(true);
                    cityCompanyFrom.gameObject.SetActive(true);
                    cityCompanyTo.gameObject.SetActive(false);
                    cityCompanyFrom.sprite = FindObjectOfType<companiesSprites>().companies[truck.transport_supplier_id];
                }
            } else {
                cityCompanyFrom.gameObject.SetActive(false);
                cityCompanyTo.gameObject.SetActive(false);
            }



            // The +1 offset lets style -1 use slot 0; e.g. style 2 reads slot 3 and is coloured
            // green.
            drivingStyle.text = labels.driving_styles[truck.driving_style + 1];
            drivingStyle.color = drivingStyleColors[truck.driving_style + 1];

            // The origin label uses truck.city and the destination label uses route_destination;
            // reverseRoute swaps these two fields.
            fromCity.text = _ENV.cities.cities.Find(City => City.id == truck.city).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.city).country;
            toCity.text = _ENV.cities.cities.Find(City => City.id == truck.route_destination).name + "\n" + _ENV.cities.cities.Find(City => City.id == truck.route_destination).country;

            if (_ENV.metric) {
                // Kilometres are scaled by 0.621 in imperial mode, with the unit word taken from
                // labels.dUnit.
                distance.text = truck.route_remaining.ToString("N2") + " " + labels.dUnit;
            } else {
                distance.text = (truck.route_remaining * 0.621f).ToString("N2") + " " + labels.dUnit;
            }

            // Maps progress onto a 490-unit track starting at x = 9. E.g. distance 400 with 100
            // remaining gives 490 − 122.5 + 9 = 376.5; at departure the truck sits at 9 and on
            // arrival at 499.
            float truckPos = 9 + (490 - (490f / truck.route_distance) * truck.route_remaining);
            routeTruckPosition.transform.localPosition = new Vector3(truckPos, 22, 0);

            // A positive style means the truck is moving, so stop is offered. Reverse is offered
            // only with no pending action, no city job, no supplier, and a destination other than
            // the transport city.
            if (truck.driving_style > 0) {
                drive_stop.SetActive(true);
                drive_start.SetActive(false);

                if (truck.action == string.Empty && truck.for_city == 0 && truck.transport_supplier_id == 0 && truck.route_destination != truck.transport_city)
                    drive_reverse.SetActive(true);
                else
                    drive_reverse.SetActive(false);

            } else {
                drive_stop.SetActive(false);
                drive_start.SetActive(true);
                drive_reverse.SetActive(false);
            }
        }

        // City jobs always show trailer sprite 0. Otherwise the type comes from the user's trailer
        // with this id, and id 0 also falls back to sprite 0.
        if (truck.for_city == 1) {
            //rimorchio
            trailer.sprite = Sprites.getTrailer(0);
        } else {
            //rimorchio
            if (truck.trailer_id == 0) {
                trailer.sprite = Sprites.getTrailer(0);
            } else {
                trailer.sprite = Sprites.getTrailer(User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).type);
            }
        }

        //driver1
        if (User.drivers.Find(Drivers => Drivers.id == truck.driver1).gender.Substring(0, 1).ToLower().Equals("m")) {
            // Chosen when the driver's gender string starts with m or M; any other first letter
            // uses the woman sprite set.
            driver1.sprite = Sprites.getManDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver1).photo);
        } else {
            driver1.sprite = Sprites.getWomanDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver1).photo);
        }
        // The fatigue bar fills as energy drops: energy 75 gives 1 − 0.75 = 0.25, and full energy
        // leaves it empty.
        driver1Fatigue.fillAmount = 1 - (0.01f * User.drivers.Find(Drivers => Drivers.id == truck.driver1).energy_left);

        //driver2
        if (truck.driver2 == 0) {
            // Driver id 0 means no second driver, so the whole slot is hidden.
            driver2Go.SetActive(false);
        } else {
            driver2Go.SetActive(true);
            if (User.drivers.Find(Drivers => Drivers.id == truck.driver2).gender.Substring(0, 1).ToLower().Equals("m")) {
                driver2.sprite = Sprites.getManDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver2).photo);
            } else {
                driver2.sprite = Sprites.getWomanDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver2).photo);
            }
            driver2Fatigue.fillAmount = 1 - (0.01f * User.drivers.Find(Drivers => Drivers.id == truck.driver2).energy_left);
        }

        // Button captions are reset from labels on every refresh, so a language change shows up at
        // the next update.
        loadBtnText.text = labels.load.ToUpper();
        unloadBtnText.text = labels.unload.ToUpper();
        routeBtnText.text = labels.route.ToUpper();
    }


    /// <summary>
    /// Both branches confirm into the same emergencyRepair; only the popup text differs when the
    /// inspection has expired.
    /// </summary>
    public void askForEmergencyRepair() {
        if (truck.next_control < _GLOBAL.getTime())
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        else
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.emergency_service_title, labels.emergency_service_info, labels.ok);
    }

    /// <summary>
    /// The polling method is found by appending "Wait" to this method's name through reflection, so
    /// renaming either one breaks the link.
    /// </summary>
    public void emergencyRepair() {
        postData = new WWWForm();
        postData.AddField("truck_id", truck.id);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("emergencyRepairTruck", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        // Polls every 0.1 s, starting after 0.1 s.
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    void emergencyRepairWait() {
        // An empty URL stops polling without handling any result.
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // Once the request is done, polling and the waiting indicator stop before the result is
        // handled; errors from stopWaiting are ignored.
        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            } catch (Exception) { }
        }

        if (response.isDone && response.error != null) { //ERRORE
            // Only _GLOBAL.HTTPERROR is retried, resending the same form to the same URL and
            // restarting polling. After HTTPERRORTRIES resends, or on any other error, the error
            // is shown.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            // The server reports "error" with a message to show, or "success" with the new truck
            // data.
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                // Clearing damage lets the route view show style buttons again. The returned
                // blocked_finish may start the countdown at the next updateUI.
                truck.repairs = string.Empty;
                truck.damaged = string.Empty;
                truck.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty));
                truck.blocked_reason = json.get("data.blocked_reason", response, string.Empty);
                truck.revision = json.get("data.revision", response, string.Empty);
                truck.next_control = int.Parse(json.get("data.next_control", response, string.Empty));
                updateUI();
                // The shared header is refreshed after the panel.
                UI.updateHeader();
            }
        }
    }


    /// <summary>
    /// The popup appears only when the tank is empty, money is under 500 and the truck is being
    /// started (style above 0). Confirming it still sends the change.
    /// </summary>
    public void changeDrivingStyle(int _styleID) {
        styleID = _styleID;

        if (truck.fuel_left == 0 && User.company.money < 500 && _styleID > 0) {
            _GLOBAL.message.printDialogPopup(doChangeDrivingStyle, string.Empty, labels.no_money_for_gas, labels.ok);
        } else {
            doChangeDrivingStyle();
        }
    }
    /// <summary>
    /// Sends the truck as "trucks" together with the style stored by changeDrivingStyle.
    /// </summary>
    public void doChangeDrivingStyle() {
        postData = new WWWForm();
        postData.AddField("trucks", truck.id);
        postData.AddField("driving_style", styleID);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("drivingStyle", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    void doChangeDrivingStyleWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            } catch (Exception) { }
        }

        if (response.isDone && response.error != null) { //ERRORE
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                // If the returned style is not an integer, it is logged and the local style is
                // kept, but the tutorial check and refresh still run.
                try {
                    truck.driving_style = int.Parse(json.get("data.driving_style", response, string.Empty));
                }catch(Exception) {
                    Debug.LogError("Manual DEBUG - driving style not int - "+json.get("data", response, string.Empty));
                }
                FindObjectOfType<Tutorial>().tutorialCheck();
                updateUI();
            }
        }
    }



    public void askForReverseRoute() {
        _GLOBAL.message.printDialogPopup(reverseRoute, labels.ask_return_route_title, labels.ask_return_route_info, labels.ok);
    }
    /// <summary>
    /// Sends only the truck id; the local route is mirrored after the server confirms.
    /// </summary>
    public void reverseRoute() {
        postData = new WWWForm();
        postData.AddField("trucks", truck.id);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("reverseRoute", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    void reverseRouteWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            } catch (Exception) { }
        }

        if (response.isDone && response.error != null) { //ERRORE
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {

                // Origin and destination trade places and the remaining distance becomes the part
                // already covered. E.g. 100 of 400 left becomes 300, so the bar moves from 376.5
                // to 131.5.
                int tmpDestination = truck.city;
                truck.city = truck.route_destination;
                truck.route_destination = tmpDestination;
                truck.route_remaining = truck.route_distance - truck.route_remaining;
                updateUI();
            }
        }
    }




    /// <summary>
    /// Sends only the truck id; the two driver slots are swapped locally after success.
    /// </summary>
    public void switchDrivers(int styleID) {
        postData = new WWWForm();
        postData.AddField("trucks", truck.id);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("switchDrivers", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    void switchDriversWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            } catch (Exception) { }
        }

        if (response.isDone && response.error != null) { //ERRORE
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                // The swap changes which driver updateUI draws in each slot.
                int tmpDriver = truck.driver1;
                truck.driver1 = truck.driver2;
                truck.driver2 = tmpDriver;
                FindObjectOfType<Tutorial>().tutorialCheck();
                updateUI();
            }
        }
    }



    /// <summary>
    /// Clears the transport fields locally without contacting the server; updateUI then offers
    /// loading again if no block is active.
    /// </summary>
    public void unloadCargo() {
        truck.transport_id = 0;
        truck.transport_cargo = string.Empty;
        truck.transport_type = string.Empty;
        truck.transport_cantity = 0;
        truck.transport_city = 0;
        truck.transport_revenue = 0;
        updateUI();
    }



    /// <summary>
    /// An expired inspection sends the user to the emergency repair popup instead of the transport
    /// list.
    /// </summary>
    public void clickLoad() {
        if (truck.next_control < _GLOBAL.getTime()) {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        } else {
            FindObjectOfType<Tutorial>().tutorialCheck();
            FindObjectOfType<dispatcher_active_trucks>().printTransports(truck);
        }
    }
    public void clickUnload() {
        // Passes this panel so the unload panel can reach it.
        FindObjectOfType<unload>().showUnloadPanel(truck, this, null);
    }
    public void clickRoute() {
        if (truck.next_control < _GLOBAL.getTime()) {
            _GLOBAL.message.printDialogPopup(emergencyRepair, labels.expired_revision_title, labels.expired_revision_info, labels.ok);
        } else {
            // Opens the world map at the truck's current city, passing its id as text.
            FindObjectOfType<WorldMap>().openMap(truck.city, truck.id.ToString());

        }
    }


    /// <summary>
    /// blocked_reason may carry a multiplier after a '|'. Exactly two parts multiply the hourly
    /// price; otherwise the base price applies.
    /// </summary>
    public void skipTimeAsk() {
        int neededDiamondsPerHour = _ENV.DIAMONDS_PER_HOUR;

        string[] resonWithDiamondsPerHours = truck.blocked_reason.Split('|');
        if (resonWithDiamondsPerHours.Length == 2){
            neededDiamondsPerHour *= int.Parse(resonWithDiamondsPerHours[1]);
        }

        // Remaining seconds are rounded up to whole hours. E.g. with reason "x|2" and 5400 s left,
        // 1.5 rounds to 2, so the cost is DIAMONDS_PER_HOUR × 2 × 2.
        int neededDiamonds = neededDiamondsPerHour * Mathf.CeilToInt(((truck.blocked_finish - _GLOBAL.getTime()) / 3600f));
        // The price replaces the %vtp% placeholder in the prompt.
        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", neededDiamonds.ToString()), labels.ok);
    }
    /// <summary>
    /// Unlike the other actions, no waiting indicator is started, and polling runs every 0.01 s.
    /// </summary>
    public void skipTimeProceed() {
        postData = new WWWForm();
        postData.AddField("truck_id", truck.id);
        responseFailed = 0;
        response = _GLOBAL.online("skipTruckTime", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    void skipTimeProceedWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // There is no stopWaiting here because skipTimeProceed never started one.
        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null) { //ERRORE
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                // Ends the block locally and subtracts the diamond count the server reports, not
                // the estimate shown in the prompt.
                truck.blocked_finish = 0;
                User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response, string.Empty));
                updateUI();
                UI.updateHeader();
            }
        }
    }

    /// <summary>
    /// Built only on first use and then shared; six slots cover styles -1 to 4.
    /// </summary>
    void assignColors() {
        if (drivingStyleColors == null) {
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
    /// Redraws the countdown each second; when the block time passes, it stops itself and refreshes
    /// so the normal buttons return.
    /// </summary>
    void showRemainingSkipTime() {
        if (truck.blocked_finish >= _GLOBAL.getTime()) {
            skipTimeRemainingText.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(truck.blocked_finish));
        } else {
            CancelInvoke("showRemainingSkipTime");
            updateUI();
        }
    }

    /// <summary>
    /// Runs each frame but refreshes only while the route view is visible and the dispatcher has
    /// newer data. A city job with no destination destroys the panel instead.
    /// </summary>
    void Update() {
        if (lastUpdate < updateDispatcher.lastUpdate && routeGo.activeSelf) {
            if (truck.for_city == 1 && truck.route_destination == 0) {
                Destroy(gameObject);
            } else {
                updateUI();
            }
        }
    }
}
