/*
 * Builds the truck-dispatch screens that list freight offers from a city, load a chosen offer onto
 * the selected trucks and unload a finished delivery. transports_list requests the offers for
 * dispatcher_active_trucks.selectedCityID, sorts them and spawns one eachRegularTransport row per
 * offer. Each row works out load quantity, weight, revenue and rate for the selected trailer and
 * truck. Listing, loading and unloading share one pattern: build a WWWForm, start a request
 * through _GLOBAL.online, then poll a matching "...Wait" method every 0.1 s with InvokeRepeating
 * until the response is done, retrying on _GLOBAL.HTTPERROR. A successful load updates the local
 * truck records and closes the list; a successful unload credits revenue, refreshes experience and
 * tells the owning dispatcher row to clear its cargo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ricimi;
using Store;
using System.Reflection;
using UnityEngine.Events;
using System.Globalization;

/// <summary>
/// One row in the offers list. updateUI must run before loadTruck, because loadTruck and its
/// polling read the stored transport.
/// </summary>
public class eachRegularTransport : MonoBehaviour {

    public Image trailers1_1;
    public Image trailers2_1, trailers2_2;
    public Image trailers3_1, trailers3_2, trailers3_3;

    public RectTransform progressBar;

    public GameObject tone, volume, palet, cars;
    public GameObject loadButton, cannotLoad;
    public GameObject fragile, danger;

    public Text weight, cargo, revenue, price, supply, destination, distance;
    public Text button, wrong_trailer;
    public Text expire, incompatibleDistribution;

    /// <summary>
    /// Offer shown by this row; updateUI sets it and loadTruck reads it again.
    /// </summary>
    private Transport transport;
    private WWW response;
    private WWWForm postData;
    /// <summary>
    /// Number of retries after _GLOBAL.HTTPERROR for the current request; loadTruck resets it to
    /// zero each time it starts a new request.
    /// </summary>
    private int responseFailed;

    public void updateUI(Transport transport) {
        this.transport = transport;

        setTrailersIcons();
        setTransportMethodIcon();

        // Replace cargo name if app is translated
		if(selectLang.selected != "it"){
			cargo.text = transport.cargo;
		}else{
			try{
				// The stored cargo name is matched against labels._cargos; any exception while
				// finding or reading the match falls back to the raw name.
				cargo.text = labels._cargos.Find(Translate => Translate.text == transport.cargo).trans;
			}catch(Exception e){
				cargo.text = transport.cargo;
			}
		}

        supply.text = transport.cantity + " / " + transport.total_cantity;
        // City names written as "City, Region" are split onto two lines.
        destination.text = transport.to_name.Replace(", ", "\n");

        if (_ENV.metric) {
            distance.text = transport.distance + " " + labels.dUnit;
        } else {
            // Kilometres to miles: a distance of 100 shows as 62.
            distance.text = Mathf.RoundToInt(transport.distance * 0.621f) + " " + labels.dUnit;
        }

        button.text = labels.load.ToUpper() + "\n" + labels.send.ToUpper();
        wrong_trailer.text = labels.wrong_trailer.ToUpper();

        // The full bar is 346 px: with total_cantity 400 and cantity 200, it is 173 px wide.
        progressBar.sizeDelta = new Vector2(346f / transport.total_cantity * transport.cantity, 12);

        if (transport.fragile == 1) fragile.SetActive(true);
        if (transport.danger == 1) danger.SetActive(true);

        // expire and _GLOBAL.getTime() are treated as seconds. With under 180000 s (50 hours)
        // left, the hours are rounded up, so 5400 s left shows as 2.
        if (transport.expire < _GLOBAL.getTime()) {
            expire.gameObject.SetActive(true);
            expire.text = labels.expired;
        } else if (transport.expire - _GLOBAL.getTime() < 180000) {
            expire.gameObject.SetActive(true);
            expire.text = labels.expire_in_hours.Replace("%h%", Mathf.Ceil((transport.expire - _GLOBAL.getTime()) / 3600f).ToString());
        } else {
            expire.gameObject.SetActive(false);
        }

        // Get qty to transport
        float qty_to_load = 0, weight = 0;
        // selectedTruckID may list several ids separated by commas; only the first truck's power
        // is used to cap the load.
        UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(dispatcher_active_trucks.selectedTruckID.Split(',')[0]));

        if (dispatcher_active_trucks.selectedTrailer != null) {
            // Quantity comes from the trailer field that matches the load type: tons, volume or
            // europallets. weight_vol and weight_pal are divided by 1000, so a volume of 90 at
            // weight_vol 250 weighs 22.5. Any other load type leaves both values at 0.
            if (transport.load_type == "t") {
                qty_to_load = dispatcher_active_trucks.selectedTrailer.capacity;
                weight = qty_to_load;
            } else if (transport.load_type == "v") {
                qty_to_load = dispatcher_active_trucks.selectedTrailer.volume;
                weight = qty_to_load * transport.weight_vol/1000;
            } else if (transport.load_type == "p") {
                qty_to_load = dispatcher_active_trucks.selectedTrailer.europal;
                weight = qty_to_load * transport.weight_pal/1000;
            }

            // Restrict the number of cargo to the truck's power
            if (weight > Truck.getTruckLoadPower(truck.cc, truck.power, truck.confort_rate, truck.rating)) {
                float powerLimit = Truck.getTruckLoadPower(truck.cc, truck.power, truck.confort_rate, truck.rating);
                qty_to_load = (float)Math.Round(qty_to_load / weight * powerLimit, 2);
                weight  = powerLimit;

                // Pallets must be whole, so the scaled count is floored and the weight recomputed:
                // 26.67 pallets at weight_pal 900 become 26 pallets weighing 23.4, just under the
                // limit.
                if (transport.load_type == "p") {
                    qty_to_load = (float)Math.Floor(qty_to_load);
                    weight = (float)Math.Round(qty_to_load * transport.weight_pal / 1000, 1);
                }
            }

            // A zero quantity, as for an unhandled load type or an empty trailer field, shows the
            // incompatible distribution notice.
            if (qty_to_load == 0) {
                incompatibleDistribution.text = labels.incompatible_distribution;
                incompatibleDistribution.gameObject.SetActive(true);
            } else {
                incompatibleDistribution.gameObject.SetActive(false);
            }

        } else {
            incompatibleDistribution.gameObject.SetActive(false);
            // With no trailer selected, the cannot-load label asks for a trailer instead of naming
            // a wrong one.
            wrong_trailer.text = labels.trailer_needed.ToUpper();
        }

        // transport.trailers is a string of trailer type characters, so the selected trailer fits
        // when its type text occurs anywhere in it.
        if (dispatcher_active_trucks.selectedTrailer != null && transport.trailers.IndexOf(dispatcher_active_trucks.selectedTrailer.type.ToString()) != -1) {
            loadButton.SetActive(true);
            cannotLoad.SetActive(false);
        } else {
            loadButton.SetActive(false);
            cannotLoad.SetActive(true);
        }

        // Revenue is price per 100 distance units per quantity unit: distance 500, price 2 and 20
        // units give 5 * 2 * 20 = 200.
        revenue.text = Mathf.Floor(( transport.distance / 100f) * transport.price * qty_to_load).ToString("N0") + " " + labels.currency.ToUpper();

        if (_ENV.metric) {
            price.text = ((transport.price * qty_to_load / 100)).ToString("N2") + " " + labels.currency.ToUpper() + " / " + labels.dUnit;
            this.weight.text = weight.ToString("N1") + " " + labels.tUnit;
        } else {
            // Dividing by 0.621 turns the per-kilometre rate into a per-mile rate.
            price.text = ((transport.price * qty_to_load / 100) / 0.621f).ToString("N2") + " " + labels.currency.ToUpper() + " / " + labels.dUnit;
            // Converts tonnes to pounds at 2205 lb per tonne.
            this.weight.text = (weight * 2205).ToString("N0");
        }
    }

    public void askForLoading() {
        messages message = FindObjectOfType(typeof(messages)) as messages;

        // loadTruck is passed to the dialog as its callback, so loading starts from the
        // confirmation and not directly from the row button.
        message.printDialogPopup(loadTruck, labels.load + " - " + labels.send, labels.ask_for_loading, labels.ok);
    }

    public void loadTruck() {

        // CHECK 1: FRAGILE, DANGER, OVERSIZE
        string[] truckIDs = dispatcher_active_trucks.selectedTruckID.Split(',');

        // Every selected truck is checked. driver1 is always checked, and driver2 only when its id
        // is above zero. The else-if chain checks one license per offer, in the order fragile,
        // then dangerous, then oversized. The first missing license shows an error and returns
        // before any request is sent.
        if (transport.fragile == 1 || transport.danger == 1 || transport.oversized == 1) {
            foreach (string id in truckIDs) {
                UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));

                if (transport.fragile == 1) {
                    if (User.drivers.Find(Drivers => Drivers.id == truck.driver1).fragile_license == 0) {
                        _GLOBAL.message.printError(labels.no_fragile_license, 3);
                        return;
                    }

                    if (truck.driver2 > 0 && User.drivers.Find(Drivers => Drivers.id == truck.driver2).fragile_license == 0) {
                        _GLOBAL.message.printError(labels.no_fragile_license, 3);
                        return;
                    }
                } else if (transport.danger == 1) {
                    if (User.drivers.Find(Drivers => Drivers.id == truck.driver1).danger_license == 0) {
                        _GLOBAL.message.printError(labels.no_danger_license, 3);
                        return;
                    }

                    if (truck.driver2 > 0 && User.drivers.Find(Drivers => Drivers.id == truck.driver2).danger_license == 0) {
                        _GLOBAL.message.printError(labels.no_danger_license, 3);
                        return;
                    }
                } else if (transport.oversized == 1) {
                    if (User.drivers.Find(Drivers => Drivers.id == truck.driver1).oversized_license == 0) {
						_GLOBAL.message.printError (labels.no_oversized_license, 3);
                        return;
                    }

                    if (truck.driver2 > 0 && User.drivers.Find(Drivers => Drivers.id == truck.driver2).oversized_license == 0) {
						_GLOBAL.message.printError (labels.no_oversized_license, 3);
                        return;
                    }
                }
            }
        }

        // CHECK 2: SERVER
        postData = new WWWForm();
        // The server receives the whole comma-separated truck list and the offer id.
        postData.AddField("trucks", dispatcher_active_trucks.selectedTruckID);
        postData.AddField("transport_id", transport.id);

        responseFailed = 0;
        // Reflection yields "loadTruck" as the request name and "loadTruckWait" as the polling
        // method. Renaming either method therefore changes the strings that the network layer and
        // InvokeRepeating rely on.
        response = _GLOBAL.online(GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name, _ENV.URL_LOGISTICS, postData, GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait");
        InvokeRepeating(GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait", 0.1f, 0.1f);
        _GLOBAL.message.startWaiting();
    }

    /// <summary>
    /// Polled every 0.1 s. Each call checks the current response and stops its own repetition once
    /// that response is done.
    /// </summary>
    private void loadTruckWait() {
        // An empty URL on the response stops polling with no message.
        if (response.url == string.Empty) {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            // The online block is released under this method's name, which matches the wait name
            // loadTruck gave to _GLOBAL.online.
            _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);

            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null) {
            // A retry re-sends the same form to the same URL, passing an empty wait name, and
            // restarts polling, up to _GLOBAL.HTTPERRORTRIES times. Any other error, or a failure
            // on the last retry, is shown to the user.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed += 1;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error, 3);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                FindObjectOfType<Tutorial>().tutorialCheck();
                _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3);

                string jsonValue = string.Empty;
                string[] truckIDs = dispatcher_active_trucks.selectedTruckID.Split(',');

                foreach (string id in truckIDs) {
                    try {
                        UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));

                        // Each truck's result sits under data.truck.<id>; the fragment is wrapped
                        // in braces so json.get can read it as its own object.
                        jsonValue = "{" + json.get("data.truck." + id, response, string.Empty) + "}";

                        truck.transport_id = int.Parse(json.get("transport_id", jsonValue, string.Empty));
                        truck.transport_cargo = json.get("transport_cargo", jsonValue, string.Empty);
                        truck.transport_cantity = float.Parse(json.get("transport_cantity", jsonValue, string.Empty), CultureInfo.InvariantCulture);
                        truck.transport_type = json.get("transport_type", jsonValue, string.Empty);
                        truck.transport_city = int.Parse(json.get("transport_city", jsonValue, string.Empty));
                        truck.transport_revenue = int.Parse(json.get("transport_revenue", jsonValue, string.Empty));
                        truck.route_destination = int.Parse(json.get("route_destination", jsonValue, string.Empty));
                        truck.route_distance = int.Parse(json.get("route_distance", jsonValue, string.Empty));
                        truck.route_remaining = float.Parse(json.get("route_remaining", jsonValue, string.Empty), CultureInfo.InvariantCulture);
                        truck.transport_weight = float.Parse(json.get("transport_weight", jsonValue, string.Empty), CultureInfo.InvariantCulture);
                        truck.driving_style = int.Parse(json.get("driving_style", jsonValue, string.Empty));
                    } catch (Exception e) {
                        // A parse failure stops filling this truck, leaves the fields already
                        // assigned in place and asks the dispatcher to refresh from the server;
                        // the remaining trucks are still processed.
                        FindObjectOfType<updateDispatcher>().startUpdate();
                    }
                }

                // Closing the list also destroys every row it spawned, including this one.
                FindObjectOfType<transports_list>().closeTransportsList();
            }
        }
    }

    // Set the method icon
    private void setTransportMethodIcon() {
        // All four icons are cleared first, so exactly one stays shown, or none for an unknown
        // load type.
        tone.SetActive(false);
        volume.SetActive(false);
        palet.SetActive(false);
        cars.SetActive(false);

        if (transport.load_type == "t") tone.SetActive(true);

        else if (transport.load_type == "v") volume.SetActive(true);

        else if (transport.load_type == "p") palet.SetActive(true);

        else if (transport.load_type == "c") cars.SetActive(true);
    }

    private void setTrailersIcons() {
        // Each character of transport.trailers is parsed as one trailer type digit. One, two or
        // three icon slots are used, a string longer than three shows only its first three types,
        // and an empty string shows none.
        trailers1_1.gameObject.SetActive(false);
        trailers2_1.gameObject.SetActive(false);
        trailers2_2.gameObject.SetActive(false);
        trailers3_1.gameObject.SetActive(false);
        trailers3_2.gameObject.SetActive(false);
        trailers3_3.gameObject.SetActive(false);

        if (transport.trailers.Length == 1) {
            trailers1_1.gameObject.SetActive(true);
            trailers1_1.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(0, 1)));

        } else if (transport.trailers.Length == 2) {
            trailers2_1.gameObject.SetActive(true);
            trailers2_2.gameObject.SetActive(true);

            trailers2_1.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(0, 1)));
            trailers2_2.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(1, 1)));
        } else if (transport.trailers.Length >= 3) {
            trailers3_1.gameObject.SetActive(true);
            trailers3_2.gameObject.SetActive(true);
            trailers3_3.gameObject.SetActive(true);

            trailers3_1.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(0, 1)));
            trailers3_2.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(1, 1)));
            trailers3_3.sprite = Sprites.getGraphicTrailer(int.Parse(transport.trailers.Substring(2, 1)));
        }
    }
}

/****************************/
/****************************/
public class transports_list : MonoBehaviour {

