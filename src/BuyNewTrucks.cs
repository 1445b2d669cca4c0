/*
 * Shows the new trucks offered for sale in a popup and lets the player buy one with a chosen
 * engine. On Start, the popup's first argument names the truck category, which is posted to the
 * server. A repeating 0.1 s poll then waits for the reply and builds a horizontal list of truck
 * items, followed by two fixed extra items. showTruck is the entry point for a chosen item: it
 * looks the truck up in the global catalogue, rebuilds the engine list and prints the truck's
 * data, and printEngineInfos adds the engine-dependent figures. buyTruckNow posts the listing code
 * and the selected engine, and a second poll applies the result to the user's trucks and money.
 * Each request shares the response, postData and responseFailed fields with its poll, so only one
 * request is tracked at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class BuyNewTrucks : MonoBehaviour {

    /// <summary>
    /// cantityT, cantityV and cantityP show a city truck's capacity as weight, volume and pallets,
    /// taken from the _ENV city_trucks arrays.
    /// </summary>
    public Text truckName, km, consumption, engine, pollution, loadPower, fuelTank, year, price, size, cantityT, cantityV, cantityP;
    public GameObject engineGO, truckGO, cityCantity, infoNewTruck, infoBuyDirectly;
    public RectTransform engineParent, truckParent;
    public Image fatigue, rating, truckPhoto, truckPhotoBG;
    public GameObject loadedContent, spinner, noTrucks;
    /// <summary>
    /// Category string sent as which_truck; it is also checked for "City" to tell BuyTrucksDirectly
    /// which trucks to offer.
    /// </summary>
    private string which_truck;
    private Store.Truck truck;
    /// <summary>
    /// Listing code of the shown truck, set by showTruck and posted as truck_code when buying.
    /// </summary>
    private int buyTruckCode;
    /// <summary>
    /// Every instantiated engine and truck item is kept here so clearEngines and clearTrucks can
    /// destroy them before a rebuild.
    /// </summary>
    private List<GameObject> enginesGO = new List<GameObject>();
    private List<GameObject> trucksGO = new List<GameObject>();


    //online
    private WWWForm postData;
    /// <summary>
    /// Retry counter, reset to 0 before each request and compared with _GLOBAL.HTTPERRORTRIES by
    /// the polls.
    /// </summary>
    private int responseFailed;
    private WWW response;


    void Start()
    {
        // Expects a PopupArgs component on the same object with at least one argument.
        getNewTrucksList(GetComponent<PopupArgs>().args[0]);
    }

    public void getNewTrucksList(string which_truck)
    {
        this.which_truck = which_truck;
        getNewTrucksListProceed();
    }


    //online methods
    public void getNewTrucksListProceed()
    {
        // Old items are destroyed and only the spinner stays visible until the poll finishes.
        clearTrucks();
        loadedContent.SetActive(false);
        noTrucks.SetActive(false);
        spinner.SetActive(true);
        postData = new WWWForm();
        postData.AddField("which_truck", this.which_truck);
        responseFailed = 0;
        // The current method name is passed to _GLOBAL.online along with the action name, URL and
        // form.
        response = _GLOBAL.online("getAvailableTrucks", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name);
        // The poll is found by name: this method's name plus "Wait" gives
        // getNewTrucksListProceedWait, which runs every 0.1 s until it cancels itself, so renaming
        // either method breaks the link.
        InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    public void showTruck(int id, int code)
    {
        // listEngines and printTruckInfos both read truck, so it has to be assigned before they
        // run.
        truck = _ENV.trucks.trucks.Find(Truck => Truck.id == id);
        listEngines();
        printTruckInfos();
        buyTruckCode = code;
    }

    public void printEngineInfos(Store.Engine engine)
    {
        // Consumption is computed from the engine's base and per-tonne values together with the
        // truck size.
        consumption.text = Store.Truck.getConsumtion(engine.base_consum, engine.tone_consum, truck.size);
        this.engine.text = engine.cc.ToString("N1") + "L @ " + engine.power + " " + labels.hp;
        pollution.text = "Euro " + engine.euro;
        // The shown price is the chassis price plus the engine price, formatted with group
        // separators (50000 + 8000 gives "58,000" in a culture that uses commas).
        price.text = (truck.price + engine.price).ToString("N0");
        if (_ENV.metric)
        {
            loadPower.text = Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating).ToString("N1") + " " + labels.tUnit;
        }
        else {
            // Imperial units multiply tonnes by 2205 to get pounds, so 20.0 t shows as "44,100".
            loadPower.text = (Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating) * 2205).ToString("N0") + " " + labels.tUnit;
        }
    }

    public void buyTruckNow()
    {
        postData = new WWWForm();
        postData.AddField("truck_code", buyTruckCode);
        // eachEngine.selectedEngine is a static value shared by all engine items and holds the
        // current engine choice.
        postData.AddField("engine", eachEngine.selectedEngine);
        responseFailed = 0;
        response = _GLOBAL.online("buyNewTruck", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name);
        InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
        // The waiting indicator stays on until buyTruckNowWait sees the request finish.
        _GLOBAL.message.startWaiting();
    }
    public void unhideGarage() {
        // Needs a garage_first object in the scene.
        FindObjectOfType<garage_first>().unhideGarage();
    }

    //graphic things
    void printTruckInfos()
    {
        truckName.text = truck.name;
        km.text = "0 " + labels.dUnit;
        if (_ENV.metric)
        {
            fuelTank.text = truck.tank + " " + labels.lUnit;
        }
        else {
            // Imperial tank size converts litres to US gallons with 0.264 and rounds, so 400 L
            // shows as 106.
            fuelTank.text = Mathf.RoundToInt(truck.tank * 0.264f) + " " + labels.lUnit;
        }
        year.text = truck.year_max.ToString();
        // The fatigue bar is 900 wide, minus 90 per fatigue point: fatigue 3 gives 630, and
        // fatigue 10 gives 0.
        fatigue.rectTransform.sizeDelta = new Vector2(900 - (90 * truck.fatigue), 50);
        // The rating sprite array is indexed directly by the rating value.
        rating.sprite = FindObjectOfType<Sprites>().rating[truck.rating];
        truckPhoto.sprite = Sprites.getTruck(truck.id);
        // Non-city trucks hide the size label and the capacity panel.
        if (truck.for_city == 0) {
            size.gameObject.SetActive(false);
            cityCantity.SetActive(false);
        } else {
            size.text = truck.size + " T";
            cityCantity.SetActive(true);
            // Sizes 7.5, 12 and 18 select index 0, 1 and 2 of the capacity arrays. Any other size
            // leaves the capacity texts unchanged.
            if (truck.size == 7.5)
            {
                if (_ENV.metric)
                {
                    cantityT.text = _ENV.city_trucks_weight[0].ToString();
                    cantityV.text = _ENV.city_trucks_volume[0].ToString();
                    cantityP.text = _ENV.city_trucks_pal[0].ToString();
                }
                else
                {
                    cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[0] * 2205).ToString();
                    // Volume is converted from cubic metres to cubic feet with 35.31. The pallet
                    // count needs no conversion.
                    cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[0] * 35.31f).ToString();
                    cantityP.text = _ENV.city_trucks_pal[0].ToString();
                }
            }
            else if (truck.size == 12)
            {
                if (_ENV.metric)
                {
                    cantityT.text = _ENV.city_trucks_weight[1].ToString();
                    cantityV.text = _ENV.city_trucks_volume[1].ToString();
                    cantityP.text = _ENV.city_trucks_pal[1].ToString();
                }
                else
                {
                    cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[1] * 2205).ToString();
                    cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[1] * 35.31f).ToString();
                    cantityP.text = _ENV.city_trucks_pal[1].ToString();
                }
            }
            else if (truck.size == 18)
            {
                if (_ENV.metric)
                {
                    cantityT.text = _ENV.city_trucks_weight[2].ToString();
                    cantityV.text = _ENV.city_trucks_volume[2].ToString();
                    cantityP.text = _ENV.city_trucks_pal[2].ToString();
                }
                else
                {
                    cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[2] * 2205).ToString();
                    cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[2] * 35.31f).ToString();
                    cantityP.text = _ENV.city_trucks_pal[2].ToString();
                }
            }
        }
    }






    void buyTruckNowWait()
    {
        // A response with an empty URL stops the poll without any further action.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
        }
        else {
            // Once the request is done, the poll is cancelled, the online block is released and
            // the waiting indicator is hidden, so the result below is handled only on this tick.
            if (response.isDone)
            {
                _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
                CancelInvoke(MethodInfo.GetCurrentMethod().Name);
                _GLOBAL.message.stopWaiting();
            }
            if (response.isDone && response.error != null)
            {
                _GLOBAL.message.printError(response.error, 3);
            }
            else if (response.isDone && response.error == null)
            {
                // Missing fields read as string.Empty, so a status other than "error" or "success"
                // is ignored.
                if (json.get("status", response, string.Empty) == "error")
                {
                    if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
                    {
                        responseFailed++;
                        // A retry resends the same form to the same URL and restarts this poll.
                        response = _GLOBAL.online(response.url, postData, string.Empty);
                        InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
                    }
                    else {
                        _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
                    }
                } else if (json.get("status", response, string.Empty) == "success") {
                    _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3);
                    // The purchased truck is built from the "data.truck" part of the reply and
                    // added to the user's trucks.
                    User.trucks.Add(Store.UserTruck.storeTruck(response, "data.truck"));
                    // The popup closes and the garage view is shown again before the money is
                    // updated.
                    GetComponent<Ricimi.Popup>().Close();
                    unhideGarage();
                    // int.Parse throws if "data.price" is missing, because the default is an empty
                    // string.
                    User.company.money -= int.Parse(json.get("data.price", response, string.Empty));
                    UI.updateHeader();
                    // When the server returns block_more as "1", the current time is stored as the
                    // user's last truck purchase.
                    if (json.get("block_more", response, string.Empty) == "1") { 
                        User.me.last_truck = _GLOBAL.getTime();
                    }
                }
            }
        }
    }

    void listEngines()
    {
        clearEngines();
        // Items are selected only while selectedEngine is still 0, and resetting it here lets the
        // first engine be selected.
        eachEngine.selectedEngine = 0;
        // Each engine item adds 185 to the content width, so three engines give 555.
        int increment_engine = 185, n_engine = 0;
        foreach (Store.Engine engine in truck.engines)
        {
            GameObject newEngine = Instantiate(engineGO);
            newEngine.transform.parent = engineParent.transform;
            newEngine.GetComponent<eachEngine>().saveEngine(engine);
            newEngine.GetComponent<eachEngine>().whereIsUsed = eachEngine.location.buyNewTrucks;
            if (eachEngine.selectedEngine == 0)
            {
                newEngine.GetComponent<eachEngine>().selectThisEngine();
            }
            n_engine += increment_engine;
            enginesGO.Add(newEngine);
        }
        // The content is sized to fit the items, and its position is reset to a fixed start.
        engineParent.sizeDelta = new Vector2(n_engine, engineParent.sizeDelta.y);
        engineParent.localPosition = new Vector3(2000, -475, engineParent.localScale.z);
    }

    void getNewTrucksListProceedWait() {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
        }
        else {
            if (response.isDone)
            {
                _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
                CancelInvoke(MethodInfo.GetCurrentMethod().Name);
                spinner.SetActive(false);
            }
            if (response.isDone && response.error != null)
            {
                _GLOBAL.message.printError(response.error, 3);
            }
            else if (response.isDone && response.error == null)
            {
                if (json.get("status", response, string.Empty) == "error")
                {
                    if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
                    {
                        responseFailed++;
                        response = _GLOBAL.online(response.url, postData, string.Empty);
                        InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
                    }
                    else {
                        _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
                    }
                } else if (json.get("status", response, string.Empty) == "success") {
                    // Parses the "data.trucks" part of the reply into NewTrucksListStore.
                    NewTrucksListStore trucks = NewTrucksList.storeJson(response);
                    eachTruck.selectedTruck = 0;
                    // Each item adds 237 to the content width. trucks_counted decides whether the
                    // empty-list message is shown.
                    int increment = 237, nTrucks = 0, trucks_counted = 0;
                    foreach (NewTrucksList truck in trucks.trucks)
                    {
                        GameObject truckItem = Instantiate(truckGO);
                        truckItem.transform.parent = truckParent.transform;
                        truckItem.transform.localScale = Vector3.one;
                        truckItem.GetComponent<eachTruck>().truckPhoto.sprite = Sprites.getTruck(truck.truck_id);
                        truckItem.GetComponent<eachTruck>().truckPhotoMask.sprite = Sprites.getTruck(truck.truck_id);
                        // The rating sprite comes from the catalogue entry that matches the
                        // listing's truck_id.
                        truckItem.GetComponent<eachTruck>().rating.sprite = Sprites.getRating(_ENV.trucks.trucks.Find(Truck => Truck.id == truck.truck_id).rating);
                        // The listing code and list id are stored on the item, and showTruck later
                        // receives the catalogue id and the code.
                        truckItem.GetComponent<eachTruck>().code = truck.code;
                        truckItem.GetComponent<eachTruck>().listID = truck.id;
                        truckItem.GetComponent<eachTruck>().truckID = truck.truck_id;
                        truckItem.GetComponent<eachTruck>().whereIsUsed = eachTruck.location.buyNewTrucks;

                        if (eachTruck.selectedTruck == 0)
                        {
                            truckItem.GetComponent<eachTruck>().selectThisTruck();
                        }
                        nTrucks += increment;
                        trucks_counted++;
                        trucksGO.Add(truckItem);
                    }
                    // With no listed trucks, the "no trucks" message replaces the content, but the
                    // two extra items below are still added.
                    if(trucks_counted == 0) { 
                        noTrucks.SetActive(true);
                        loadedContent.SetActive(false);
                    }
                    else {
                        noTrucks.SetActive(false);
                        loadedContent.SetActive(true);
                    }
                    //new truck
                    GameObject newTruck = Instantiate(infoNewTruck);
                    newTruck.transform.parent = truckParent.transform;
                    newTruck.transform.localScale = Vector3.one;
                    nTrucks += increment;
                    trucksGO.Add(newTruck);
                    // The check for "City" is case-sensitive. It sets the static for_city, which
                    // BuyTrucksDirectly reads in its Start.
                    if (which_truck.Contains("City"))
                    {
                        BuyTrucksDirectly.for_city = 1;
                    }
                    else {
                        BuyTrucksDirectly.for_city = 0;
                    }
                    GameObject buyTruckDirectly = Instantiate(infoBuyDirectly);
                    buyTruckDirectly.transform.parent = truckParent.transform;
                    buyTruckDirectly.transform.localScale = Vector3.one;
                    nTrucks += increment;
                    trucksGO.Add(buyTruckDirectly);
                    //end new truck

                    truckParent.sizeDelta = new Vector2(nTrucks, truckParent.sizeDelta.y);
                    // The list is reset to a fixed start position.
                    truckParent.localPosition = new Vector3(5000, -425, truckParent.localScale.z);
                }
            }
        }
    }
    /// <summary>
    /// Destroys every engine item and empties the list, so repeated showTruck calls don't stack
    /// items.
    /// </summary>
    void clearEngines()
    {
        foreach (GameObject eachEngine in enginesGO)
        {
            Destroy(eachEngine);
        }
        enginesGO.Clear();
    }

    /// <summary>
    /// Destroys the truck items and the two extra items.
    /// </summary>
    void clearTrucks()
    {
        foreach (GameObject eachTruck in trucksGO)
        {
            Destroy(eachTruck);
        }
        trucksGO.Clear();
    }

    /// <summary>
    /// One server listing: its list id, the purchase code and the catalogue truck_id.
    /// </summary>
    [System.Serializable]
    private class NewTrucksList
    {
        public int id;
        public int code;
        public int truck_id;
        public static NewTrucksListStore storeJson(WWW response)
        {
            // JsonUtility maps JSON only onto an object, so the text is read into
            // NewTrucksListStore, whose trucks field must match the key in that text.
            string json_teste = json.get("data.trucks", response, "trucks");
            return JsonUtility.FromJson<NewTrucksListStore>(json_teste);
        }
    }

    /// <summary>
    /// Wrapper that gives JsonUtility an object holding the listing array.
    /// </summary>
    [System.Serializable]
    private class NewTrucksListStore
    {
        public List<NewTrucksList> trucks = new List<NewTrucksList>();
    }
}
