/*
 * Runs a three-panel service screen for the company's trucks: a list of trucks that need repairs
 * or have a control coming up, a detail view of one truck's parts and block state, and a repair
 * panel where mechanics are picked for a repair, a revision or a part replacement.
 * printTruckDetails stores truck_selected, and openRepairPanel stores mechanic_part, revision and
 * the truck's configuration in truck_list; the price, time and mechanic-count methods then read
 * these. Each action posts a WWWForm through _GLOBAL.online and polls the shared response with a
 * repeating Invoke of its matching ...Wait method. That method retries HTTP errors, copies the
 * server's data into the in-memory User objects and redraws the details. Every instantiated row is
 * kept in one of three lists, so the close methods can destroy the rows before the same view is
 * printed again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Store;

public class service_trucks:MonoBehaviour {
	//Data for visualization
	public RectTransform parent, parentMechanics, parentWorkingMechanics;
	/// <summary>
	/// Prefabs for the three kinds of rows: truck rows under parent, part rows under
	/// parentMechanics, and selectable mechanic rows under parentWorkingMechanics.
	/// </summary>
	public GameObject eachTruckPrefab, mechanicPartPrefab, mechanicWorkingPrefab;
	public GameObject details_subtab, list_subtab, repair_subtab;
	public GameObject details_button_skip_time, details_button_revision, details_blocked_reason_rect;
	public Text details_waiting_time, details_name;
	public Text register_plate, details_block_reason, details_mechanics_list;
	public Image details_rating, details_photo;
	public Text repair_truck_name, repair_truck_part, repair_repair_price, repair_repair_mechanics, repair_repair_time, revision_mechanics, revision_time;
	public Text replace_standard_price, replace_standard_mechaics, replace_standard_time;
	public Text replace_superior_price, replace_superior_mechaics, replace_superior_time;
	public Text replace_premium_price, replace_premium_mechaics, replace_premium_time;
	public Image repair_truck_photo, repair_truck_rating;
	public GameObject reparable_part, unreparable_part, repair_replace_list, revision_list, no_trucks, no_service_mechanics;
	/// <summary>
	/// Rows created by openTrucksTab; closeTrucksTab destroys them.
	/// </summary>
	private List<GameObject> trucks_go = new List<GameObject>();
	/// <summary>
	/// Part rows created by printMechanicParts; closeDetails and closeTrucksTab destroy them.
	/// </summary>
	private List<GameObject> mechanics_go = new List<GameObject>();
	/// <summary>
	/// Mechanic rows created by openRepairPanel; closeRepairPanel and closeTrucksTab destroy them.
	/// </summary>
	private List<GameObject> working_mechanics_go = new List<GameObject>();
	/// <summary>
	/// Copy of truck_selected.blocked_finish taken in printTruckDetails; setRightSideButtons,
	/// countdownClock and skipTimeAsk compare it with _GLOBAL.getTime().
	/// </summary>
	private int blocked_time;
	//Data for repair
	private string mechanic_part;
	/// <summary>
	/// Set by openRepairPanel. When true, updateMechanicsDetails shows the revision mechanic count
	/// instead of the repair and replace counts.
	/// </summary>
	private bool revision;
	//Data for truck details
	private UserTruck truck_selected;
	//Data for truck configuration
	private Truck truck_list;
	//Data for the webQuery
	private WWW response;
	/// <summary>
	/// Kept after the first send so that a Wait method can resend the same form on a retry.
	/// </summary>
	private WWWForm postData;
	/// <summary>
	/// Number of retries made for the current request. Each sending method resets it to 0, and the
	/// Wait methods stop retrying once it reaches _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed;
	public service_trucks() {
	}
	/// <summary>
	/// Does not clear trucks_go, so closeTrucksTab must run before the tab is opened again or the
	/// earlier rows stay alongside the new ones.
	/// </summary>
	public void openTrucksTab() {
		//Vertical Height setup
		int vertical_height = 115;
		int parent_vertical_height = 0;
		//Activate de trucks sub tab
		this.list_subtab.SetActive(true);
		this.details_subtab.SetActive(false);
		this.repair_subtab.SetActive(false);
		//Every each truck
		GameObject each;
		// Trucks with a non-empty repairs string are listed first, and their rows get true as the
		// second argument to assignTruck.
		List<UserTruck> truck_list_need_revision = User.company.trucks_list.FindAll(delegate(UserTruck UserTruck) {
			return UserTruck.repairs != string.Empty;
		});
		// The other trucks are listed only if next_control is less than 604800 after the current
		// getTime value, earliest control first.
		List<UserTruck> truck_list_preventive = User.company.trucks_list.FindAll(delegate(UserTruck UserTruck) {
			return UserTruck.repairs == string.Empty;
		}).FindAll(delegate(UserTruck UserTruck) {
			return UserTruck.next_control < _GLOBAL.getTime() + 604800;
		});
		truck_list_preventive.Sort(delegate(UserTruck d1, UserTruck d2) {
			return d1.next_control.CompareTo(d2.next_control);
		});
		int count_all_trucks = 0;
		foreach (UserTruck truck in truck_list_need_revision) {
			each = (GameObject)Instantiate(this.eachTruckPrefab);
			each.transform.parent = this.parent;
			each.GetComponent<eachOwnServiceTruck>().assignTruck(truck, true);
			each.GetComponent<RectTransform>().localScale = Vector3.one;
			parent_vertical_height += vertical_height;
			count_all_trucks++;
			this.trucks_go.Add(each);
		}
		foreach (UserTruck truck in truck_list_preventive) {
			each = (GameObject)Instantiate(this.eachTruckPrefab);
			each.transform.parent = this.parent;
			each.GetComponent<eachOwnServiceTruck>().assignTruck(truck, false);
			each.GetComponent<RectTransform>().localScale = Vector3.one;
			parent_vertical_height += vertical_height;
			count_all_trucks++;
			this.trucks_go.Add(each);
		}
		// The content height grows by 115 per row, so 4 rows give a height of 460.
		this.parent.sizeDelta = new Vector2(this.parent.sizeDelta.x, parent_vertical_height);
		this.parent.localPosition = new Vector3(140, -5000, this.parent.localScale.z);
		// count_all_trucks equals the number of rows added, so the empty-list notice shows only
		// when both lists are empty.
		if (count_all_trucks == 0) {
			this.no_trucks.SetActive(true);
		} else {
			this.no_trucks.SetActive(false);
		}
	}

	/// <summary>
	/// Each list is emptied only if it has rows. countdownClock is cancelled only inside the
	/// truck-row branch.
	/// </summary>
	public void closeTrucksTab() {
		if (this.trucks_go.Count > 0) {
			foreach (GameObject go in this.trucks_go) {
				Destroy(go);
			}
			this.trucks_go.Clear();
			CancelInvoke("countdownClock");
		}
		if (this.mechanics_go.Count > 0) {
			foreach (GameObject go in this.mechanics_go) {
				Destroy(go);
			}
			this.mechanics_go.Clear();
		}
		if (this.working_mechanics_go.Count > 0) {
			foreach (GameObject go in this.working_mechanics_go) {
				Destroy(go);
			}
			this.working_mechanics_go.Clear();
		}
	}

	/// <summary>
	/// Shows the details sub-tab and stores the truck that every later repair, revision or skip
	/// call acts on. blocked_time is copied here, so a changed blocked_finish shows only after this
	/// method runs again.
	/// </summary>
	public void printTruckDetails(UserTruck truck) {
		this.list_subtab.SetActive(false);
		this.details_subtab.SetActive(true);
		this.truck_selected = truck;
		this.details_name.text = truck.truck_name;
		// An empty plate is shown as the dashed placeholder.
		this.register_plate.text = (truck.plate.Length > 0) ? truck.plate : "- -   - -   - - -";
		this.details_rating.sprite = Sprites.getRating(truck.rating);
		this.blocked_time = truck.blocked_finish;
		this.details_photo.sprite = Sprites.getTruck(truck.truck_id);
		this.printMechanicParts(truck.revision.Split('|'));
		this.setRightSideButtons();
	}

	/// <summary>
	/// Each '|'-separated entry gets one row, and the text before '=' is added as one line of the
	/// list; "engine=80" adds "engine". An empty revision string still yields one entry and so one
	/// empty row.
	/// </summary>
	private void printMechanicParts(string[] parts) {
		this.details_mechanics_list.text = string.Empty;
		foreach (string part in parts) {
			this.details_mechanics_list.text += part.Split('=')[0] + "\n";
			GameObject each = (GameObject)Instantiate(this.mechanicPartPrefab);
			each.transform.parent = this.parentMechanics;
			each.GetComponent<eachMechanicPart>().assign(part);
			each.GetComponent<RectTransform>().localScale = Vector3.one;
			this.mechanics_go.Add(each);
		}
	}

	/// <summary>
	/// Destroys the part rows so that the next printTruckDetails does not add a second set. This is
	/// why the success handlers call closeDetails before they reprint.
	/// </summary>
	public void closeDetails() {
		CancelInvoke("countdownClock");
		this.list_subtab.SetActive(true);
		this.details_subtab.SetActive(false);
		if (this.mechanics_go.Count > 0) {
			foreach (GameObject go in this.mechanics_go) {
				Destroy(go);
			}
			this.mechanics_go.Clear();
		}
	}

	/// <summary>
	/// While the truck is blocked, starts countdownClock once per second and shows the skip button
	/// with the reason; otherwise it shows the revision button. The IsInvoking check keeps repeated
	/// calls from starting a second timer.
	/// </summary>
	public void setRightSideButtons() {
		if (this.blocked_time > _GLOBAL.getTime()) {
			if (!IsInvoking("countdownClock")) {
				InvokeRepeating("countdownClock", 0, 1);
			}
			// blocked_reason holds the text before '|'; skipTimeAsk reads an optional number after
			// it.
			this.details_block_reason.text = this.truck_selected.blocked_reason.Split('|')[0];
			this.details_button_skip_time.SetActive(true);
			this.details_blocked_reason_rect.SetActive(true);
			this.details_button_revision.SetActive(false);
		} else {
			this.details_button_skip_time.SetActive(false);
			this.details_blocked_reason_rect.SetActive(false);
			this.details_button_revision.SetActive(true);
		}
	}

	/// <summary>
	/// Each tick redraws the remaining time. Once the block has passed, it calls
	/// setRightSideButtons, which switches the buttons. The timer keeps running until closeDetails
	/// or closeTrucksTab cancels it.
	/// </summary>
	public void countdownClock() {
		if (this.blocked_time > _GLOBAL.getTime()) {
			this.details_waiting_time.text = labels.waiting_time + ": " + _GLOBAL.getTimeFormat(_GLOBAL.intToTime(this.blocked_time));
		} else {
			this.setRightSideButtons();
		}
	}

	public void skipTimeAsk() {
		// The value is DIAMONDS_PER_HOUR times the whole hours left, rounded up. With 5400 left
		// and DIAMONDS_PER_HOUR 2, ceil(1.5)=2 gives 4, and a blocked_reason of "x|3" raises it to
		// 12. The value is only shown in the dialog; the success handler subtracts the server's
		// diamonds_used.
		int minutes = _ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((this.blocked_time - _GLOBAL.getTime()) / 3600f);
		string[] multiplier = this.truck_selected.blocked_reason.Split('|');
		if (multiplier.Length == 2) {
			minutes *= int.Parse(multiplier[1]);
		}
		messages messages = FindObjectOfType<messages>();
		// skipTimeProceed runs only when the dialog's confirm action fires.
		messages.printDialogPopup(new UnityAction(skipTimeProceed), labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", minutes.ToString()), labels.ok);
	}
	public void skipTimeProceed() {
		this.postData = new WWWForm();
		this.postData.AddField("truck_id", this.truck_selected.id);
		this.responseFailed = 0;
		// The callback name is built from the method name plus "Wait", giving
		// "skipTimeProceedWait", so renaming either method breaks the pairing with InvokeRepeating
		// and CancelInvoke.
		this.response = _GLOBAL.online("skipTruckTime", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	/// <summary>
	/// Polls every 0.01s until the response is done, then stops its own Invoke before it handles
	/// the result.
	/// </summary>
	private void skipTimeProceedWait() {
		//Si está cancelado porque no hay Internet
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		//Si la respuesta ha llegado o ha fallado
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}
		//Si hay error
		if (response.isDone && response.error != null) {
			// On the HTTPERROR value, the request is sent again with the same URL and form, and
			// polling restarts at 0.1s. After HTTPERRORTRIES retries, the error is shown instead.
			if (response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
				this.responseFailed++;
				this.response = _GLOBAL.online(response.url, this.postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				// Setting blocked_finish to 0 before reprinting makes blocked_time 0, so
				// setRightSideButtons shows the revision button again.
				this.truck_selected.blocked_finish = 0;
				User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response, string.Empty, false));
				this.closeDetails();
				this.printTruckDetails(this.truck_selected);
				// other_mechanics is a '|' separated list of ids, empty when no mechanic waits. Each
				// id must exist in User.mechanics, or Find returns null and the next assignment throws.
				string[] data_mechanics = json.get("data.other_mechanics", response, string.Empty, false).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string idMechanic in data_mechanics) {
					Mechanics mechanics = User.mechanics.Find(delegate(Mechanics Mechanics) {
						return Mechanics.id == int.Parse(idMechanic);
					});
					// These mechanics are freed locally: the block, the reason, the count of
					// fellow mechanics and the linked truck are all cleared.
					mechanics.blocked_finish = 0;
					mechanics.blocked_reason = string.Empty;
					mechanics.other_mechanics_blocked = 0;
					mechanics.truck = 0;
				}
				UI.updateHeader();
			}
		}
	}

	/// <summary>
	/// Shows the repair sub-tab for one part, or for a revision when revision is true. Only
	/// mechanics whose rating is at least the truck's rating and whose block has already ended get
	/// a selectable row.
	/// </summary>
	public void openRepairPanel(string part, bool revision = false) {
		//Desactivar subtab detalles
		this.details_subtab.SetActive(false);
		this.repair_subtab.SetActive(true);
		//Recoger información útil para ambas reparaciones
		this.mechanic_part = part;
		this.revision = revision;
		//Imprimir mecánicos
		GameObject each;
		int vertical_height = 165;
		int parent_vertical_height = 0;
		int count_disponibles = 0;
		foreach (Mechanics mechanic in User.mechanics.FindAll(delegate(Mechanics Mechanics) {
			return Mechanics.rating >= this.truck_selected.rating;
		}).FindAll(delegate(Mechanics Mechanics) {
			return Mechanics.blocked_finish < _GLOBAL.getTime();
		})) {
			each = (GameObject)Instantiate(this.mechanicWorkingPrefab);
			each.transform.parent = this.parentWorkingMechanics;
			each.GetComponent<eachWorkingMechanic>().assignMechanic(mechanic);
			each.GetComponent<RectTransform>().localScale = Vector3.one;
			parent_vertical_height += vertical_height;
			this.working_mechanics_go.Add(each);
			// The container is resized on every row, so after the loop its height is 165 times the
			// number of free mechanics; 3 rows give 495.
			this.parentWorkingMechanics.sizeDelta = new Vector2(this.parentWorkingMechanics.sizeDelta.x, parent_vertical_height);
			this.parentWorkingMechanics.localPosition = new Vector3(5, -5000, this.parentWorkingMechanics.localScale.z);
			count_disponibles++;
		}
		if (count_disponibles == 0) {
			this.no_service_mechanics.SetActive(true);
		} else {
			this.no_service_mechanics.SetActive(false);
		}
		//Datos camión
		this.repair_truck_name.text = this.truck_selected.truck_name.ToUpper() + " (" + this.truck_selected.year + ")";
		this.repair_truck_photo.sprite = Sprites.getTruck(this.truck_selected.truck_id);
		this.repair_truck_rating.sprite = Sprites.getRating(this.truck_selected.rating);
		//Dependiendo del tipo de reparación
		if (!revision) {
			this.repair_replace_list.SetActive(true);
			this.revision_list.SetActive(false);
			//Datos pieza a reparar
			this.repair_truck_part.text = (part).ToUpper();
			//Datos configuración de la pieza a reparar
			this.truck_list = _ENV.trucks.trucks.Find(delegate(Truck Truck) {
				return Truck.id == this.truck_selected.truck_id;
			});
			// Only the exact string "true" marks the part as reparable. Any other value or a
			// missing key shows the unreparable block.
			if (json.get(this.mechanic_part + ".reparable", this.truck_list.mechanic_parts, string.Empty, false) == "true") {
				this.reparable_part.SetActive(true);
				this.unreparable_part.SetActive(false);
			} else {
				this.reparable_part.SetActive(false);
				this.unreparable_part.SetActive(true);
			}
			this.updateMechanicalDetails();
		} else {
			this.repair_replace_list.SetActive(false);
			this.revision_list.SetActive(true);
			// The base revision time for the truck's rating is scaled by the service_upgrades
			// entry at index level-1 of the building whose building_type is 5. A level-1 building
			// uses index 0. With 90 and 0.8, ceil(72) gives 72, shown as "1:12:00". A company
			// without such a building makes Find return null and throws here.
			int revision_time = Mathf.CeilToInt(_ENV.revision_time[this.truck_selected.rating] * _ENV.service_upgrades[User.building.Find(delegate(CompanyBuildings CompanyBuildings) { return CompanyBuildings.building_type == 5; }).level - 1]);
			this.revision_time.text = (Mathf.FloorToInt(revision_time / 60f)) + ":" + (revision_time % 60) + ":00";
			this.updateMechanicsDetails();
		}
	}

	/// <summary>
	/// Fills the repair and the three replace options from the part's configuration and the upgrade
	/// factor.
	/// </summary>
	public void updateMechanicalDetails() {
		int time;
		// The try leaves the repair price and time unchanged when the reparable keys do not parse,
		// as for a part that cannot be repaired; the replace fields below are not protected this
		// way.
		try {
			this.repair_repair_price.text = int.Parse(json.get(this.mechanic_part + ".reparable-price", this.truck_list.mechanic_parts, string.Empty, false)).ToString("N0") + " " + labels.currency;
			time = Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".reparable-time", this.truck_list.mechanic_parts, string.Empty, false)) * _ENV.service_upgrades[User.building.Find(delegate(CompanyBuildings CompanyBuildings) {
				return CompanyBuildings.building_type == 5;
			}).level - 1]);
			// This line does not pass the minutes through _GLOBAL.zero, so 125 is shown as
			// "2:5:00".
			this.repair_repair_time.text = (Mathf.FloorToInt(time / 60f)) + ":" + (time % 60) + ":00";
		} catch (Exception) {
		}
		// With a replace-price of 2000, standard shows 2,000, superior 2000*1.75 = 3,500, and
		// premium 2000/50 = 40 in diamonds.
		this.replace_standard_price.text = int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false)).ToString("N0") + " " + labels.currency;
		this.replace_superior_price.text = (int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false)) * 1.75f).ToString("N0") + " " + labels.currency;
		this.replace_premium_price.text = (int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false)) / 50f).ToString("N0") + " " + labels.diamonds.ToUpper();
		time = Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".replace-time", this.truck_list.mechanic_parts, string.Empty, false)) * _ENV.service_upgrades[User.building.Find(delegate(CompanyBuildings CompanyBuildings) {
			return CompanyBuildings.building_type == 5;
		}).level - 1]);
		this.replace_standard_time.text = (Mathf.FloorToInt(time / 60f)) + ":" + _GLOBAL.zero(time % 60) + ":00";
		// The superior time is the standard time times 1.3, and the premium time below is times
		// 0.5. With 100 minutes and a factor of 1, this gives 1:40, 2:10 and 0:50 for the three
		// options.
		time = Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".replace-time", this.truck_list.mechanic_parts, string.Empty, false)) * _ENV.service_upgrades[User.building.Find(delegate(CompanyBuildings CompanyBuildings) {
			return CompanyBuildings.building_type == 5;
		}).level - 1] * 1.3f);
		this.replace_superior_time.text = (Mathf.FloorToInt(time / 60f)) + ":" + _GLOBAL.zero(time % 60) + ":00";
		time = Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".replace-time", this.truck_list.mechanic_parts, string.Empty, false)) * _ENV.service_upgrades[User.building.Find(delegate(CompanyBuildings CompanyBuildings) {
			return CompanyBuildings.building_type == 5;
		}).level - 1] * 0.5f);
		this.replace_premium_time.text = (Mathf.FloorToInt(time / 60f)) + ":" + _GLOBAL.zero(time % 60) + ":00";
		this.updateMechanicsDetails();
	}

	/// <summary>
	/// Shows the selected count against the required count. The selected ids are the strings in
	/// eachWorkingMechanic.mechanics, which repairPart, startRevision and replacePart check again.
	/// </summary>
	public void updateMechanicsDetails() {
		if (!this.revision) {
			try {
				this.repair_repair_mechanics.text = eachWorkingMechanic.mechanics.Count + "/" + json.get(this.mechanic_part + ".reparable-mechanics", this.truck_list.mechanic_parts, string.Empty, false);
			} catch (Exception) {
			}
			this.replace_standard_mechaics.text = eachWorkingMechanic.mechanics.Count + "/" + json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false);
			// Superior needs ceil(n*1.5) mechanics, so 3 become 5; premium needs the same count as
			// standard.
			this.replace_superior_mechaics.text = eachWorkingMechanic.mechanics.Count + "/" + Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false)) * 1.5f);
			this.replace_premium_mechaics.text = eachWorkingMechanic.mechanics.Count + "/" + json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false);
		} else {
			this.revision_mechanics.text = eachWorkingMechanic.mechanics.Count + "/" + _ENV.revision_mechanics[this.truck_selected.rating];
		}
	}

	/// <summary>
	/// Reopens the details sub-tab but leaves its part rows in place, so a success handler must
	/// also call closeDetails before it reprints.
	/// </summary>
	public void closeRepairPanel() {
		this.repair_subtab.SetActive(false);
		this.details_subtab.SetActive(true);
		if (this.working_mechanics_go.Count > 0) {
			foreach (GameObject go in this.working_mechanics_go) {
				Destroy(go);
			}
			this.working_mechanics_go.Clear();
		}
	}

	/// <summary>
	/// The request is sent only when the selected count equals reparable-mechanics exactly. The ids
	/// are joined with commas, such as "4,9".
	/// </summary>
	public void repairPart() {
		if (eachWorkingMechanic.mechanics.Count != int.Parse(json.get(this.mechanic_part + ".reparable-mechanics", this.truck_list.mechanic_parts, string.Empty, false))) {
			_GLOBAL.message.printError(labels.incorect_mechanics_number, 3f);
			return;
		}
		this.postData = new WWWForm();
		this.postData.AddField("truck_id", this.truck_selected.id);
		this.postData.AddField("part", this.mechanic_part);
		this.postData.AddField("mechanics", string.Join(",", eachWorkingMechanic.mechanics.ToArray()));
		this.responseFailed = 0;
		this.response = _GLOBAL.online("repairTruck", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		// startWaiting is paired with the stopWaiting in repairPartWait once the response is done.
		FindObjectOfType<messages>().startWaiting();
	}
	private void repairPartWait() {
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			FindObjectOfType<messages>().stopWaiting();
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
				this.responseFailed++;
				this.response = _GLOBAL.online(response.url, this.postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				this.truck_selected.revision = json.get("data.revision", response, string.Empty, false);
				this.truck_selected.repairs = json.get("data.repairs", response, string.Empty, false);
				this.truck_selected.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty, false));
				this.truck_selected.blocked_reason = json.get("data.blocked_reason", response, string.Empty, false);
				// The money is subtracted locally using the configured reparable-price, not a
				// value from the response.
				User.company.money -= int.Parse(json.get(this.mechanic_part + ".reparable-price", this.truck_list.mechanic_parts, string.Empty, false));
				// Closing the repair panel, then the details, then reprinting ends on the details
				// sub-tab with fresh part rows and button state.
				this.closeRepairPanel();
				this.closeDetails();
				UI.updateHeader();
				this.printTruckDetails(this.truck_selected);
				_GLOBAL.message.printSuccess(json.get("status", response, string.Empty, false).ToUpper(), 3f);
			}
		}
	}

	/// <summary>
	/// A revision reuses the repair panel with an empty part name, so no mechanic_parts key is read
	/// on this path.
	/// </summary>
	public void openRevisionPanel() {
		this.openRepairPanel(string.Empty, true);
	}

	/// <summary>
	/// The required count comes from _ENV.revision_mechanics indexed by the truck's rating. The ids
	/// are posted under the field name "mechanic".
	/// </summary>
	public void startRevision() {
		if (eachWorkingMechanic.mechanics.Count != _ENV.revision_mechanics[this.truck_selected.rating]) {
			_GLOBAL.message.printError(labels.incorect_mechanics_number, 3f);
			return;
		}
		this.postData = new WWWForm();
		this.postData.AddField("truck_id", this.truck_selected.id);
		this.postData.AddField("mechanic", string.Join(",", eachWorkingMechanic.mechanics.ToArray()));
		this.responseFailed = 0;
		this.response = _GLOBAL.online("startRevision", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		FindObjectOfType<messages>().startWaiting();
	}
	private void startRevisionWait() {
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			FindObjectOfType<messages>().stopWaiting();
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
				this.responseFailed++;
				this.response = _GLOBAL.online(response.url, this.postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				this.truck_selected.revision = json.get("data.revision", response, string.Empty, false);
				this.truck_selected.repairs = json.get("data.repairs", response, string.Empty, false);
				this.truck_selected.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty, false));
				this.truck_selected.blocked_reason = json.get("data.blocked_reason", response, string.Empty, false);
				// next_control is updated locally, so the next openTrucksTab sorts or drops this
				// truck with the new value.
				this.truck_selected.next_control = int.Parse(json.get("data.next_control", response, string.Empty, false));
				// Every selected mechanic is blocked until the truck's new blocked_finish and
				// linked to this truck. other_mechanics_blocked records the group size. An id with
				// no match in User.mechanics makes Find return null and throws on the next line.
				foreach (string mechanic in eachWorkingMechanic.mechanics) {
					Mechanics working_mechanic = User.mechanics.Find(delegate(Mechanics Mechanics) {
						return Mechanics.id == int.Parse(mechanic);
					});
					working_mechanic.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty, false));
					working_mechanic.blocked_reason = json.get("data.mechanic_blocked_reason", response, string.Empty, false);
					working_mechanic.other_mechanics_blocked = eachWorkingMechanic.mechanics.Count;
					working_mechanic.truck = this.truck_selected.id;
				}
				this.closeRepairPanel();
				this.closeDetails();
				this.printTruckDetails(this.truck_selected);
			}
		}
	}

	/// <summary>
	/// quality 1 and 3 require replace-mechanics exactly, and 2 requires
	/// ceil(replace-mechanics*1.5). Any other quality value skips the count check and is posted
	/// unchanged.
	/// </summary>
	public void replacePart(int quality) {
		if (quality == 1) {
			if (eachWorkingMechanic.mechanics.Count != int.Parse(json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false))) {
				_GLOBAL.message.printError(labels.incorect_mechanics_number, 3f);
				return;
			}
		} else if (quality == 2) {
			if (eachWorkingMechanic.mechanics.Count != Mathf.CeilToInt(int.Parse(json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false)) * 1.5f)) {
				_GLOBAL.message.printError(labels.incorect_mechanics_number, 3f);
				return;
			}
		} else if (quality == 3) {
			if (eachWorkingMechanic.mechanics.Count != int.Parse(json.get(this.mechanic_part + ".replace-mechanics", this.truck_list.mechanic_parts, string.Empty, false))) {
				_GLOBAL.message.printError(labels.incorect_mechanics_number, 3f);
				return;
			}
		}
		this.postData = new WWWForm();
		this.postData.AddField("truck_id", this.truck_selected.id);
		this.postData.AddField("part", this.mechanic_part);
		this.postData.AddField("quality", quality);
		this.postData.AddField("mechanics", string.Join(",", eachWorkingMechanic.mechanics.ToArray()));
		this.responseFailed = 0;
		this.response = _GLOBAL.online("replacePartTruck", _ENV.URL_LOGISTICS, this.postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		FindObjectOfType<messages>().startWaiting();
	}
	private void replacePartWait() {
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			FindObjectOfType<messages>().stopWaiting();
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
				this.responseFailed++;
				this.response = _GLOBAL.online(response.url, this.postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				this.truck_selected.revision = json.get("data.revision", response, string.Empty, false);
				this.truck_selected.repairs = json.get("data.repairs", response, string.Empty, false);
				this.truck_selected.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty, false));
				this.truck_selected.blocked_reason = json.get("data.blocked_reason", response, string.Empty, false);
				// The charge follows the quality returned by the server. With a price of 1999,
				// quality 2 subtracts (int)3498.25 = 3498 money and quality 3 subtracts (int)39.98
				// = 39 diamonds, while the panel showed 40 for that option because N0 rounds.
				if (json.get("data.quality", response, string.Empty, false) == "1") {
					User.company.money -= int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false));
				} else if (json.get("data.quality", response, string.Empty, false) == "2") {
					User.company.money -= (int)(int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false)) * 1.75f);
				} else if (json.get("data.quality", response, string.Empty, false) == "3") {
					User.me.diamonds -= (int)(int.Parse(json.get(this.mechanic_part + ".replace-price", this.truck_list.mechanic_parts, string.Empty, false)) / 50f);
				}
				UI.updateHeader();
				this.closeRepairPanel();
				this.closeDetails();
				this.printTruckDetails(this.truck_selected);
				_GLOBAL.message.printSuccess(json.get("status", response, string.Empty, false).ToUpper(), 3f);
			}
		}
	}
}