	/// <summary>
	/// Row prefab, instantiated once per offer.
	/// </summary>
	public GameObject eachTransport;
	public RectTransform parent;
    public GameObject transportsList;
	public GameObject spinner;
	public GameObject no_transports;
    public static int selectedID;
    private WWW response;
    private WWWForm postData;
    private int responseFailed;
    /// <summary>
    /// Rows spawned by printList, kept so closeTransportsList can destroy them.
    /// </summary>
    List<GameObject> transports_go = new List<GameObject>();

	void Start(){
		// The list is loaded for the city chosen in the dispatcher as soon as this component
		// starts.
		downloadTransportsList(dispatcher_active_trucks.selectedCityID);
	}

	public void downloadTransportsList(int cityID){
		no_transports.SetActive(false);

        postData = new WWWForm();
        postData.AddField("city_from", cityID);

        responseFailed = 0;
        // The request name is the literal "getTransports", while the polling method name,
        // "downloadTransportsListWait", comes from reflection.
        response = _GLOBAL.online("getTransports", _ENV.URL_LOGISTICS, postData, GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait");
		showSpinner();

        InvokeRepeating(GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait", 0.1f, 0.1f);
    }

    /// <summary>
    /// Same polling pattern as loadTruckWait, but without the waiting overlay. The spinner is
    /// hidden only on a success status, so an error leaves it showing.
    /// </summary>
    private void downloadTransportsListWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed += 1;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error, 3);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
				hideSpiner();
				printList(response);
            }
        }
    }

	void printList(WWW response){
		transportsCollectionStore collection = Transport.storeJson (response);
		// Offers are listed nearest first.
		collection.transports.Sort ((d1, d2) => d1.distance.CompareTo (d2.distance));

		GameObject obj;
		int y = 0;
        // y only sizes the scroll content, at 152 per row, so five offers make it 760 high.
        int height = 152;
        foreach (Transport dsp in collection.transports) {
			obj = Instantiate(eachTransport);
			obj.transform.parent = parent;
			obj.GetComponent<eachRegularTransport>().updateUI(dsp);
			obj.GetComponent<RectTransform>().localScale = Vector3.one;
			obj.GetComponent<RectTransform>().localPosition = new Vector3(440, 0, 0);
			y += height;

			transports_go.Add(obj);
		}
		parent.sizeDelta = new Vector2(parent.sizeDelta.x, y);
		parent.localPosition = new Vector3(50, -5000, parent.localScale.z);

		// An empty offer list shows the no-transports notice.
		if(transports_go.Count == 0){
			no_transports.SetActive(true);
		}else{
			no_transports.SetActive(false);
		}
	}

	public void hideSpiner(){
		transportsList.SetActive(true);
		spinner.SetActive(false);
    }

	public void showSpinner(){
		transportsList.SetActive(false);
		spinner.SetActive(true);
	}

	public void closeTransportsList(){
		// Rows are destroyed and the list emptied; then the popup closes and the dispatcher screen
		// is shown again.
		if(transports_go.Count > 0){
			foreach (GameObject each in transports_go) {
				Destroy(each);
			}
			transports_go.Clear();
		}

		GetComponent<Ricimi.Popup>().Close();
		FindObjectOfType<dispatcher_first>().unhideDispatcher();
	}
}

