/*
 * Runs a truck garage screen in Unity UI: a paged list of the user's trucks, a detail view for one
 * truck, and actions on that truck that go to the logistics server. printList builds list rows
 * from User.trucks, and printTruckDetails stores one truck in truck_selected, fills the detail
 * widgets, then calls setRightSideButtons to pick buttons from the blocked time and the plate.
 * Each server action builds a WWWForm, calls _GLOBAL.online with the name of a Wait method, and
 * polls that method by name through InvokeRepeating until the request is done. Every action reads
 * truck_selected and shares the response, postData and responseFailed fields, so the detail view
 * must be open before any action runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class garage_trucks : MonoBehaviour {
	public RectTransform parent;
	public GameObject eachTruckPrefab;

	// details
	public Text details_name, details_block_reason, details_waiting_time, register_plate, new_register_plate;
	public Text details_info_odo, details_info_engine, details_info_capacity, details_info_city, details_info_next_control, details_info_consum;
	public Image for_city, for_long_haul, details_photo, details_photo_bg, details_rating, driver1, driver2, ratingDriver1, ratingDriver2, trailer;
	public GameObject details_button_skip_time, details_button_sell, details_button_mechanical, details_button_register, details_button_unregister;
	public GameObject details_blocked_reason_rect, details_subtab, list_subtab, register_plate_panel, noTrucks, noDrivers, noTrailers, details_home;
	public GameObject driversPanel, trailersPanel, eachSelectDriverPrefab, eachSelectTrailerPrefab, prevPage, nextPage, arrows;
	public Dropdown details_auto_refill;
	/// <summary>
	/// Copy of the selected truck's blocked_finish, compared with _GLOBAL.getTime() to decide
	/// whether the blocked view and the per-second countdown are shown.
	/// </summary>
	private int blocked_time;
	/// <summary>
	/// Driver id picked in clickOnDriver1 or clickOnDriver2, kept here because the confirmation
	/// dialog calls removeDriver with no arguments.
	/// </summary>
	private int remove_driver_id;
	/// <summary>
	/// Zero-based list page: printList shows rows from page*30 up to page*30+29, and prev and next
	/// move it by one.
	/// </summary>
	private int page;

	private Store.UserTruck truck_selected;
	/// <summary>
	/// Row objects made by printList; closeTrucksTab destroys them so a reprint does not stack new
	/// rows on old ones.
	/// </summary>
	private List<GameObject> trucks_go = new List<GameObject>();
	private List<Store.UserTruck> trucks = new List<Store.UserTruck>();
	private List<GameObject> available_drivers_go = new List<GameObject>();
	private List<GameObject> available_trailers_go = new List<GameObject>();

	// ONLINE
	private WWW response;
	/// <summary>
	/// The Wait pollers read response, a retry resends this same postData, and responseFailed
	/// counts retries and is reset to 0 by each new request; starting a second action while one is
	/// polling replaces the response both pollers read.
	/// </summary>
	private WWWForm postData;
	private int responseFailed = 0;

	public RectTransform available_drivers_parent;
	public RectTransform available_trailers_parent;

	// TRUCKS
	public void openTrucksTab(){
		this.list_subtab.SetActive(true);
		this.details_subtab.SetActive(false);

		// sort trucks, long haul first, latter for city
		trucks = User.trucks.FindAll(delegate(Store.UserTruck UserTruck) { return UserTruck.for_city == 0; });
		trucks.AddRange(User.trucks.FindAll(delegate(Store.UserTruck UserTruck) { return UserTruck.for_city == 1; }));

		// Resetting to the first page means every reopen, including the one after a sale, lands on
		// page 0.
		this.page = 0;
		this.arrows.SetActive(true);

		printList();

		if(User.company.trucks_list.Count == 0){
			this.noTrucks.SetActive(true);
		} else {
			this.noTrucks.SetActive(false);
		}
	}
	/// <summary>
	/// prev and next do no bounds checks and rely on printList hiding prevPage on page 0 and
	/// nextPage on the last page; closeTrucksTab runs first so the old page's rows are gone before
	/// new ones are built.
	/// </summary>
	public void prev(){
		this.page--;
		this.closeTrucksTab();
		printList();
	}
	public void next (){
		this.page++;
		this.closeTrucksTab();
		printList();
	}


	public void printList(){
		User.company.trucks_list.Sort(delegate(Store.UserTruck d1, Store.UserTruck d2) { return d1.id.CompareTo(d2.id); });

		int itens_per_page = 30;

		GameObject eachTruck;
		int eachTruckHeight = 117;
		int totalHeight = 0;

		int i = 0;
		int trucksCount = User.trucks.Count;
		// trucksCount becomes the end index of this page. With 70 trucks, page 0 caps it at 30 and
		// shows nextPage, page 1 caps it at 60, and page 2 keeps 70, hides nextPage and prints
		// rows 60 to 69.
		if(trucksCount > itens_per_page*this.page + itens_per_page){
			trucksCount = itens_per_page*this.page + itens_per_page;
			this.nextPage.SetActive(true);
		} else {
			this.nextPage.SetActive(false);
		}
		if (this.page == 0) {
			this.prevPage.SetActive (false);
		} else {
			this.prevPage.SetActive (true);
		}
		for (i = itens_per_page * this.page; i < trucksCount; i++) {
			eachTruck = (GameObject)Instantiate(this.eachTruckPrefab); // create prefab
			eachTruck.transform.parent = this.parent; // parent to list
			// closeDetails finds a row by this EachTruck-<id> name, so the two must stay in step.
			eachTruck.gameObject.name = "EachTruck-" + User.trucks[i].id;
			eachTruck.GetComponent<eachOwnTruck> ().assignTruck ((Store.UserTruck) User.trucks[i]); // change value
			// Assigning transform.parent keeps the world scale, so the local scale is reset to one
			// after reparenting.
			eachTruck.GetComponent<RectTransform>().localScale = Vector3.one;

			// Content height is rows times 117, e.g. a full page of 30 rows gives 3510, so the
			// scroll area fits the printed rows.
			totalHeight += eachTruckHeight;

			trucks_go.Add(eachTruck);
		}
		this.parent.sizeDelta = new Vector2(this.parent.sizeDelta.x, totalHeight);
		this.parent.localPosition = new Vector3(120f, -5000f, this.parent.localScale.z);

		// The empty-list marker follows User.company.trucks_list, not User.trucks, which is the
		// list the rows come from.
		if(User.company.trucks_list.Count == 0){
			this.noTrucks.SetActive(true);
		} else {
			this.noTrucks.SetActive(false);
		}
	}

	public void closeTrucksTab(){
		// countdownClock is only cancelled here when rows existed; with no rows it is left running
		// if it was.
		if(trucks_go.Count > 0){
			foreach (GameObject g in trucks_go) {
				Destroy(g);
			}
			trucks_go.Clear();
			CancelInvoke("countdownClock"); // stop each truck countdown
		}
	}

	public void printTruckDetails(Store.UserTruck truck){
		this.arrows.SetActive(false);
		this.list_subtab.SetActive(false);
		this.details_subtab.SetActive(true);

		// city_base = City of the truck
		Store.City city_base = _ENV.cities.cities.Find(delegate(Store.City City) { return City.id == truck.city; }); 

		// Set before anything else reads it: setRightSideButtons and every server action use
		// truck_selected.
		truck_selected = truck;
		this.details_name.text = truck.truck_name;
		this.details_info_odo.text = truck.km.ToString("N0");
		if (_ENV.metric) {
			this.details_info_consum.text = Store.Truck.getConsumtion (truck.base_consum, truck.tone_consum, truck.size) + " @ " + truck.tank + labels.lUnit;
		} else {
			// Imperial mode shows the tank in US gallons, 0.264 per litre, rounded: a 400 L tank
			// gives 105.6, shown as 106.
			this.details_info_consum.text = Store.Truck.getConsumtion (truck.base_consum, truck.tone_consum, truck.size) + " @ " + Mathf.Round(truck.tank * 0.264f) + labels.lUnit;

		}
		this.details_info_engine.text = truck.cc.ToString("N1") + "L @ " + truck.power + " " + labels.hp;
		if (_ENV.metric) {
			this.details_info_capacity.text = Store.Truck.getTruckLoadPower (truck.cc, truck.power, truck.confort_rate, truck.rating).ToString ("N1") + " " + labels.tUnit;
		} else {
			// Tonnes times 2205 gives pounds: a load power of 24.0 shows as 52,920.
			this.details_info_capacity.text = (Store.Truck.getTruckLoadPower (truck.cc, truck.power, truck.confort_rate, truck.rating)*2205f).ToString ("N0") + " " + labels.tUnit;
		}
		// Auto refill
		if (truck.autorefill == truck.tank) {
			// Dropdown indexes 0 to 4 match refill levels of 100%, 85%, 70%, 55% and 40% of the
			// tank, floored; for a 500 L tank these are 500, 425, 350, 275 and 200. Any other
			// autorefill value leaves the dropdown at its previous index.
			this.details_auto_refill.value = 0;
		} else if (truck.autorefill == Mathf.FloorToInt(truck.tank * 0.85f)) {
			this.details_auto_refill.value = 1;
		} else if (truck.autorefill == Mathf.FloorToInt(truck.tank * 0.70f)) {
			this.details_auto_refill.value = 2;
		} else if (truck.autorefill == Mathf.FloorToInt(truck.tank * 0.55f)) {
			this.details_auto_refill.value = 3;
		} else if (truck.autorefill == Mathf.FloorToInt(truck.tank * 0.40f)) {
			this.details_auto_refill.value = 4;
		}
		this.details_info_city.text = city_base.name + " (" + city_base.country + ")";
		this.details_info_next_control.text = Store.Truck.getNextControl (truck.next_control);

		// An empty plate shows a dashed placeholder instead of a blank label.
		this.register_plate.text = (truck.plate.Length > 0 ? truck.plate : "- -   - -   - - -");

		// The home marker shows only when the truck sits in the company's own city and has no
		// route destination.
		if (truck.city == User.company.city_id && truck.route_destination == 0) {
			this.details_home.SetActive (true);
		} else {
			this.details_home.SetActive (false);
		}

		// city/truck transiting on route
		if (truck.route_destination > 0) {
			// A truck on route shows origin -> destination; the destination id must also be a
			// loaded city.
			Store.City city_destination = _ENV.cities.cities.Find(delegate(Store.City City) { return City.id == truck.route_destination; });
			this.details_info_city.text += " -> " + city_destination.name + " (" + city_destination.country + ")";
		}
		this.details_rating.sprite = Sprites.getRating(truck.rating);
		// Cached for setRightSideButtons and countdownClock, which compare it with server time.
		blocked_time = truck.blocked_finish;
		details_photo.sprite = Sprites.getTruck (truck.truck_id);
		// City trucks hide the trailer and, below, both driver slots; only long-haul trucks show
		// them.
		if (truck.for_city == 1) {
			this.trailer.gameObject.SetActive(false);
			this.for_city.gameObject.SetActive (true);
			this.for_long_haul.gameObject.SetActive (false);
		} else {
			this.for_city.gameObject.SetActive (false);
			this.for_long_haul.gameObject.SetActive (true);
			this.trailer.gameObject.SetActive(true);
			// Trailer id 0 means no trailer and shows the type-0 sprite.
			if (truck.trailer_id == 0) {
				this.trailer.sprite = Sprites.getTrailer(0);
			} else {
				// The attached trailer must be in User.trailers; its type picks the sprite.
				this.trailer.sprite = Sprites.getTrailer (User.trailers.Find(delegate(Store.UserTrailer UserTrailer) { return UserTrailer.id == truck.trailer_id; }).type);
			}
		}

		if (truck.for_city == 1) {
			this.driver1.transform.parent.gameObject.SetActive(false);
			this.driver2.transform.parent.gameObject.SetActive(false);
		} else {
			this.driver1.transform.parent.gameObject.SetActive(true);
			this.driver2.transform.parent.gameObject.SetActive(true);
			// Driver id 0 means an empty slot: a default man sprite and no rating sprite.
			if (truck.driver1 == 0) {
				this.driver1.sprite = Sprites.getManDriver (0);
				this.ratingDriver1.sprite = null;
			} else {
				// driver1 sprite
				if (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver1; }).gender.Substring(0, 1).ToLower().Equals("m")) {
					this.driver1.sprite = Sprites.getManDriver (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver1; }).photo);
				} else {
					this.driver1.sprite = Sprites.getWomanDriver (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver1; }).photo);
				}	
				this.ratingDriver1.sprite = Sprites.getRating (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver1; }).rating);
			}
			// Same handling as the first slot, for driver2.
			if (truck.driver2 == 0) {
				this.driver2.sprite = Sprites.getManDriver (0);
				this.ratingDriver2.sprite = null;
			} else {
				// driver2 sprite
				if (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver2; }).gender.Substring(0, 1).ToLower().Equals("m")) {
					this.driver2.sprite = Sprites.getManDriver (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver2; }).photo);
				} else {
					this.driver2.sprite = Sprites.getWomanDriver (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver2; }).photo);
				}
				this.ratingDriver2.sprite = Sprites.getRating (User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == truck.driver2; }).rating);
			}
		}

		// Runs last because it reads blocked_time and truck_selected, both set above.
		setRightSideButtons ();
	}
	public void updateAutoRefill() {
		// Sends the dropdown index, not a litre amount; the server answers with data.autorefill,
		// which is stored so the next printTruckDetails maps it back to an index.
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		postData.AddField ("value", details_auto_refill.value);
		responseFailed = 0;
		response = _GLOBAL.online ("updateAutoRefill", _ENV.URL_LOGISTICS, postData, "updateAutoRefillWait");
		// Polls every 0.01 s; updateAutoRefillWait stops itself once the request is done.
		InvokeRepeating ("updateAutoRefillWait", 0.01f, 0.01f);
	}
	private void updateAutoRefillWait(){
		// An empty url on the returned request ends polling with no message and no change.
		if (response.url == string.Empty) {
			CancelInvoke ("updateAutoRefillWait");
			return;
		}
		// Once done, the block and the repeating call are removed before the result is read, so
		// the result is handled a single time unless a retry re-arms polling.
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("updateAutoRefillWait");
			CancelInvoke ("updateAutoRefillWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("updateAutoRefillWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			// The JSON status decides: "error" shows the server message for 3 s, "success" applies
			// the data, and any other status does nothing.
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				this.truck_selected.autorefill = int.Parse(json.get ("data.autorefill", response, string.Empty,false));
			}
		}
	}
	public void closeDetails(){
		// The countdown only serves the detail view, so it is stopped when returning to the list.
		CancelInvoke ("countdownClock"); // stop truck countdown after menu change
		this.arrows.SetActive(true);
		this.list_subtab.SetActive(true);
		this.details_subtab.SetActive(false);

		// Refreshes the selected truck's list row found by its EachTruck-<id> name; the row must
		// exist, or Find returns null and this throws.
		GameObject.Find ("EachTruck-" + truck_selected.id).GetComponent<eachOwnTruck>().updateUI();
	}
	public void setRightSideButtons(){
		// Blocked: only the skip-time button is offered, along with the reason and the waiting
		// time; the countdown is started once and not stacked.
		if (blocked_time > _GLOBAL.getTime ()) { // blocked to move
			if (!IsInvoking("countdownClock")) {
				InvokeRepeating ("countdownClock", 0f, 1f); // update countdown only when necessary
			}
			// blocked_reason may hold "text|multiplier"; only the text before "|" is shown, and
			// skipTimeAsk reads the second part.
			this.details_block_reason.text = truck_selected.blocked_reason.Split('|')[0];
			this.details_blocked_reason_rect.SetActive (true);
			this.details_waiting_time.gameObject.SetActive (true);
			this.details_button_skip_time.SetActive (true);
			this.details_button_sell.SetActive(false);
			this.details_button_mechanical.SetActive (false);
			this.details_button_register.SetActive (false);
			this.details_button_unregister.SetActive (false);
		} else { // free to move				
			// Free: sell is shown, the mechanical button stays hidden in both branches, and
			// register or unregister depends on whether a plate is set.
			this.details_blocked_reason_rect.SetActive (false);
			this.details_button_skip_time.SetActive (false);
			this.details_waiting_time.gameObject.SetActive (false);
			this.details_button_sell.SetActive(true);
			this.details_button_mechanical.SetActive (false);
			if (truck_selected.plate.Length == 0) {
				this.details_button_register.SetActive (true);
				this.details_button_unregister.SetActive (false);
			} else {
				this.details_button_register.SetActive (false);
				this.details_button_unregister.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Ticks each second while blocked to update the waiting text; once time passes it calls
	/// setRightSideButtons, which shows the free buttons, and keeps doing so each tick until
	/// closeDetails or closeTrucksTab cancels it.
	/// </summary>
	public void countdownClock(){
		if (blocked_time > _GLOBAL.getTime ()) {
			this.details_waiting_time.text = labels.waiting_time + ": " + _GLOBAL.getTimeFormat (_GLOBAL.intToTime (blocked_time));
		} else {
			setRightSideButtons ();
		}
	}

	// SELL
	public void sellAsk(){
		// The amount in the dialog is price times TRUCK_SALE_PERCENT; the money actually added is
		// the server's data.received.
		FindObjectOfType<messages>().printDialogPopup(sellProceed, labels.sell_truck_title, labels.sell_truck_ask.Replace("%money%", (truck_selected.price * _ENV.TRUCK_SALE_PERCENT).ToString("N0") + " " + labels.currency), labels.ok);
	}
	public void sellProceed() {
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		responseFailed = 0;
		response = _GLOBAL.online ("sellTruck", _ENV.URL_LOGISTICS, postData, "sellProceedWait");
		InvokeRepeating("sellProceedWait", 0.01f, 0.01f);
	}
	private void sellProceedWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("sellProceedWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("sellProceedWait");
			CancelInvoke ("sellProceedWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("sellProceedWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// remove truck
				User.trucks.Remove(truck_selected);
				// refresh list
				closeTrucksTab();
				// The truck was removed from User.trucks just above; reopening rebuilds the list
				// from page 0 and swaps the details subtab for the list.
				openTrucksTab();
				// add received money
				User.company.money += int.Parse(json.get ("data.received", response, string.Empty, false));
				// green card
				UI.updateHeader();
			}
		}
	}

	// SKIP TIME
	public void skipTimeAsk(){
		// Cost is DIAMONDS_PER_HOUR per started hour left: 5400 s remaining gives 1.5, rounded up
		// to 2 hours.
		int vtp = _ENV.DIAMONDS_PER_HOUR * (Mathf.CeilToInt((blocked_time - _GLOBAL.getTime ()) / 3600f));
		string[] reason = truck_selected.blocked_reason.Split ('|');
		if (reason.Length == 2) {
			// A reason of the form "text|3" multiplies the cost, e.g. 2 hours become 6 times
			// DIAMONDS_PER_HOUR; the second part must parse as an integer.
			vtp *= int.Parse(reason[1]);
		}
		// The price here is only shown; the diamonds taken come from the server's
		// data.diamonds_used.
		FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", vtp.ToString()), labels.ok);
	}
	public void skipTimeProceed() {
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		responseFailed = 0;
		response = _GLOBAL.online ("skipTruckTime", _ENV.URL_LOGISTICS, postData, "skipTimeProceedWait");
		InvokeRepeating("skipTimeProceedWait", 0.01f, 0.01f);
	}
	private void skipTimeProceedWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("skipTimeProceedWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("skipTimeProceedWait");
			CancelInvoke ("skipTimeProceedWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("skipTimeProceedWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// change blocked_finish
				truck_selected.blocked_finish = 0;
				// discount vtp
				User.me.diamonds -= int.Parse(json.get ("data.diamonds_used", response, string.Empty, false));
				// With blocked_finish at 0, the reprint makes setRightSideButtons show the free
				// buttons.
				this.printTruckDetails(truck_selected);
				// others mechanics blocked imediately
				if (json.get ("data.other_mechanics", response, string.Empty, false) != string.Empty) {
					// apply changes to other mechanics
					string[] other_mechanics = json.get ("data.other_mechanics", response, string.Empty, false).Split ('|');
					// data.other_mechanics is a "|"-separated list of mechanic ids; each one is
					// freed and unlinked from its truck.
					foreach (string idMechanic in other_mechanics) {
						// Each id must parse and be in User.mechanics, or mechanic is null and the
						// next line throws.
						Store.Mechanics mechanic = User.mechanics.Find (delegate(Store.Mechanics Mechanics) { return Mechanics.id == int.Parse (idMechanic); });
						mechanic.blocked_finish = 0;
						mechanic.blocked_reason = string.Empty;
						mechanic.other_mechanics_blocked = 0; // other others too
						mechanic.truck = 0; // remove truck of mechanic
					}
				}
				// green card
				UI.updateHeader();
			}
		}
	}

	// REGISTER PLATE
	public void askWhichRegister() {
		FindObjectOfType<Tutorial>().tutorialCheck(); // test tutorial
		// The two callbacks are askForPlate, for a typed plate, and getRandomPlate; the text shows
		// DIAMONDS_PER_REGISTRATION as the price.
		FindObjectOfType<messages>().printMultipleDialogPopup(askForPlate, getRandomPlate, labels.register_plate_title, labels.ask_for_random_plate.Replace("%vtp%", _ENV.DIAMONDS_PER_REGISTRATION.ToString()), labels.custom_plate, labels.random_plate);
	}
	public void askForPlate(){
		// The input is cleared on each open so an earlier entry is not resent.
		this.new_register_plate.text = string.Empty;
		this.register_plate_panel.SetActive (true);
	}
	public void cancelAskForPlate(){
		this.register_plate_panel.SetActive (false);
	}	

	public void registerCustomPlate() {
		// no text
		if (this.new_register_plate.text == string.Empty) {
			// An empty plate sends nothing and leaves the panel open.
			return;
		}
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		// Custom and random requests use the same registerTruck action and the same getPlateWait;
		// only this plate field tells them apart.
		postData.AddField ("plate", this.new_register_plate.text);
		responseFailed = 0;
		response = _GLOBAL.online ("registerTruck", _ENV.URL_LOGISTICS, postData, "getPlateWait");
		InvokeRepeating("getPlateWait", 0.01f, 0.01f);
	}
	public void getRandomPlate() {
		if (User.me.tutorial == 0) {
			// While User.me.tutorial is 0 the random plate request is not sent.
			return;
		}
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		responseFailed = 0;
		response = _GLOBAL.online ("registerTruck", _ENV.URL_LOGISTICS, postData, "getPlateWait");
		InvokeRepeating("getPlateWait", 0.01f, 0.01f);
	}
	private void getPlateWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("getPlateWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("getPlateWait");
			CancelInvoke ("getPlateWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("getPlateWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// result
				_GLOBAL.setTime(json.get ("data.currentTime", response, string.Empty, false));
				// blocked_finish is compared with the server time just set above, so a
				// registration that blocks the truck starts the countdown when the details are
				// reprinted.
				truck_selected.blocked_finish = int.Parse(json.get ("data.finish", response, string.Empty, false));
				truck_selected.blocked_reason = json.get ("data.reason", response, string.Empty, false);
				truck_selected.plate = json.get ("data.plate", response, string.Empty, false);
				
				_GLOBAL.message.printSuccess (json.get ("message", response, string.Empty, false), 3f);
				this.printTruckDetails (this.truck_selected);
				this.register_plate_panel.SetActive (false);
				// Diamonds are taken locally only when the server marks the plate as custom with
				// data.custom "1".
				if (json.get ("data.custom", response, string.Empty, false) == "1") {
					// discount vtp
					User.me.diamonds -= _ENV.DIAMONDS_PER_REGISTRATION;
				}
				// green card
				UI.updateHeader();
				// test tutorial
				FindObjectOfType<Tutorial>().tutorialCheck();
			}
		}
	}

	// UNREGISTER PLATE
	public void unregisterAsk() {
		FindObjectOfType<messages>().printDialogPopup(unregisterProceed, labels.unregister_truck_title, labels.unregister_truck_ask, labels.ok);
	}
	public void unregisterProceed() {
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		responseFailed = 0;
		// Same request, poll and retry handling as the other actions, here for unregisterTruck.
		response = _GLOBAL.online ("unregisterTruck", _ENV.URL_LOGISTICS, postData, "unregisterProceedWait");
		InvokeRepeating("unregisterProceedWait", 0.01f, 0.01f);
	}
	public void unregisterProceedWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("unregisterProceedWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("unregisterProceedWait");
			CancelInvoke ("unregisterProceedWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("unregisterProceedWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// remove plate to reprint
				this.truck_selected.plate = string.Empty;
				// With the plate empty, the reprint swaps the unregister button for register.
				this.printTruckDetails (this.truck_selected);
				// green card
				UI.updateHeader();
			}
		}
	}

	// DRIVERS
	public void clickOnDriver1(){
		// An empty slot opens the driver picker; a filled slot asks whether to remove that driver.
		if (truck_selected.driver1 == 0) {
			openDriversPanel();
		} else {
			// Stored for removeDriver, which runs from the dialog with no arguments.
			remove_driver_id = truck_selected.driver1;
			FindObjectOfType<messages>().printDialogPopup(removeDriver, labels.get_off_driver_title, labels.get_off_driver_ask, labels.ok);
		}
	}
	public void clickOnDriver2(){
		if (truck_selected.driver2 == 0) {
			openDriversPanel();
		} else {
			remove_driver_id = truck_selected.driver2;
			FindObjectOfType<messages>().printDialogPopup(removeDriver, labels.get_off_driver_title, labels.get_off_driver_ask, labels.ok);
		}
	}

	// TRAILERS
	public void clickOnTrailer(){
		// With no trailer the picker opens; otherwise the user is asked to detach the current one.
		if (truck_selected.trailer_id == 0) {
			openTrailersPanel();
		} else {
			FindObjectOfType<messages>().printDialogPopup(detachTrailer, labels.detach_trailer, labels.detach_trailer_ask, labels.ok);
		}
	}
	/// <summary>
	/// On success detachTrailerWait frees the trailer by looking it up through
	/// truck_selected.trailer_id before setting that id to 0, so those two steps must keep their
	/// order.
	/// </summary>
	private void detachTrailer() {
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		postData.AddField ("trailer_id", truck_selected.trailer_id);
		responseFailed = 0;
		response = _GLOBAL.online ("detachTrailer", _ENV.URL_LOGISTICS, postData, "detachTrailerWait");
		InvokeRepeating("detachTrailerWait", 0.01f, 0.01f);
	}
	private void detachTrailerWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("detachTrailerWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("detachTrailerWait");
			CancelInvoke ("detachTrailerWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("detachTrailerWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// change trailer status
				User.trailers.Find(delegate(Store.UserTrailer UserTrailer) { return UserTrailer.id == truck_selected.trailer_id; }).truck_id = 0;
				// change truck trailer
				truck_selected.trailer_id = 0;
				// refresh screen
				this.printTruckDetails(truck_selected);
			}
		}
	}

	public void openDriversPanel() {
		this.driversPanel.SetActive (true);
		int eachDriverHeight = 161;
		int totalHeight = 0;
		// order between best driver
		User.drivers.Sort(delegate(Store.Drivers d1, Store.Drivers d2) { return d2.rating.CompareTo(d1.rating); });
		GameObject eachDriver;
		// Counts shown drivers per rating at index rating-1, so ratings must run from 1 to 6.
		int[] printedRating = new int[6];
		foreach (Store.Drivers driver in User.drivers.FindAll(delegate(Store.Drivers Drivers) { return Drivers.truck == 0; }).FindAll(delegate(Store.Drivers Drivers) { return Drivers.rating >= this.truck_selected.rating; })) {
			// At most two drivers per rating: for a truck rated 3 and free drivers rated 5, 5, 5,
			// 4 and 2, it shows 5, 5 and 4, skips the third 5, and the 2 is filtered out.
			if (printedRating[driver.rating-1] > 1) {
				continue;
			}
			printedRating[driver.rating-1]++;
			eachDriver = (GameObject)Instantiate(eachSelectDriverPrefab); // create prefab
			eachDriver.transform.parent = this.available_drivers_parent; // parent to list
			// The row gets the truck id so selecting a driver can assign it to this truck.
			eachDriver.GetComponent<eachSelectDriver> ().assignDriver (driver, this.truck_selected.id); // change value
			eachDriver.GetComponent<RectTransform>().localScale = Vector3.one;

			totalHeight += eachDriverHeight;

			available_drivers_go.Add(eachDriver);
		}
		this.available_drivers_parent.sizeDelta = new Vector2(this.available_drivers_parent.sizeDelta.x, totalHeight);
		this.available_drivers_parent.localPosition = new Vector3(0f, -5000f, this.available_drivers_parent.localScale.z);

		// totalHeight is 0 exactly when no row was printed, which shows the no-drivers marker.
		if (totalHeight == 0) {
			this.noDrivers.SetActive (true);
		} else {
			this.noDrivers.SetActive (false);
		}
	}
	public void openTrailersPanel() {
		this.trailersPanel.SetActive (true);
		int eachTrailerHeight = 188;
		int totalHeight = 0;
		GameObject eachTrailer;
		// Counts shown trailers per type at index type-1, so types must run from 1 to 10.
		int[] printedType = new int[10];
		foreach (Store.UserTrailer trailer in User.trailers.FindAll(delegate(Store.UserTrailer UserTrailer) { return UserTrailer.truck_id == 0; })) {
			// Up to ten free trailers per type are listed; further ones of that type are skipped.
			if (printedType[trailer.type-1] > 9) {
				continue;
			}
			printedType[trailer.type-1]++;
			eachTrailer = (GameObject)Instantiate(eachSelectTrailerPrefab); // create prefab
			eachTrailer.transform.parent = this.available_trailers_parent; // parent to list
			// The row is set up in "select" mode with this truck's id.
			eachTrailer.GetComponent<eachTrailer> ().assignTrailer (trailer, "select", this.truck_selected.id); // change value
			eachTrailer.GetComponent<RectTransform>().localScale = Vector3.one;

			totalHeight += eachTrailerHeight;

			available_trailers_go.Add(eachTrailer);
		}
		this.available_trailers_parent.sizeDelta = new Vector2(this.available_trailers_parent.sizeDelta.x, totalHeight);
		this.available_trailers_parent.localPosition = new Vector3(-15f, -6000f, this.available_trailers_parent.localScale.z);

		// Any free trailer means at least one row, since the first of each type is always printed.
		if (User.trailers.FindAll(delegate(Store.UserTrailer UserTrailer) { return UserTrailer.truck_id == 0; }).Count == 0) {
			this.noTrailers.SetActive (true);
		} else {
			this.noTrailers.SetActive (false);
		}
	}
	/// <summary>
	/// Rows pile up in available_drivers_go, so each open of the panel must be matched by this
	/// close before the next open.
	/// </summary>
	public void closeDriversPanel() {
		this.driversPanel.SetActive (false);
		foreach (GameObject g in available_drivers_go) {
			Destroy(g);
		}
		available_drivers_go.Clear ();
	}
	/// <summary>
	/// Same pairing for the trailer panel and available_trailers_go.
	/// </summary>
	public void closeTrailersPanel() {
		this.trailersPanel.SetActive (false);
		foreach (GameObject g in available_trailers_go) {
			Destroy(g);
		}
		available_trailers_go.Clear ();
	}

	public void removeDriver() {
		postData = new WWWForm();
		postData.AddField ("truck_id", truck_selected.id);
		postData.AddField ("driver_id", remove_driver_id);
		responseFailed = 0;
		// Sends the id from remove_driver_id, so it must be set by clickOnDriver1 or
		// clickOnDriver2 beforehand.
		response = _GLOBAL.online ("removeDriver", _ENV.URL_LOGISTICS, postData, "removeDriverWait");
		InvokeRepeating("removeDriverWait", 0.01f, 0.01f);
	}
	private void removeDriverWait(){
		if (response.url == string.Empty) {
			CancelInvoke ("removeDriverWait");
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock ("removeDriverWait");
			CancelInvoke ("removeDriverWait");
		}
		if (response.isDone && response.error != null) {
			// http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating ("removeDriverWait", 0.1f, 0.1f);
				return;
			}
			// others errors
			_GLOBAL.message.printError (response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				_GLOBAL.message.printSuccess (json.get ("message", response, string.Empty, false), 3f);

				// change driver status
				this.truck_selected.driver1 = int.Parse(json.get ("data.driver1", response, string.Empty, false));
				this.truck_selected.driver2 = int.Parse(json.get ("data.driver2", response, string.Empty, false));

				// The removed driver must be in User.drivers; it is marked free so the picker
				// lists it again.
				User.drivers.Find(delegate(Store.Drivers Drivers) { return Drivers.id == remove_driver_id; }).truck = 0;

				// Reprints the details so the emptied slot and its cleared rating show.
				FindObjectOfType<garage_trucks>().printTruckDetails(this.truck_selected);
			}
		}
	}
}
