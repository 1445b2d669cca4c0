/*
 * Shows a popup listing used trucks of one category fetched from the logistics server, shows the
 * details of the selected truck and buys it. Start passes the popup's first argument to
 * getUsedTrucksList. That sends a request and polls it every 0.1 s until the matching Wait method
 * builds one card per truck plus two info cards. Each truck card calls back into showTruck, which
 * fills the detail panel and stores the code that buyTruckNow sends. Both requests share response,
 * postData and responseFailed, so only one request is tracked at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

public class BuyUsedTrucks : MonoBehaviour {

	/// <summary>
	/// The cantity texts show the weight, volume and pallet capacity of city trucks.
	/// </summary>
	public Text truckName, km, consumption, engine, pollution, loadPower, fuelTank, year, price, size, cantityT, cantityV, cantityP; 
	public GameObject truckGO, cityCantity, infoNewTruck, infoBuyDirectly;
	public RectTransform truckParent;
	public Image fatigue, rating, truckPhoto, truckPhotoBG;
	public GameObject loadedContent, spinner;
	/// <summary>
	/// Holds every card instantiated under truckParent, so clearTrucks can destroy them before a
	/// reload.
	/// </summary>
	private List<GameObject> trucksGO = new List<GameObject>();

	private WWWForm postData;
	/// <summary>
	/// Counts resends after a timeout error. It is reset to 0 on each new request and capped by
	/// _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed;

	private UsedTrucksListStore list;

	private WWW response;
    /// <summary>
    /// Set by showTruck from the selected card and sent as truck_code by buyTruckNow.
    /// </summary>
    private int buyTruckCode;

    /// <summary>
    /// Category string sent as which_truck. It is kept so a reload can reuse it and so the list
    /// callback can test it for "City".
    /// </summary>
    private string which_truck;



	void Start () {
		// The popup must be opened with at least one argument, the truck category.
		getUsedTrucksList(GetComponent<PopupArgs>().args[0]);
	}

    public void checkTutorial()
    {
        FindObjectOfType<Tutorial>().tutorialCheck();
    }

	public void getUsedTrucksList(string which_truck){
        this.which_truck = which_truck;
        getUsedTrucksListProceed();
    }


    /// <summary>
    /// Hides the content behind the spinner, sends the request and starts polling. The polled
    /// method name comes from this method's name plus "Wait", so renaming either method breaks the
    /// polling.
    /// </summary>
    public void getUsedTrucksListProceed()
    {
		clearTrucks();
		loadedContent.SetActive(false);
		spinner.SetActive(true);
		postData = new WWWForm();
		postData.AddField("which_truck", which_truck);
		responseFailed = 0;
		response = _GLOBAL.online("getAvailableTrucks", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
	}

	/// <summary>
	/// Needs list to be loaded already, because it searches list.trucks by the list entry id, not
	/// by the catalogue truck id.
	/// </summary>
	public void showTruck(int id, int code){
		UsedTrucksList chosen_truck = list.trucks.Find(delegate(UsedTrucksList UsedTrucksList) {
			return UsedTrucksList.id == id;
		});

		printTruckInfos(chosen_truck);
        buyTruckCode = code;
	}


    public void buyTruckNow()
    {
        postData = new WWWForm();
        postData.AddField("truck_code", buyTruckCode);
        responseFailed = 0;
        response = _GLOBAL.online("buyUsedTruck", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
        _GLOBAL.message.startWaiting();
    }


    public void unhideGarage()
    {
        FindObjectOfType<garage_first>().unhideGarage();
    }

    /// <summary>
    /// Joins the used-truck entry with the static catalogue in _ENV.trucks through truck_id and
    /// engine_id. Both ids must exist there, because truck and engine are used without null checks.
    /// </summary>
    void printTruckInfos(UsedTrucksList truck_list)
    {
        
        Store.Truck truck = _ENV.trucks.trucks.Find(delegate (Store.Truck Truck) {
            return Truck.id == truck_list.truck_id;
        });

        Store.Engine engine = truck.engines.Find(delegate (Store.Engine Engine) {
            return Engine.id == truck_list.engine_id;
        });

        truckName.text = truck.name;
        // Non-metric output converts km to miles (×0.621) and litres to US gallons (×0.264). For
        // example, 120000 km shows as 74520 and a 600 L tank shows as 158.
        if (_ENV.metric) {
            km.text = truck_list.km.ToString("N0")+" " + labels.dUnit;
            fuelTank.text = truck.tank+" "+labels.lUnit;
        } else {
            km.text = Mathf.RoundToInt(truck_list.km*0.621f).ToString("N0")+" " + labels.dUnit;
            fuelTank.text = Mathf.RoundToInt(truck.tank*0.264f)+" "+labels.lUnit;
        }


        year.text = truck_list.year.ToString();

        // The fatigue bar shrinks by 90 units per fatigue point from a 900-unit width. Fatigue 3
        // gives 630 and fatigue 10 gives 0.
        fatigue.rectTransform.sizeDelta = new Vector3(900-(90*truck.fatigue), 50f);

        // truck.rating is used directly as an index into the rating sprite array, so it must be
        // within that array's range.
        rating.sprite = FindObjectOfType<Sprites>().rating[truck.rating];

        truckPhoto.sprite = Sprites.getTruck(truck.id);

        consumption.text = Store.Truck.getConsumtion(engine.base_consum, engine.tone_consum, truck.size);
        this.engine.text = engine.cc.ToString("N1") + "L @ " + engine.power + " " + labels.hp;
        pollution.text = "Euro "+engine.euro;

        price.text = truck_list.price.ToString("N0");

        if (_ENV.metric)
        {
            loadPower.text = Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating).ToString("N1") + " " + labels.tUnit;
        }        
        else
        {
            // Load power is converted from tonnes to pounds by ×2205. For example, 18.4 shows as
            // 40,572.
            loadPower.text = (Store.Truck.getTruckLoadPower(engine.cc, engine.power, truck.fatigue, truck.rating) * 2205f).ToString("N0") + " " + labels.tUnit;
        }           

		// Only city trucks show a size and the capacity block. The size picks the capacity index:
		// 7.5 T is 0, 12 T is 1 and 18 T is 2. Any other size leaves the capacity texts as they
		// were.
		if(truck.for_city == 0){
			size.gameObject.SetActive(false);
			cityCantity.SetActive(false);
		}else{
			size.text = truck.size+" T";
			cityCantity.SetActive(true);
			if(truck.size == 7.5f){
				if (_ENV.metric)
				{
					cantityT.text = _ENV.city_trucks_weight[0].ToString();
					cantityV.text = _ENV.city_trucks_volume[0].ToString();
					cantityP.text = _ENV.city_trucks_pal[0].ToString();
				} else {
					// Imperial figures convert tonnes to pounds (×2205) and cubic metres to cubic
					// feet (×35.31). Pallet counts stay the same.
					cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[0]*2205).ToString();
					cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[0] * 35.31f).ToString();
					cantityP.text = _ENV.city_trucks_pal[0].ToString();
				}
			}else if(truck.size == 12f){
				if (_ENV.metric)
				{
					cantityT.text = _ENV.city_trucks_weight[1].ToString();
					cantityV.text = _ENV.city_trucks_volume[1].ToString();
					cantityP.text = _ENV.city_trucks_pal[1].ToString();
				}
				else {
					cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[1] * 2205).ToString();
					cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[1] * 35.31f).ToString();
					cantityP.text = _ENV.city_trucks_pal[1].ToString();
				}
			}else if(truck.size == 18f){
				if (_ENV.metric)
				{
					cantityT.text = _ENV.city_trucks_weight[2].ToString();
					cantityV.text = _ENV.city_trucks_volume[2].ToString();
					cantityP.text = _ENV.city_trucks_pal[2].ToString();
				}
				else {
					cantityT.text = Mathf.RoundToInt(_ENV.city_trucks_weight[2] * 2205).ToString();
					cantityV.text = Mathf.RoundToInt(_ENV.city_trucks_volume[2] * 35.31f).ToString();
					cantityP.text = _ENV.city_trucks_pal[2].ToString();
				}
			}
		}
    }



    /// <summary>
    /// Polling callback for buyTruckNow. It runs every 0.1 s until the request finishes.
    /// </summary>
    void buyTruckNowWait()
    {
        // An empty URL means no request was sent, so polling simply stops.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        else if (response.isDone)
        {
            // Finishing clears the online block, stops polling and ends the waiting message before
            // the outcome is handled below.
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            _GLOBAL.message.stopWaiting();
        }


        if (response.isDone && response.error != null)
        {
            // if is a time out, resend the http request
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                // Resends the same URL and form. Polling was cancelled above, so it has to be
                // restarted.
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3f);

                // On success the new truck is added to the player's trucks, the popup closes and
                // the garage is shown again. The price is then subtracted locally from the company
                // money. data.price must parse as an int or Int32.Parse throws before the header
                // refresh.
                User.trucks.Add(Store.UserTruck.storeTruck(response, "data.truck"));
                GetComponent<Ricimi.Popup>().Close();
                unhideGarage();
                User.company.money -= System.Int32.Parse(json.get("data.price", response, string.Empty));
                UI.updateHeader();

                // A tutorial value of 0 triggers a finishTutorial request. No response is tracked
                // for it.
                if(User.me.tutorial == 0)
                    _GLOBAL.online("finishTutorial", _ENV.URL_LOGISTICS);

                // A block_more value of "1" stamps last_truck with the current time from
                // _GLOBAL.getTime.
                if (json.get("block_more", response, string.Empty) == "1")
                {
                    User.me.last_truck = _GLOBAL.getTime();
                }
            }
        }
    }


    /// <summary>
    /// Polling callback for the list request. It follows the same stop, retry and error rules as
    /// buyTruckNowWait, and it also reveals the content once the request is done.
    /// </summary>
    void getUsedTrucksListProceedWait(){
		if(response.url == string.Empty){
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}else if(response.isDone){
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			loadedContent.SetActive(true);
			spinner.SetActive(false);
		}


		if(response.isDone && response.error != null){
			// if is a time out, resend the http request
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){
				responseFailed++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			}else{
				_GLOBAL.message.printError(response.error, 3f);
			}
		}else if(response.isDone && response.error == null){
			if(json.get("status", response, string.Empty) == "error"){
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);

			}else if(json.get("status", response, string.Empty) == "success"){
				list = UsedTrucksList.storeJson(response);

				// Resetting the shared static selection lets the first card select itself.
				// selectThisTruck then sets selectedTruck to that card's listID, so later cards
				// are skipped unless that id is 0.
				eachTruck.selectedTruck = 0;

				// Each card adds 237 to the strip width. Three trucks plus the two info cards give
				// 5 × 237 = 1185.
				int width = 237, count = 0;;
				GameObject instatiatedTruck;
				foreach(UsedTrucksList truck in list.trucks){
					instatiatedTruck = Instantiate(truckGO);
					instatiatedTruck.transform.parent = truckParent.transform;
					instatiatedTruck.transform.localScale = Vector3.one;
					instatiatedTruck.GetComponent<eachTruck>().truckPhoto.sprite = Sprites.getTruck(truck.truck_id);
					instatiatedTruck.GetComponent<eachTruck>().truckPhotoMask.sprite = Sprites.getTruck(truck.truck_id);
					// The rating comes from the catalogue truck matching truck_id. A missing id
					// would make Find return null here.
					instatiatedTruck.GetComponent<eachTruck>().rating.sprite = Sprites.getRating(_ENV.trucks.trucks.Find(delegate (Store.Truck Truck) {
                        return Truck.id == truck.truck_id;
                    }).rating);
					instatiatedTruck.GetComponent<eachTruck>().code = truck.code;
					instatiatedTruck.GetComponent<eachTruck>().listID = truck.id;
					instatiatedTruck.GetComponent<eachTruck>().truckID = truck.truck_id;
					instatiatedTruck.GetComponent<eachTruck>().whereIsUsed = eachTruck.location.buyUsedTrucks;
					if(eachTruck.selectedTruck == 0){
						instatiatedTruck.GetComponent<eachTruck>().selectThisTruck();
					}
					count += width;
					trucksGO.Add(instatiatedTruck);
				}

				instatiatedTruck = Instantiate(infoNewTruck);
				instatiatedTruck.transform.parent = truckParent.transform;
				instatiatedTruck.transform.localScale = Vector3.one;
				count += width;
				trucksGO.Add(instatiatedTruck);

                // Sets the static for_city flag on BuyTrucksDirectly from whether the category
                // string contains "City". This happens before the buy-directly card is created.
                if (which_truck.Contains("City")) BuyTrucksDirectly.for_city = 1;
                else BuyTrucksDirectly.for_city = 0;
                
				instatiatedTruck = Instantiate(infoBuyDirectly);
				instatiatedTruck.transform.parent = truckParent.transform;
				instatiatedTruck.transform.localScale = Vector3.one;
				count += width;
				trucksGO.Add(instatiatedTruck);

				// Widens the parent to fit every card, including the two info cards, then sets its
				// fixed local position.
				truckParent.sizeDelta = new Vector2(count, truckParent.sizeDelta.y);
				truckParent.localPosition = new Vector3(5000, -425, truckParent.localScale.z);
			}
		}
	}

	/// <summary>
	/// Destroys all cards from the previous load so a reload does not stack duplicates.
	/// </summary>
	void clearTrucks(){
		foreach (GameObject instatiatedTruck in trucksGO) {
			Destroy (instatiatedTruck);
		}
		trucksGO.Clear ();
	}


	[System.Serializable]
	private class UsedTrucksList {
		public int id;
		public int code;
        public int truck_id;
        public int engine_id;
		public int km;
		public int year;
		public int price;
		public int city;

		/// <summary>
		/// Extracts the data.trucks part of the response and deserialises it into the wrapper
		/// class.
		/// </summary>
		public static UsedTrucksListStore storeJson(WWW response){
			string jsonString = json.get ("data.trucks", response, "trucks");
			return JsonUtility.FromJson<UsedTrucksListStore>(jsonString);
		}
	}



	[System.Serializable]
	private class UsedTrucksListStore {
		public List<UsedTrucksList> trucks = new List<UsedTrucksList>();
	}
}