/****************************/
/****************************/
public class unload : MonoBehaviour {
    /// <summary>
    /// root and unloadPanel are shown one at a time: Start and hideUnloadPanel show root, and
    /// showUnloadPanel shows the panel.
    /// </summary>
    public GameObject root;
    public GameObject unloadPanel;

    public Text cargo;
    public Text drivingTime, totalTime, averageSpeed, moneyReceived, experienceShare;

    public Image trailer;
    public Image cargoDamage;
    public Image drivingTimeProgress, totalTimeProgress, averageSpeedProgress;

    private WWW response;
    private UserTruck truck;
    /// <summary>
    /// The row that opened the panel. showUnloadPanel expects one of dispatcher or p_dispatcher,
    /// and unloadTruckWait calls p_dispatcher whenever dispatcher is null.
    /// </summary>
    private eachOwnDispatcher dispatcher;
    private eachPremiumDispatcher p_dispatcher;

    private WWWForm postData;
    private int responseFailed;

    void Start() {
        root.SetActive(true);
        unloadPanel.SetActive(false);
    }

    /// <summary>
    /// Must run before unloadTruck, which sends the id of the truck stored here.
    /// </summary>
    public void showUnloadPanel(UserTruck truck, eachOwnDispatcher dispatcher = null, eachPremiumDispatcher p_dispatcher = null) {
        root.SetActive(false);
        unloadPanel.SetActive(true);

        try {
            // If the trailer lookup fails, the exception is ignored and the previous sprite stays.
            trailer.sprite = Sprites.getGraphicTrailer(User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).type);
        } catch (Exception e) { }

