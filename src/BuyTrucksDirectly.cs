/*
 * Lists every visible catalogue truck of one category for purchase with VTP, paid from the user's
 * diamonds, and handles that purchase. The static for_city, which BuyNewTrucks sets while building
 * its list, picks city or non-city trucks on Start. The global catalogue list is sorted in place,
 * by price or by city_pos, and then filtered by for_city and hide == 0. showTruck and
 * printEngineInfos fill a detail panel the same way the listing screen does, and the buy button
 * also shows the VTP cost. buyTruckNow posts the catalogue id and the selected engine, and the
 * poll retries transport errors and on success adds the truck and deducts VTP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class BuyTrucksDirectly : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by all instances and must be set before this component's Start runs.
    /// </summary>
    public static int for_city;
    
    public Text truckName, consumption, engine, pollution, loadPower, fuelTank, year, price, size, cantityT, cantityV, cantityP, buyText;
    public GameObject engineGO, truckGO, cityCantity;
    public RectTransform engineParent, truckParent;
    public Image fatigue, rating, truckPhoto, truckPhotoBG;
    private string which_truck;
    private Store.Truck truck;
    private int buyTruckCode;
    private List<GameObject> enginesGO = new List<GameObject>();
    private List<GameObject> trucksGO = new List<GameObject>();


    //online
    private WWWForm postData;
    private int responseFailed;
    private WWW response;


    void Start()
    {
        // The static value is passed in, so the list matches the category chosen on the listing
        // screen.
        getNewTrucksListProceedWait(for_city);
    }

    void getNewTrucksListProceedWait(int for_city)
    {
        if (for_city == 0)
        {
            // Sorting changes the shared _ENV.trucks.trucks list itself, so every other reader of
            // the catalogue sees the new order afterwards.
            _ENV.trucks.trucks.Sort((d1, d2) => d1.price.CompareTo(d2.price));
        }
        else
        {
            _ENV.trucks.trucks.Sort((d1, d2) => d1.city_pos.CompareTo(d2.city_pos));
        }
        eachTruck.selectedTruck = 0;
        int increment = 237, n_trucks = 0;
        // Only trucks of the chosen category with hide equal to 0 are listed.
        foreach (Store.Truck truck in _ENV.trucks.trucks.FindAll(Truck => Truck.for_city == for_city).FindAll(Truck => Truck.hide == 0))
        {
                GameObject truckItem = Instantiate(truckGO);
                truckItem.transform.parent = truckParent.transform;
                truckItem.transform.localScale = Vector3.one;
                truckItem.GetComponent<eachTruck>().truckPhoto.sprite = Sprites.getTruck(truck.id);
                truckItem.GetComponent<eachTruck>().truckPhotoMask.sprite = Sprites.getTruck(truck.id);
                truckItem.GetComponent<eachTruck>().rating.sprite = Sprites.getRating(truck.rating);
                // There is no listing code here, so both the list id and the truck id hold the
                // catalogue id.
                truckItem.GetComponent<eachTruck>().truckID = truck.id;
                truckItem.GetComponent<eachTruck>().listID = truck.id;
                // Marks the item as used on this screen, unlike the buyNewTrucks location used by
                // the listing screen.
                truckItem.GetComponent<eachTruck>().whereIsUsed = eachTruck.location.buyPremiumTrucks;
                if (eachTruck.selectedTruck == 0)
                {
                    truckItem.GetComponent<eachTruck>().selectThisTruck();
                }
                n_trucks += increment;
                trucksGO.Add(truckItem);
        }
        // The width is 237 per truck, so five trucks give 1185.
        truckParent.sizeDelta = new Vector2(n_trucks, truckParent.sizeDelta.y);
        truckParent.localPosition = new Vector3(5000, -425, truckParent.localScale.z);
    }

    public void showTruck(int truckID)
    {
        // listEngines and printTruckInfos both read truck, so it is assigned first.
        truck = _ENV.trucks.trucks.Find(Truck => Truck.id == truckID);
        listEngines();
        printTruckInfos();
    }

    public void printEngineInfos(Store.Engine engine)
    {
        consumption.text = Store.Truck.getConsumtion(engine.base_consum, engine.tone_consum, truck.size);
        this.engine.text = engine.cc.ToString("N1") + "L @ " + engine.power + " " + labels.hp;
        pollution.text = "Euro " + engine.euro;
        price.text = (truck.price + engine.price).ToString("N0");
        // The VTP price is the total price divided by _ENV.truck_vtp at index rating - 1, rounded
        // up with CeilToInt. So rating 1 uses the first rate, while the rating sprite is indexed
        // by rating itself.
        buyText.text = labels.buy.ToUpper() + " - " + Mathf.CeilToInt((truck.price + engine.price) / _ENV.truck_vtp[truck.rating - 1]) + " VTP";
        if (_ENV.metric)
        {
            loadPower.text = Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating).ToString("N1") + " " + labels.tUnit;
        }
        else {
            // Tonnes are multiplied by 2205 to get pounds, so 20.0 t shows as "44,100".
            loadPower.text = (Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating) * 2205).ToString("N0") + " " + labels.tUnit;
        }
    }

    public void buyTruckNow()
    {
        postData = new WWWForm();
        // Posts the catalogue truck id, not a listing code.
        postData.AddField("truck_id", truck.id);
        postData.AddField("engine", eachEngine.selectedEngine);
        responseFailed = 0;
        response = _GLOBAL.online("buyTruckVTP", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name);
        InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
        // The waiting indicator stays on until buyTruckNowWait sees the request finish.
        _GLOBAL.message.startWaiting();
    }
    public void unhideGarage()
    {
        FindObjectOfType<garage_first>().unhideGarage();
    }

    //graphic things
    void printTruckInfos()
    {
        truckName.text = truck.name;
        if (_ENV.metric)
        {
            fuelTank.text = truck.tank + " " + labels.lUnit;
        }
        else {
            // Litres are converted to US gallons with 0.264 and rounded, so 400 L shows as 106.
            fuelTank.text = Mathf.RoundToInt(truck.tank * 0.264f) + " " + labels.lUnit;
        }
        year.text = truck.year_max.ToString();
        // The bar is 900 wide, minus 90 per fatigue point, so fatigue 3 gives 630.
        fatigue.rectTransform.sizeDelta = new Vector2(900 - (90 * truck.fatigue), 50);
        rating.sprite = FindObjectOfType<Sprites>().rating[truck.rating];
        truckPhoto.sprite = Sprites.getTruck(truck.id);
        if (truck.for_city == 0)
        {
            size.gameObject.SetActive(false);
            cityCantity.SetActive(false);
        }
        else
        {
            size.text = truck.size + " T";
            cityCantity.SetActive(true);
            // Sizes 7.5, 12 and 18 select index 0, 1 and 2 of the capacity arrays. Any other size
            // leaves the texts unchanged.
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
        // An empty URL stops the poll without handling any result.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
        }
        else {
            // Once the request is done, the poll is cancelled, the block is released and the
            // waiting indicator is hidden before the result is handled.
            if (response.isDone)
            {
                _GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
                CancelInvoke(MethodInfo.GetCurrentMethod().Name);
                _GLOBAL.message.stopWaiting();
            }
            if (response.isDone && response.error != null)
            {
                // Here the retry applies to a transport error equal to _GLOBAL.HTTPERROR. It
                // resends the form and restarts this poll, up to HTTPERRORTRIES times.
                if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    responseFailed++;
                    response = _GLOBAL.online(response.url, postData, string.Empty);
                    InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
                }
                else
                {
                    _GLOBAL.message.printError(response.error, 3);
                }
            }
            else if (response.isDone && response.error == null)
            {
                // A server-side error shows the server's message.
                if (json.get("status", response, string.Empty) == "error")
                {
                    _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
                }
                else if (json.get("status", response, string.Empty) == "success")
                {
                    _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3);
                    // On success the truck is added and "data.vtp" is deducted from diamonds.
                    // int.Parse throws if that field is missing. The popup stays open afterwards.
                    User.trucks.Add(Store.UserTruck.storeTruck(response, "data.truck"));
                    User.me.diamonds -= int.Parse(json.get("data.vtp", response, string.Empty));
                    UI.updateHeader();
                    
                }
            }
        }
    }

    void listEngines()
    {
        clearEngines();
        // Items are selected only while selectedEngine is still 0, and resetting it lets the first
        // engine be selected.
        eachEngine.selectedEngine = 0;
        int increment_engine = 185, n_engine = 0;
        // Sorting the truck's engine list in place puts the cheapest engine first, so it is the
        // one selected by default.
        truck.engines.Sort((d1, d2) => d1.price.CompareTo(d2.price));
        foreach (Store.Engine engine in truck.engines)
        {
            GameObject newEngine = Instantiate(engineGO);
            newEngine.transform.parent = engineParent.transform;
            newEngine.GetComponent<eachEngine>().saveEngine(engine);
            // Marks each engine item as belonging to this screen.
            newEngine.GetComponent<eachEngine>().whereIsUsed = eachEngine.location.buyPremiumTruck;
            if (eachEngine.selectedEngine == 0)
            {
                newEngine.GetComponent<eachEngine>().selectThisEngine();
            }
            n_engine += increment_engine;
            enginesGO.Add(newEngine);
        }
        // The engine content width is 185 per engine, and its position is reset to a fixed start.
        engineParent.sizeDelta = new Vector2(n_engine, engineParent.sizeDelta.y);
        engineParent.localPosition = new Vector3(2000, -475, engineParent.localScale.z);
    }
    /// <summary>
    /// Destroys the previous engine items so that repeated showTruck calls don't stack them.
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
    /// Destroys the truck items kept in trucksGO and empties the list.
    /// </summary>
    void clearTrucks()
    {
        foreach (GameObject eachTruck in trucksGO)
        {
            Destroy(eachTruck);
        }
        trucksGO.Clear();
    }
}
