/*
 * Drives a warehouse screen that lists stored cargo, shows the demand details for one cargo, and
 * sends a chosen city truck and driver to carry it. getWarehouseStorage, getCompanyDemand and
 * loadTruck each post a form through _GLOBAL.online and then poll the matching "...Wait" method
 * with InvokeRepeating; the polled method's name is built at runtime from
 * MethodBase.GetCurrentMethod().Name. All three share response, postData and responseFailed, so
 * starting one request replaces whatever the previous one left there. The demand reply sets price,
 * load_type and totalDistance, which selectTruck later reads to show reward, quantity and ETA.
 * Update keeps the send button in step with the selected truck and driver ids.
 */
using Store;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class warehouse_storage : MonoBehaviour
{
	public GameObject cargoPrefab;

	public GameObject truckPrefab;

	public GameObject driverPrefab;

	public RectTransform cargoParent;

	public RectTransform trucksParent;

	public RectTransform driversParent;

	public Image companyLogo;

	public Text demandCity;

	public Text distance;

	public Text eta;

	public Text reward;

	public Text demandRatio;

	public Text cantity;

	public GameObject demandDetails;

	public GameObject sendButton;

	public GameObject cannotSend;

	public GameObject noTrucksWarning;

	public GameObject noDriversWarning;

	public GameObject toneIcon;

	public GameObject volumeIcon;

	public GameObject palIcon;

	public GameObject noStorage;

	/// <summary>
	/// Request currently being polled; each Wait method reads it and replaces it when it retries.
	/// </summary>
	private WWW response;

	/// <summary>
	/// Spawned cargo rows, destroyed only by clearAll.
	/// </summary>
	private List<GameObject> cargos_go = new List<GameObject>();

	/// <summary>
	/// Spawned truck rows, destroyed by closeCloseDemandDetails and clearAll.
	/// </summary>
	private List<GameObject> trucks_go = new List<GameObject>();

	private List<GameObject> drivers_go = new List<GameObject>();

	/// <summary>
	/// Driver ids already sent out by loadTruck; getAvailableDrivers skips them until clearAll
	/// empties this list.
	/// </summary>
	private List<int> drivers_used = new List<int>();

	/// <summary>
	/// Truck ids already sent out by loadTruck; getAvailableTrucks skips them until clearAll
	/// empties this list.
	/// </summary>
	private List<int> trucks_used = new List<int>();

	/// <summary>
	/// Reward per unit of load, set from the demand reply and multiplied by the truck's capacity in
	/// selectTruck.
	/// </summary>
	private float price;

	/// <summary>
	/// Load kind from the demand reply; "t", "v" and "p" choose the icon and the capacity table in
	/// selectTruck.
	/// </summary>
	private string load_type;

	/// <summary>
	/// A value of 0 means no truck is selected, which disables the send button in Update.
	/// </summary>
	private int selectedTruckId;

	private int selectedDriverId;

	private int selectedCargoId;

	private int selectedCompanyId;

	/// <summary>
	/// Round-trip distance from the demand reply, used for the ETA in selectTruck.
	/// </summary>
	private int totalDistance;

	private WWWForm postData;

	/// <summary>
	/// Number of retries made for the current request, compared against _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed;

	/// <summary>
	/// Black marks the text's own colour as not yet captured by setSupplyRatioColor.
	/// </summary>
	private Color defaultColor = Color.black;

	/// <summary>
	/// Posts the current truck, driver, cargo and company selection; loadTruckWait then polls the
	/// result every 0.01 s.
	/// </summary>
	public void loadTruck()
	{
		this.postData = new WWWForm();
		this.postData.AddField("truck_id", this.selectedTruckId);
		this.postData.AddField("driver_id", this.selectedDriverId);
		this.postData.AddField("cargo_id", this.selectedCargoId);
		this.postData.AddField("company_id", this.selectedCompanyId);
		this.responseFailed = 0;
		this.response = _GLOBAL.online("loadCityTruck", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		base.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		_GLOBAL.message.startWaiting();
	}

	/// <summary>
	/// Polled until the load request finishes, then applies the assignment to the local truck and
	/// driver and refreshes the rows.
	/// </summary>
	private void loadTruckWait()
	{
		// An empty url stops the polling without handling any result.
		if (this.response.url == string.Empty)
		{
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		// Polling and the waiting indicator are stopped as soon as the request finishes, so the
		// result branches below run once per request.
		if (this.response.isDone)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (this.response.isDone && this.response.error != null)
		{
			// A matching HTTP error below the retry limit re-sends the same url and form and
			// resumes polling at 0.1 s; any other error, or a retry beyond the limit, is printed
			// instead.
			if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				this.responseFailed++;
				this.response = _GLOBAL.online(this.response.url, this.postData, string.Empty);
				base.InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(this.response.error, 3f);
		}
		else if (this.response.isDone && this.response.error == null)
		{
			// A reply with status "error" is shown using its "message" field, and nothing local is
			// changed.
			if (json.get("status", this.response, string.Empty, false) == "error")
			{
				_GLOBAL.message.printError(json.get("message", this.response, string.Empty, false), 3f);
				return;
			}
			if (json.get("status", this.response, string.Empty, false) == "success")
			{
				UserTruck userTruck = User.trucks.Find((UserTruck UserTruck) => UserTruck.id == this.selectedTruckId);
				// The truck fields are wrapped in braces so the json.get calls below can read them
				// as one object string.
				string truckJson = "{" + json.get("data.truck", this.response, string.Empty, false) + "}";
				// The ids are recorded as used so that rebuilt truck and driver lists leave them
				// out.
				this.drivers_used.Add(this.selectedDriverId);
				this.trucks_used.Add(this.selectedTruckId);
				userTruck.driver1 = this.selectedDriverId;
				userTruck.transport_id = int.Parse(json.get("transport_id", truckJson, string.Empty, false));
				// Float fields are parsed with the invariant culture, so a decimal point parses
				// the same on every system locale.
				userTruck.transport_cantity = float.Parse(json.get("transport_cantity", truckJson, string.Empty, false), CultureInfo.InvariantCulture);
				userTruck.transport_city = int.Parse(json.get("transport_city", truckJson, string.Empty, false));
				userTruck.transport_cargo = json.get("transport_cargo", truckJson, string.Empty, false);
				userTruck.transport_supplier_id = int.Parse(json.get("transport_supplier_id", truckJson, string.Empty, false));
				userTruck.route_destination = int.Parse(json.get("route_destination", truckJson, string.Empty, false));
				userTruck.route_distance = int.Parse(json.get("route_distance", truckJson, string.Empty, false));
				userTruck.route_remaining = float.Parse(json.get("route_remaining", truckJson, string.Empty, false), CultureInfo.InvariantCulture);
				userTruck.driving_style = int.Parse(json.get("driving_style", truckJson, string.Empty, false));
				userTruck.action = json.get("action", this.response, string.Empty, false);
				// Giving the driver a truck also removes them from getAvailableDrivers, which
				// keeps only drivers whose truck is 0.
				User.drivers.Find((Drivers Drivers) => Drivers.id == this.selectedDriverId).truck = this.selectedTruckId;
				// Row names match those set in getAvailableTrucks and getAvailableDrivers.
				UnityEngine.Object.Destroy(GameObject.Find("truckSupplier" + userTruck.id));
				UnityEngine.Object.Destroy(GameObject.Find("driverSupplier" + this.selectedDriverId));
				// When the reply says "delete", the cargo row is removed and the screen is rebuilt
				// by delayed calls: details closed at 0.1 s, everything cleared at 0.15 s, storage
				// reloaded at 0.2 s.
				if (json.get("data.transport", this.response, string.Empty, false) == "delete")
				{
					UnityEngine.Object.Destroy(GameObject.Find(string.Concat(new object[]
					{
						"WarehouseCargo-",
						this.selectedCompanyId,
						"-",
						this.selectedCargoId
					})));
					base.Invoke("closeCloseDemandDetails", 0.1f);
					base.Invoke("clearAll", 0.15f);
					base.Invoke("getWarehouseStorage", 0.2f);
				}
				else
				{
					// Otherwise the cargo row stays and receives the raw reply text to update its
					// quantity.
					GameObject.Find(string.Concat(new object[]
					{
						"WarehouseCargo-",
						this.selectedCompanyId,
						"-",
						this.selectedCargoId
					})).GetComponent<eachWarehouseStorage>().updateCantity(this.response.text);
				}
				// Delayed because Unity destroys objects only at the end of the frame, so an
				// immediate FindObjectsOfType would still find the rows destroyed above.
				base.Invoke("moveOtherTruckDrivers", 0.1f);
			}
		}
	}

	/// <summary>
	/// After a load, reselects whatever truck and driver rows remain; when a list is empty it
	/// clears that selection, shows its warning, hides send and resets reward and quantity to
	/// placeholders.
	/// </summary>
	private void moveOtherTruckDrivers()
	{
		eachDemandCityTruck[] array = UnityEngine.Object.FindObjectsOfType<eachDemandCityTruck>();
		if (array.Length == 0)
		{
			this.selectedTruckId = 0;
			this.noTrucksWarning.SetActive(true);
			this.sendButton.SetActive(false);
			this.cannotSend.SetActive(true);
			this.reward.text = " - - - ";
			this.cantity.text = "- -";
		}
		else
		{
			array[array.Length - 1].click();
		}
		eachDriverForCityTruck[] array2 = UnityEngine.Object.FindObjectsOfType<eachDriverForCityTruck>();
		if (array2.Length == 0)
		{
			this.selectedDriverId = 0;
			this.noDriversWarning.SetActive(true);
			this.sendButton.SetActive(false);
			this.cannotSend.SetActive(true);
			this.reward.text = " - - - ";
			this.cantity.text = "- -";
		}
		else
		{
			array2[array2.Length - 1].click();
		}
	}

	/// <summary>
	/// Hides the empty-storage notice and the details panel, then requests the storage list with an
	/// empty form.
	/// </summary>
	public void getWarehouseStorage()
	{
		this.noStorage.SetActive(false);
		this.demandDetails.SetActive(false);
		this.postData = new WWWForm();
		this.responseFailed = 0;
		this.response = _GLOBAL.online("getWarehouseStorage", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		base.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		_GLOBAL.message.startWaiting();
	}

	/// <summary>
	/// Polled until the storage reply arrives, then spawns one cargo row per stored cargo.
	/// </summary>
	private void getWarehouseStorageWait()
	{
		if (this.response.url == string.Empty)
		{
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		if (this.response.isDone)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (this.response.isDone && this.response.error != null)
		{
			if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				this.responseFailed++;
				this.response = _GLOBAL.online(this.response.url, this.postData, string.Empty);
				base.InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(this.response.error, 3f);
		}
		else if (this.response.isDone && this.response.error == null)
		{
			if (json.get("status", this.response, string.Empty, false) == "error")
			{
				_GLOBAL.message.printError(json.get("message", this.response, string.Empty, false), 3f);
				return;
			}
			if (json.get("status", this.response, string.Empty, false) == "success")
			{
				// Each row is named "WarehouseCargo-{company}-{cargo}", the name loadTruckWait
				// uses to find it again.
				warehouseCollectionStore warehouseCollectionStore = Store.Warehouse.storeJson(this.response);
				// Each row adds 93 to the list height; for example, three cargos make the content
				// 279 high.
				int num = 93;
				int num2 = 0;
				foreach (Store.Warehouse current in warehouseCollectionStore.cargos)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.cargoPrefab);
					gameObject.name = string.Concat(new object[]
					{
						"WarehouseCargo-",
						current.company_id,
						"-",
						current.cargo_id
					});
					gameObject.transform.parent = this.cargoParent;
					gameObject.GetComponent<eachWarehouseStorage>().updateUI(current);
					gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
					num2 += num;
					this.cargos_go.Add(gameObject);
				}
				this.cargoParent.sizeDelta = new Vector2(this.cargoParent.sizeDelta.x, (float)num2);
				this.cargoParent.localPosition = new Vector3(100f, -5000f, this.cargoParent.localScale.z);
				// A height of 0 means the reply held no cargo, so the empty-storage notice is
				// shown.
				if (num2 == 0)
				{
					this.noStorage.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Clears both the local and the shared static truck and driver selections, keeps the cargo and
	/// company for loadTruck, then requests the demand for this cargo from the map URL.
	/// </summary>
	public void getCompanyDemand(int city_id, int company_id, int cargo_id, int distance)
	{
		this.selectedTruckId = 0;
		eachDemandCityTruck.selectedTruck = 0;
		this.selectedDriverId = 0;
		eachDriverForCityTruck.selectedDriver = 0;
		this.selectedCargoId = cargo_id;
		this.selectedCompanyId = company_id;
		_GLOBAL.message.startWaiting();
		this.postData = new WWWForm();
		this.postData.AddField("city_id", city_id);
		this.postData.AddField("company_id", company_id);
		this.postData.AddField("cargo_id", cargo_id);
		this.postData.AddField("distance", distance);
		this.responseFailed = 0;
		this.response = _GLOBAL.online("getCargoFromCity", _ENV.URL_MAP, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		base.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	/// <summary>
	/// Polled until the demand reply arrives; fills the details panel and then rebuilds the truck
	/// and driver lists.
	/// </summary>
	private void getCompanyDemandWait()
	{
		if (this.response.url == string.Empty)
		{
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		if (this.response.isDone)
		{
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			base.CancelInvoke(MethodBase.GetCurrentMethod().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (this.response.isDone && this.response.error != null)
		{
			if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES)
			{
				this.responseFailed++;
				this.response = _GLOBAL.online(this.response.url, this.postData, string.Empty);
				base.InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(this.response.error, 3f);
		}
		else if (this.response.isDone && this.response.error == null)
		{
			if (json.get("status", this.response, string.Empty, false) == "error")
			{
				_GLOBAL.message.printError(json.get("message", this.response, string.Empty, false), 3f);
				return;
			}
			if (json.get("status", this.response, string.Empty, false) == "success")
			{
				string cargoJson = "{" + json.get("data.cargo", this.response, string.Empty, false) + "}";
				int num = int.Parse(json.get("company_id", cargoJson, string.Empty, false));
				// The company id from the reply is used directly as an index into the companies
				// sprite array.
				this.companyLogo.sprite = UnityEngine.Object.FindObjectOfType<companiesSprites>().companies[num];
				// Unit price times distance/100 rounded by Mathf.Round, which rounds halves to
				// even: price 2.5 with distance 340 gives round(3.4)=3, so 7.5; with distance 250
				// the factor is round(2.5)=2.
				this.price = float.Parse(json.get("data.cargo.price", this.response, string.Empty, false), CultureInfo.InvariantCulture) * Mathf.Round((float)int.Parse(json.get("data.distance", this.response, string.Empty, false)) / 100f);
				this.load_type = json.get("load_type", cargoJson, string.Empty, false);
				int index = int.Parse(json.get("city", cargoJson, string.Empty, false));
				City city = _ENV.cities.cities.Find((City City) => City.id == index);
				this.demandCity.text = string.Concat(new object[]
				{
					city.name,
					" (",
					city.country,
					")"
				});
				// The shown distance is far_city plus the company's first location distance;
				// otherwise it is scaled by 0.621 and rounded, so 100 becomes 62.
				if (_ENV.metric)
				{
					this.distance.text = string.Concat(new object[]
					{
						int.Parse(json.get("far_city", cargoJson, string.Empty, false)) + User.company.location[0].distance,
						" ",
						labels.dUnit
					});
				}
				else
				{
					this.distance.text = string.Concat(new object[]
					{
						Mathf.RoundToInt((float)(int.Parse(json.get("far_city", cargoJson, string.Empty, false)) + User.company.location[0].distance) * 0.621f),
						" ",
						labels.dUnit
					});
				}
				// Same one-way sum doubled for the round trip: far_city 40 plus location 10 gives
				// 100.
				this.totalDistance = (int.Parse(json.get("far_city", cargoJson, string.Empty, false)) + User.company.location[0].distance) * 2;
				// One hundred minus the available share of max, in percent: max 200 and available
				// 50 give 100 − 25 = 75.
				int num2 = 100 - Mathf.RoundToInt(100f / float.Parse(json.get("max", cargoJson, string.Empty, false), CultureInfo.InvariantCulture) * float.Parse(json.get("available", cargoJson, string.Empty, false), CultureInfo.InvariantCulture));
				this.setSupplyRatioColor(num2);
				// A load type other than "t", "v" or "p" leaves all three icons as they were.
				if (this.load_type == "t")
				{
					this.toneIcon.SetActive(true);
					this.volumeIcon.SetActive(false);
					this.palIcon.SetActive(false);
				}
				else if (this.load_type == "v")
				{
					this.toneIcon.SetActive(false);
					this.volumeIcon.SetActive(true);
					this.palIcon.SetActive(false);
				}
				else if (this.load_type == "p")
				{
					this.toneIcon.SetActive(false);
					this.volumeIcon.SetActive(false);
					this.palIcon.SetActive(true);
				}
				this.demandRatio.text = num2 + "%";
				// Reward and quantity go back to placeholders before the truck and driver lists
				// are rebuilt.
				this.reward.text = " - - - ";
				this.cantity.text = "- -";
				this.getAvailableTrucks();
				this.getAvailableDrivers();
				this.demandDetails.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Lists city trucks that have no route destination, no cargo and are not already used,
	/// spawning one 295-wide row for each; the first row added is clicked.
	/// </summary>
	private void getAvailableTrucks()
	{
		List<UserTruck> list = (from UserTruck in User.trucks
		where UserTruck.for_city == 1
		select UserTruck).ToList<UserTruck>().FindAll((UserTruck UserTruck) => UserTruck.route_destination == 0).FindAll((UserTruck UserTruck) => UserTruck.transport_cargo == string.Empty);
		float num = 295f;
		float num2 = 0f;
		int num3 = 0;
		foreach (UserTruck current in list)
		{
			if (this.trucks_used.IndexOf(current.id) < 0)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.truckPrefab);
				gameObject.transform.parent = this.trucksParent;
				gameObject.GetComponent<eachDemandCityTruck>().assign(current);
				gameObject.transform.localScale = Vector3.one;
				gameObject.name = "truckSupplier" + current.id;
				num2 += num;
				this.trucks_go.Add(gameObject);
				// Only true for the first truck added, because num3 is tested before it is
				// incremented.
				if (num3++ == 0)
				{
					gameObject.GetComponent<eachDemandCityTruck>().click();
				}
			}
		}
		// The width grows by 295 per row, so three trucks give 885.
		this.trucksParent.sizeDelta = new Vector2(num2, this.trucksParent.sizeDelta.y);
		this.trucksParent.localPosition = new Vector3(3000f, 35f, this.trucksParent.localScale.z);
		// With no truck added, the warning is shown and both the local and the static selection
		// are cleared.
		if (num3 == 0)
		{
			this.noTrucksWarning.SetActive(true);
			eachDemandCityTruck.selectedTruck = 0;
			this.selectedTruckId = 0;
			this.cantity.text = "- -";
		}
		else
		{
			this.noTrucksWarning.SetActive(false);
		}
	}

	/// <summary>
	/// Lists drivers without a truck who were not already used, spawning one 200-wide row for each;
	/// the first row added is clicked.
	/// </summary>
	private void getAvailableDrivers()
	{
		List<Drivers> list = (from Drivers in User.drivers
		where Drivers.truck == 0
		select Drivers).ToList<Drivers>();
		float num = 200f;
		float num2 = 0f;
		int num3 = 0;
		using (List<Drivers>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Drivers current = enumerator.Current;
				if (this.drivers_used.IndexOf(current.id) < 0)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.driverPrefab);
					gameObject.transform.parent = this.driversParent;
					gameObject.GetComponent<eachDriverForCityTruck>().assign(current);
					gameObject.transform.localScale = Vector3.one;
					gameObject.name = "driverSupplier" + current.id;
					num2 += num;
					this.drivers_go.Add(gameObject);
					if (num3++ == 0)
					{
						gameObject.GetComponent<eachDriverForCityTruck>().click();
					}
				}
			}
		}
		this.driversParent.sizeDelta = new Vector2(num2, this.driversParent.sizeDelta.y);
		this.driversParent.localPosition = new Vector3(2000f, -15f, this.driversParent.localScale.z);
		// With no driver added, the warning is shown and both the local and the static selection
		// are cleared.
		if (num3 == 0)
		{
			this.noDriversWarning.SetActive(true);
			eachDriverForCityTruck.selectedDriver = 0;
			this.selectedDriverId = 0;
		}
		else
		{
			this.noDriversWarning.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the truck and, by its exact size 7.5, 12 or 18, takes index 0, 1 or 2 of the capacity
	/// and speed tables; reward is price times capacity, and ETA minutes are floor(totalDistance /
	/// speed × 60).
	/// </summary>
	public void selectTruck(int truck_id, float size)
	{
		this.selectedTruckId = truck_id;
		int num = 0;
		if (size == 7.5f)
		{
			if (this.load_type == "t")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_weight[0]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_weight[0].ToString();
			}
			else if (this.load_type == "p")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_pal[0]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_pal[0].ToString();
			}
			else if (this.load_type == "v")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_volume[0]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_volume[0].ToString();
			}
			// Example: totalDistance 100 at speed 50 gives 120 minutes, shown as "~2h 0m".
			num = Mathf.FloorToInt(this.totalDistance / _ENV.city_trucks_speed_avg[0] * 60f);
		}
		else if (size == 12f)
		{
			if (this.load_type == "t")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_weight[1]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_weight[1].ToString();
			}
			else if (this.load_type == "p")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_pal[1]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_pal[1].ToString();
			}
			else if (this.load_type == "v")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_volume[1]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_volume[1].ToString();
			}
			num = Mathf.FloorToInt(this.totalDistance / _ENV.city_trucks_speed_avg[1] * 60f);
		}
		else if (size == 18f)
		{
			if (this.load_type == "t")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_weight[2]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_weight[2].ToString();
			}
			else if (this.load_type == "p")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_pal[2]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_pal[2].ToString();
			}
			else if (this.load_type == "v")
			{
				this.reward.text = "+ " + (this.price * _ENV.city_trucks_volume[2]).ToString("N0") + " " + labels.currency;
				this.cantity.text = _ENV.city_trucks_volume[2].ToString();
			}
			num = Mathf.FloorToInt(this.totalDistance / _ENV.city_trucks_speed_avg[2] * 60f);
		}
		// Only values over 60 are split into hours, so exactly 60 shows as "~0h 60m"; an unmatched
		// size leaves num at 0, giving "~0h 0m".
		if (num > 60)
		{
			int num2 = Mathf.FloorToInt(num / 60f);
			this.eta.text = string.Concat(new object[]
			{
				"~",
				num2,
				"h ",
				num - 60 * num2,
				"m"
			});
		}
		else
		{
			this.eta.text = "~0h " + num + "m";
		}
	}

	/// <summary>
	/// Only stores the id; Update turns on the send button once a truck is also selected.
	/// </summary>
	public void selectDriver(int driver_id)
	{
		this.selectedDriverId = driver_id;
	}

	/// <summary>
	/// Colours the ratio text green above 85, red below 15, and in its original colour from 15 to
	/// 85; that colour is captured on the first call.
	/// </summary>
	private void setSupplyRatioColor(int _supplyRatio)
	{
		if (this.defaultColor == Color.black)
		{
			this.defaultColor = this.demandRatio.color;
		}
		if (_supplyRatio > 85)
		{
			this.demandRatio.color = Color.green;
		}
		else if (_supplyRatio < 15)
		{
			this.demandRatio.color = Color.red;
		}
		else
		{
			this.demandRatio.color = this.defaultColor;
		}
	}

	/// <summary>
	/// Removes the truck and driver rows and hides the panel, but keeps the cargo rows and the
	/// used-id lists.
	/// </summary>
	public void closeCloseDemandDetails()
	{
		foreach (GameObject current in this.trucks_go)
		{
			UnityEngine.Object.Destroy(current);
		}
		this.trucks_go.Clear();
		foreach (GameObject current2 in this.drivers_go)
		{
			UnityEngine.Object.Destroy(current2);
		}
		this.drivers_go.Clear();
		this.demandDetails.SetActive(false);
	}

	/// <summary>
	/// Destroys every spawned row and forgets the used ids, so the next lists offer those trucks
	/// and drivers again.
	/// </summary>
	public void clearAll()
	{
		foreach (GameObject current in this.cargos_go)
		{
			UnityEngine.Object.Destroy(current);
		}
		this.cargos_go.Clear();
		foreach (GameObject current2 in this.trucks_go)
		{
			UnityEngine.Object.Destroy(current2);
		}
		this.trucks_go.Clear();
		foreach (GameObject current3 in this.drivers_go)
		{
			UnityEngine.Object.Destroy(current3);
		}
		this.drivers_go.Clear();
		this.drivers_used.Clear();
		this.trucks_used.Clear();
	}

	/// <summary>
	/// Each frame, send is shown only while both a driver and a truck are selected; the activeSelf
	/// checks make SetActive run only when the state changes.
	/// </summary>
	private void Update()
	{
		if ((this.selectedDriverId == 0 || this.selectedTruckId == 0) && this.sendButton.activeSelf)
		{
			this.sendButton.SetActive(false);
			this.cannotSend.SetActive(true);
		}
		if (this.selectedDriverId != 0 && this.selectedTruckId != 0 && !this.sendButton.activeSelf)
		{
			this.sendButton.SetActive(true);
			this.cannotSend.SetActive(false);
		}
	}
}