        this.dispatcher = dispatcher;
        this.p_dispatcher = p_dispatcher;
        this.truck = truck;

        // Replace cargo name if app is translated
		if(selectLang.selected != "it"){
			cargo.text = truck.transport_cargo.ToUpper();
		}else{
			try{
				cargo.text = labels._cargos.Find(Translate => Translate.text == truck.transport_cargo).trans;
			}catch(Exception e){
				cargo.text = truck.transport_cargo.ToUpper();
			}
		}

        // transport_driving_time is in seconds, so time is in whole minutes. Under one minute,
        // time is 0 and the average speed is shown as 0.
        int time = truck.transport_driving_time / 60;
        int totalTime = (_GLOBAL.getTime() - truck.transport_load_time) / 60;
        // Distance / minutes * 60 gives speed per hour. Example: 300 km in 240 min gives 75.
        int speedAverage = time > 0 ? Mathf.RoundToInt(truck.transport_load_distance / time * 60) : 0;

        // Builds hours, minutes and seconds from the whole minutes plus the leftover seconds: 3725
        // s gives 62 minutes, so the parts are 1, 2 and 5, each passed through _GLOBAL.zero.
        drivingTime.text = _GLOBAL.zero(time / 60) + ":" + _GLOBAL.zero(time % 60) + ":" + _GLOBAL.zero(truck.transport_driving_time % 60);
        // Elapsed time since loading, split into parts the same way.
        this.totalTime.text = _GLOBAL.zero(totalTime / 60) + ":" + _GLOBAL.zero(totalTime % 60) + ":" + _GLOBAL.zero((_GLOBAL.getTime() - truck.transport_load_time) % 60);

