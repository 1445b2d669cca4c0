/*
 * Drives a supplier-contract screen in steps: it lists companies in the player's city, then one
 * company's demands, then the closest supply for a chosen cargo with the player's idle trucks that
 * fit it, and finally posts a load order for the selected truck. Each server call follows the same
 * pattern: a public method fills a WWWForm, starts the request through _GLOBAL.online and polls a
 * matching "Wait" method with InvokeRepeating until the request is done. All requests share the
 * response, postData and responseFailed fields, so each Wait method reads whichever request was
 * started last. getClosestSupply stores the price, trailer types, load type and distance that
 * selectTruck later uses to compute revenue, and selectTruck sets the truck id that loadTruck
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class warehouse_supplier : MonoBehaviour
{

	public GameObject stepCompanies, stepDemands, companyPrefab, demandsPrefab, truckPrefab, supplyDetails;
	public RectTransform companiesParent, demandsParent, trucksParent;
	public companiesSprites companiesSprites;
	public Text supplyCity, distance, supplyRatio, revenue, truckCity;
	public Image supplyLogo, selectedTruckImg, trailers1_1, trailers2_1, trailers2_2, trailers3_1, trailers3_2, trailers3_3;
	public GameObject supplyDetailsFront;
	public GameObject supplyDetailsInfo;
	public GameObject noTrucks, sendTruck, cannotSendTruck;

	/// <summary>
	/// Distances parsed from the closest-supply response; selectTruck looks up the entry whose "to"
	/// matches a truck's city to show the truck's leg to the supplier.
	/// </summary>
	Store.distancesCollectionStore distances;
	/// <summary>
	/// Black marks that the label's own color has not been captured yet; setSupplyRatioColor
	/// replaces it on first use.
	/// </summary>
	Color defaultColor = Color.black;

	/// <summary>
	/// Company cards from getCompanies; demands_go and trucks_go hold demand rows and truck cards,
	/// so clearAll and the close methods can destroy them.
	/// </summary>
	List<GameObject> go = new List<GameObject>();
	List<GameObject> demands_go = new List<GameObject>();
	List<GameObject> trucks_go = new List<GameObject>();
    /// <summary>
    /// Per-pallet and per-volume weights from the supplier; selectTruck multiplies them by trailer
    /// europal or volume and divides by 1000 to get a load.
    /// </summary>
    int weight_pal, weight_vol;
	/// <summary>
	/// Each character is one trailer type digit accepted by the supplier; getAvailableTrucks
	/// matches trucks against it and setTrailersIcons draws it.
	/// </summary>
	string trailers = string.Empty;
	string load_type = string.Empty;
	/// <summary>
	/// price is the per-unit rate passed to getClosestSupply; _distance is the supplier distance,
	/// shown as is in metric mode and multiplied by 0.621 otherwise.
	/// </summary>
	float price, _distance;

	public string selectedTruckId;
	public string selectedTransportId;

	WWW response;
	WWWForm postData;
	/// <summary>
	/// Counts resends of the current request after the retryable HTTP error, up to
	/// _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	int responseFailed;

	/// <summary>
	/// Posts the selected truck and transport ids; both must already be set by selectTruck and
	/// getClosestSupply.
	/// </summary>
	public void loadTruck()
	{
		postData = new WWWForm();
		postData.AddField("truck_id", selectedTruckId);
		postData.AddField("transport_id", selectedTransportId);
		// The callback name is built from the running method's name plus "Wait", so it always
		// matches the polling method below.
		response = _GLOBAL.online("loadSupplierLongHaul", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		_GLOBAL.message.startWaiting();
	}
	/// <summary>
	/// Polls every 0.01 s until the load request finishes, then updates the local truck copy and
	/// the supply ratio from the reply.
	/// </summary>
	void loadTruckWait()
	{
		// An empty url means no request is pending, so polling stops without touching the result.
		if (response.url == string.Empty)
		{
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		else if (response.isDone == true)
		{
			// Stops polling as soon as the request is done, before the result is handled, so each
			// outcome runs once.
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (response.isDone == true && response.error != null)
		{
			// Only the retryable HTTP error is resent, with the same url and form, and polling
			// restarts at a 0.1 s interval; any other error is shown to the user.
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			}
			else
			{
				_GLOBAL.message.printError(response.error);
			}
		}
		else if (response.isDone == true && response.error == null)
		{
			if (json.get("status", response, string.Empty) == "error")
			{
				_GLOBAL.message.printError(json.get("message", response, string.Empty));
			}
			else if (json.get("status", response, string.Empty) == "success")
			{
				_GLOBAL.message.printSuccess(json.get("message", response, string.Empty));
                // The truck is looked up in the cached User.trucks list, so the fields set below
                // change the local copy without another request.
                Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(selectedTruckId));
                // The truck fields are wrapped in braces so the extracted fragment can be read as
                // its own object by json.get.
                string data = "{" + json.get("data.truck", response, string.Empty) + "}";
                truck.transport_id = int.Parse(json.get("transport_id", data, string.Empty));
                truck.transport_cantity = float.Parse(json.get("transport_cantity", data, string.Empty), CultureInfo.InvariantCulture);
                truck.transport_city = int.Parse(json.get("transport_city", data, string.Empty));
                truck.route_destination = int.Parse(json.get("route_destination", data, string.Empty));
                truck.route_distance = int.Parse(json.get("route_distance", data, string.Empty));
                truck.route_remaining = float.Parse(json.get("route_remaining", data, string.Empty), CultureInfo.InvariantCulture);
                truck.driving_style = int.Parse(json.get("driving_style", data, string.Empty));
                truck.action = json.get("action", data, string.Empty);

                // Fill percentage is 100 divided by the maximum times the available amount,
                // rounded; for example max 200 and available 50 gives 0.5 × 50 = 25%.
                int supplyRatio = Mathf.RoundToInt(100f / float.Parse(json.get("data.load-max", response, string.Empty), CultureInfo.InvariantCulture) * float.Parse(json.get("data.load-available", response, string.Empty), CultureInfo.InvariantCulture));

                setSupplyRatioColor(supplyRatio);
                this.supplyRatio.text = supplyRatio + "%";

                // Removes the loaded truck's card, found by the "truckSupplier" + id name given in
                // getAvailableTrucks.
                Destroy(GameObject.Find("truckSupplier" + truck.id));
                // Destroy takes effect only at the end of the frame, so the search for remaining
                // cards is delayed; without it the destroyed card could still be found and
                // clicked.
                Invoke("moveOtherTruck", 0.1f);
			}
		}
	}
	/// <summary>
	/// Selects the last remaining truck card, or resets the panel to its no-truck state when none
	/// is left.
	/// </summary>
	void moveOtherTruck()
	{
        eachDemandLongHaulTruck[] trucks = FindObjectsOfType<eachDemandLongHaulTruck>();
        
        if(trucks.Length == 0)
        {
            noTrucks.SetActive(true);
            sendTruck.SetActive(false);
            cannotSendTruck.SetActive(true);
            
            revenue.text = " - - - ";
            truckCity.text = " ";
            selectedTruckImg.sprite = null;
            distance.text = string.Empty;
        }else
        {
            trucks[trucks.Length - 1].click();
        }

	}

	/// <summary>
	/// Destroys every spawned card in all three lists and empties the lists, so a rebuilt screen
	/// starts without stale objects.
	/// </summary>
	public void clearAll()
	{
		foreach (GameObject each in go)
			Destroy(each);
		go.Clear();

		foreach (GameObject each in demands_go)
			Destroy(each);
		demands_go.Clear();

		foreach (GameObject each in trucks_go)
			Destroy(each);
		trucks_go.Clear();
	}

	/// <summary>
	/// Requests the companies in the player's company city; getCompaniesWait builds one card per
	/// company.
	/// </summary>
	public void getCompanies()
	{
		postData = new WWWForm();
		postData.AddField("city", User.company.city_id);

		responseFailed = 0;
		response = _GLOBAL.online("getCompaniesFromCity", _ENV.URL_MAP, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	void getCompaniesWait()
	{
		if (response.url == string.Empty)
		{
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		else if (response.isDone == true)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}
		if (response.isDone == true && response.error != null)
		{
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			}
			else
			{
				_GLOBAL.message.printError(response.error);
			}
		}
		else if (response.isDone == true && response.error == null)
		{
			if (json.get("status", response, string.Empty) == "error")
			{
				_GLOBAL.message.printError(json.get("message", response, string.Empty));
			}
			else if (json.get("status", response, string.Empty) == "success")
			{
				string data = json.get("data", response, string.Empty);
				Store.localCompanyCollectionStore localCompanies = Store.LocalCompany.storeJson(response);
				GameObject newCompany;
				foreach (Store.LocalCompany each in localCompanies.companies)
				{
					newCompany = Instantiate(companyPrefab);
					newCompany.transform.parent = companiesParent;
					// The company id doubles as the index into the sprite table, so every id the
					// server returns needs a sprite at that index.
					newCompany.GetComponent<eachCompanySupplier>().logo.sprite = companiesSprites.companies[each.company_id];
					newCompany.GetComponent<eachCompanySupplier>().company_id = each.company_id;
					// Setting transform.parent keeps world scale, so local scale is reset to one
					// to fit the card to its parent.
					newCompany.GetComponent<RectTransform>().localScale = Vector3.one;
					go.Add(newCompany);
				}
				stepCompanies.SetActive(true);
				stepDemands.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Requests one company's demands in the player's city; the reply replaces the company step
	/// with the demand list.
	/// </summary>
	public void getDemands(int company_id)
	{

		postData = new WWWForm();
		postData.AddField("city", User.company.city_id);
		postData.AddField("company_id", company_id);

		responseFailed = 0;
		response = _GLOBAL.online("getDemandsFromCity", _ENV.URL_MAP, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		_GLOBAL.message.startWaiting();
	}
	void getDemandsWait()
	{
		if (response.url == string.Empty)
		{
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		else if (response.isDone == true)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (response.isDone == true && response.error != null)
		{
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			}
			else
			{
				_GLOBAL.message.printError(response.error);
			}
		}
		else if (response.isDone == true && response.error == null)
		{
			if (json.get("status", response, string.Empty) == "error")
			{
				_GLOBAL.message.printError(json.get("message", response, string.Empty));
			}
			else if (json.get("status", response, string.Empty) == "success")
			{
				string data = json.get("data", response, string.Empty);
				Store.companyDemandCollectionStore parentCompanyDemands = Store.CompanyDemand.storeJson(response);
				// Each demand row counts as 95 units, so the content height grows by 95 per row,
				// for example 4 rows give 380.
				int height = 95;
				int totalheight = 0;
				GameObject newParentCompanyDemand;
				foreach (Store.CompanyDemand parentCompanyDemand in parentCompanyDemands.demands)
				{
					newParentCompanyDemand = Instantiate(demandsPrefab);
					newParentCompanyDemand.transform.parent = demandsParent;
					newParentCompanyDemand.GetComponent<eachCompanyDepositTransport>().updateUI(parentCompanyDemand);
					newParentCompanyDemand.GetComponent<RectTransform>().localScale = Vector3.one;
					totalheight += height;
					demands_go.Add(newParentCompanyDemand);
				}

				demandsParent.sizeDelta = new Vector2(demandsParent.sizeDelta.x, totalheight);
				demandsParent.localPosition = new Vector3(-24, -5000, demandsParent.localScale.z);

				stepCompanies.SetActive(false);
				// Hides any open supply panel so only the demand list is shown.
				supplyDetails.SetActive(false);
				stepDemands.SetActive(true);
			}
		}

	}
    
    public void closeDemands()
    {
		foreach (GameObject each in demands_go)
			Destroy(each);
		demands_go.Clear();
        
        stepCompanies.SetActive(true);
        stepDemands.SetActive(false);
    }
    
    /// <summary>
    /// Destroys the truck cards and hides the supply panel, leaving the demand list in place.
    /// </summary>
    public void closeCloseSupplier()
    {
		foreach (GameObject each in trucks_go)
			Destroy(each);
		trucks_go.Clear();
        
        supplyDetails.SetActive(false);
    }

	/// <summary>
	/// Clears the previous truck selection and keeps price for the revenue formula, then requests
	/// the closest supplier of the cargo for the given city and company.
	/// </summary>
	public void getClosestSupply(int city, int company, int cargo, float price)
	{
        selectedTruckImg.sprite = null;
        truckCity.text = string.Empty;
        trailers = string.Empty;
        load_type = string.Empty;
        
        this.price = price;
        
		_GLOBAL.message.startWaiting();
		postData = new WWWForm();
		postData.AddField("city", city);
		postData.AddField("company_id", company);
		postData.AddField("cargo_id", cargo);

		responseFailed = 0;
		response = _GLOBAL.online("getCloseSupplier", _ENV.URL_MAP, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	void getClosestSupplyWait()
	{
		if (response.url == string.Empty)
		{
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		else if (response.isDone == true)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (response.isDone == true && response.error != null)
		{
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			}
			else
			{
				_GLOBAL.message.printError(response.error);
			}
		}
		else if (response.isDone == true && response.error == null)
		{
			if (json.get("status", response, string.Empty) == "error")
			{
				_GLOBAL.message.printError(json.get("message", response, string.Empty));
			}
			else if (json.get("status", response, string.Empty) == "success")
			{
                // The supplier id becomes the transport id that loadTruck sends.
                selectedTransportId = json.get("data.supplier.supplier.id", response, string.Empty);
                
                trailers = json.get("data.supplier.supplier.trailers", response, string.Empty);
				load_type = json.get("data.supplier.supplier.load_type", response, string.Empty);
				weight_pal = int.Parse(json.get("data.supplier.supplier.weight_pal", response, string.Empty));
				weight_vol = int.Parse(json.get("data.supplier.supplier.weight_vol", response, string.Empty));

				supplyLogo.sprite = FindObjectOfType<companiesSprites>().companies[int.Parse(json.get("data.supplier.supplier.company_id", response, string.Empty))];

				int SupplierCity = int.Parse(json.get("data.supplier.supplier.city", response, string.Empty));

				// Find returns null when the city id is not in _ENV.cities, in which case reading
				// its name throws.
				Store.City city = _ENV.cities.cities.Find(City => City.id == SupplierCity);

				supplyCity.text = city.name + " (" + city.country + ")";

                _distance = float.Parse(json.get("data.supplier.distance", response, string.Empty), CultureInfo.InvariantCulture);


				if (_ENV.metric)
				{
					distance.text = _distance + " " + labels.dUnit + " + " + labels.truck;
				}
				else
				{
					// Imperial mode converts with 0.621 and rounds; for example 400 becomes 248.4
					// and shows as 248.
					distance.text = Mathf.RoundToInt(_distance * 0.621f) + " " + labels.dUnit + " + " + labels.truck;
				}

				int supplyRatio = Mathf.RoundToInt(100f / float.Parse(json.get("data.supplier.supplier.max", response, string.Empty), CultureInfo.InvariantCulture) * float.Parse(json.get("data.supplier.supplier.available", response, string.Empty), CultureInfo.InvariantCulture));

				setSupplyRatioColor(supplyRatio);
				this.supplyRatio.text = supplyRatio + "%";
                
                // Revenue and truck fields stay blank until a truck is selected.
                revenue.text = " - - - ";
                truckCity.text = " ";
                selectedTruckImg.sprite = null;
                
				setTrailersIcons(trailers);

				distances = Store.Distance.storeJson(response);

				// Runs after trailers, load_type, weight_pal, weight_vol and distances are set,
				// because the first truck card is clicked during the build and its revenue uses
				// them.
				getAvailableTrucks();
				supplyDetails.SetActive(true);

			}
		}

	}
    
    
    /// <summary>
    /// Colors the ratio green above 85, red below 15 and with the label's original color in
    /// between; 85 and 15 themselves get the original color.
    /// </summary>
    void setSupplyRatioColor(int _supplyRatio)
    {
        if(defaultColor == Color.black) defaultColor = supplyRatio.color;
        
        if(_supplyRatio > 85)
        {
            supplyRatio.color = Color.green;
        }else if(_supplyRatio < 15)
        {
            supplyRatio.color = Color.red;
        }else
        {
            supplyRatio.color = defaultColor;
        }
    }


    /// <summary>
    /// Rebuilds the truck cards from the player's idle trucks and selects the first one.
    /// </summary>
    void getAvailableTrucks()
    {
        
		// Keeps trucks with no city job, no route destination, no cargo, a trailer and a first
		// driver.
		List<Store.UserTruck> trucks = User.trucks
                                           .FindAll(UserTruck => UserTruck.for_city == 0)
			                               .FindAll(UserTruck => UserTruck.route_destination == 0)
			                               .FindAll(UserTruck => UserTruck.transport_cargo == string.Empty)
			                               .FindAll(UserTruck => UserTruck.trailer_id > 0)
			                               .FindAll(UserTruck => UserTruck.driver1 > 0);

		foreach (GameObject each in trucks_go)
			Destroy(each);
		trucks_go.Clear();

		int width = 280;
		int totalWidth = 0;
		int trucksCount = 0;

        GameObject newTruck;
		foreach (Store.UserTruck truck in trucks)
		{
            
			// A truck is shown only if its trailer's type digit appears in the supplier's trailer
			// string; for example type 2 matches "23" but not "13".
			if (trailers.Contains(User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).type.ToString()))
			{
				newTruck = Instantiate(truckPrefab);
				newTruck.transform.parent = trucksParent;
				newTruck.GetComponent<eachDemandLongHaulTruck>().assign(truck);
				newTruck.name = "truckSupplier" + truck.id;
				totalWidth += width;
				trucks_go.Add(newTruck);

				// The post-increment makes only the first shown truck auto-clicked, while still
				// counting every shown truck.
				if (trucksCount++ == 0)
				{
					newTruck.GetComponent<eachDemandLongHaulTruck>().click();
				}
			}
		}

		// Each card adds 280 to the content width, for example 3 trucks give 840.
		trucksParent.sizeDelta = new Vector2(totalWidth, trucksParent.sizeDelta.y);
		trucksParent.localPosition = new Vector3(2000, 6, trucksParent.localScale.z);

		// Switches the send controls depending on whether any truck was shown.
		if (trucksCount == 0)
		{
			noTrucks.SetActive(true);
			sendTruck.SetActive(false);
			cannotSendTruck.SetActive(true);
		}
		else
		{
			noTrucks.SetActive(false);
			sendTruck.SetActive(true);
			cannotSendTruck.SetActive(false);
		}

    }

	/// <summary>
	/// Hides all six icons, then shows the one, two or three slots that match the number of type
	/// digits; an empty string shows none, and digits past the third are not drawn.
	/// </summary>
	void setTrailersIcons(string trailers)
	{
		trailers1_1.gameObject.SetActive(
			false
		);
		trailers2_1.gameObject.SetActive(
			false
		);
		trailers2_2.gameObject.SetActive(
			false
		);
		trailers3_1.gameObject.SetActive(
			false
		);
		trailers3_2.gameObject.SetActive(
			false
		);
		trailers3_3.gameObject.SetActive(
			false
		);

		if (trailers.Length == 1)
		{
			trailers1_1.gameObject.SetActive(
				true
			);
			// Each character is parsed as one trailer type digit for its sprite, so a non-digit
			// character makes int.Parse throw.
			trailers1_1.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(0, 1)));
		}
		else if (trailers.Length == 2)
		{
			trailers2_1.gameObject.SetActive(
				true
			);
			trailers2_2.gameObject.SetActive(
				true
			);
			trailers2_1.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(0, 1)));
			trailers2_2.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(1, 1)));
		}
		else if (trailers.Length >= 3)
		{
			trailers3_1.gameObject.SetActive(
				true
			);
			trailers3_2.gameObject.SetActive(
				true
			);
			trailers3_3.gameObject.SetActive(
				true
			);
			trailers3_1.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(0, 1)));
			trailers3_2.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(1, 1)));
			trailers3_3.sprite = Sprites.getGraphicTrailer(int.Parse(trailers.Substring(2, 1)));
		}
	}

    /// <summary>
    /// Shows the chosen truck, its distance to the supplier and the expected revenue, and stores
    /// its id for loadTruck.
    /// </summary>
    public void selectTruck(Store.UserTruck truck)
    {



        selectedTruckImg.sprite = Sprites.getTruck(truck.truck_id);
        truckCity.text = _ENV.cities.cities.Find(City => City.id == truck.city).name + " (" + _ENV.cities.cities.Find(City => City.id == truck.city).country + ")";

        // The second distance is the truck's leg to the supplier from the stored distances; if
        // looking it up throws, for example when no entry matches, that leg is shown as 0.
        try
        {
            if (_ENV.metric)
            {
                distance.text = _distance + " " + labels.dUnit + " + " + distances.distances.Find(Distance => Distance.to == truck.city).distance + " " + labels.dUnit;
            }
            else
            {
                distance.text = Mathf.RoundToInt(_distance * 0.621f) + " " + labels.dUnit + " + " + Mathf.RoundToInt(distances.distances.Find(Distance => Distance.to == truck.city).distance * 0.62f) + " " + labels.dUnit;
            }
        }
        catch (Exception e)
        {
            if (_ENV.metric)
            {
                distance.text = _distance + " " + labels.dUnit + " + " + "0 " + labels.dUnit;
            }
            else
            {
                distance.text = Mathf.RoundToInt(_distance * 0.621f) + " " + labels.dUnit + " + " + "0 " + labels.dUnit;
            }

        }

        // trailer_cant is the load in the unit of load_type: capacity for "t", volume for "v",
        // europallets for "p"; any other type leaves it 0, so revenue shows 0.
        float trailer_cant = 0f;
        float transp_max_by_truck = 0f;
        if (load_type == "t")
        {
            trailer_cant = User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).capacity;
            transp_max_by_truck = trailer_cant;
        }
        else if (load_type == "v")
        {
            trailer_cant = User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).volume;
            // Volume and pallets are turned into weight by the per-unit weight over 1000; for
            // example 33 pallets at 800 give 26.4.
            transp_max_by_truck = (trailer_cant * weight_vol) / 1000;
        }
        else if (load_type == "p")
        {
            trailer_cant = User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).europal;
            transp_max_by_truck = (trailer_cant * weight_pal) / 1000;
        }
        // When the trailer load exceeds what the truck can pull, the load is scaled down in
        // proportion; for example 33 pallets at 26.4 with a pull of 20 give 33 / 26.4 × 20 = 25.
        if (transp_max_by_truck > Store.Truck.getTruckLoadPower(truck.cc, truck.power, truck.confort_rate, truck.rating))
        {
            float new_tch = Store.Truck.getTruckLoadPower(truck.cc, truck.power, truck.confort_rate, truck.rating);
            trailer_cant = (float)System.Math.Round(((trailer_cant / transp_max_by_truck) * new_tch), 2);
            transp_max_by_truck = new_tch;
            if (load_type == "p")
            {
                // Pallets are whole units, so the scaled count is floored and the weight
                // recomputed; for example 25 pallets at 800 give 20.0.
                trailer_cant = (float)(Mathf.Floor(trailer_cant));
                transp_max_by_truck = (float)System.Math.Round(((trailer_cant * weight_pal) / 1000), 1);
            }
        }
        
        // Revenue is price × load × the distance in hundreds, rounded; for example price 10, load
        // 25 and distance 640 give 10 × 25 × 6 = 1500, formatted with the current culture's group
        // separators.
        revenue.text = "+ " + (price * trailer_cant * Mathf.RoundToInt(_distance / 100f)).ToString("N0") + " " + labels.currency;
        
		selectedTruckId = truck.id.ToString();

	}
	/// <summary>
	/// Switches between the supply details front and info panels, so one of the two is shown.
	/// </summary>
	public void toggleInfo()
	{
		if (supplyDetailsFront.activeSelf)
		{
			supplyDetailsFront.SetActive(false);
			supplyDetailsInfo.SetActive(true);
		}
		else
		{
			supplyDetailsFront.SetActive(true);
			supplyDetailsInfo.SetActive(false);
		}
	}
}