        if (_ENV.metric) {
            averageSpeed.text = speedAverage + " " + labels.sUnit;
        } else {
            averageSpeed.text = Mathf.RoundToInt(speedAverage * 0.621f) + " " + labels.sUnit;
        }

        moneyReceived.text = truck.transport_revenue.ToString("N0") + " " + labels.currency.ToUpper();

        // Each bar is 0.75 full at the expected pace. With average_driving_time 60 per 100
        // distance units, 300 units in 180 minutes gives 0.75 / 180 * 60 / 100 * 300 = 0.75;
        // faster trips fill more.
        drivingTimeProgress.fillAmount = 0.75f / time * _ENV.average_driving_time / 100 * truck.transport_load_distance;
        totalTimeProgress.fillAmount = 0.75f / totalTime * _ENV.average_total_time / 100 * truck.transport_load_distance;
        // The speed bar fills to 0.75 at exactly _ENV.average_speed and grows with speed.
        averageSpeedProgress.fillAmount = 0.75f / _ENV.average_speed * speedAverage;

        // transport_damage is a percentage: 40 fills the damage bar to 0.4.
        cargoDamage.fillAmount = 0.01f * truck.transport_damage;

        // Volume and pallet loads earn 2.5 experience per weight unit and other loads 1, plus one
        // per full 100 of distance. Weight 10 over 450 gives 25 + 4 = 29, or 14 for other types.
        if (truck.transport_type == "v" || truck.transport_type == "p") experienceShare.text = "+" + Mathf.CeilToInt(truck.transport_weight * 2.5f + Mathf.FloorToInt(truck.transport_load_distance / 100));
        else experienceShare.text = "+" + Mathf.CeilToInt(truck.transport_weight + Mathf.FloorToInt(truck.transport_load_distance / 100));
    }

    public void hideUnloadPanel() {
        root.SetActive(true);
        unloadPanel.SetActive(false);
    }

    /// <summary>
    /// Only the single truck stored by showUnloadPanel is sent, under the same "trucks" field that
    /// loadTruck fills with a list.
    /// </summary>
    public void unloadTruck() {
        postData = new WWWForm();
        postData.AddField("trucks", truck.id);

        responseFailed = 0;
        response = _GLOBAL.online(GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name, _ENV.URL_LOGISTICS, postData, GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait");
        InvokeRepeating(GetType().GetMethod(MethodInfo.GetCurrentMethod().Name).Name + "Wait", 0.1f, 0.1f);
        _GLOBAL.message.startWaiting();
    }

    /// <summary>
    /// Follows the same steps as loadTruckWait: it polls every 0.1 s, releases the online block and
    /// the overlay when done, and retries on _GLOBAL.HTTPERROR up to _GLOBAL.HTTPERRORTRIES times.
    /// </summary>
    private void unloadTruckWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);

            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed += 1;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
            } else {
                _GLOBAL.message.printError(response.error, 3);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            } else if (json.get("status", response, string.Empty) == "success") {
                _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3);

                // Revenue is credited locally from the truck's stored value, while the experience
                // figures are read from data.exp in the reply. A missing or non-numeric field
                // makes int.Parse throw before the dispatcher row is cleared.
                User.company.money += truck.transport_revenue;

                User.me.current_score = int.Parse(json.get("data.exp.current_score", response, string.Empty));
                User.me.level = int.Parse(json.get("data.exp.level", response, string.Empty));
                User.me.next_level = int.Parse(json.get("data.exp.next_level", response, string.Empty));
                User.me.total_score = int.Parse(json.get("data.exp.total_score", response, string.Empty));

                if (dispatcher != null) dispatcher.unloadCargo();
                else p_dispatcher.unloadCargo();

                // The header is refreshed after money and experience change.
                UI.updateHeader();
                hideUnloadPanel();

                // The tutorial's truck bonus is offered only while bonus_truck is still 0.
                if (User.me.bonus_truck == 0) {
                    FindObjectOfType<Tutorial>().getTruckBonusWithDelay();
                }
            }
        }
    }
}
