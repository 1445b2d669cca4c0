/*
 * Shows one of the user's trucks with a refill form that draws fuel from one of five company
 * tanks. assignTruck stores the truck, switches to the info panel and fills the labels.
 * updateSlider turns the slider's fraction of free tank space into the amount shown. clickRefill
 * posts the truck, the amount and the tank, and clickRefillWait polls the reply. On success,
 * clickRefillWait adds the fuel locally, stores the new tank levels and redraws every row of this
 * type.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User gas station truck unity behaviour.
/// </summary>
public class eachOwnGasStationTruck : MonoBehaviour {
	public Text name;
	public Text registerPlate;
	public Text fuelLevel;
	public Text detailsButton;
	public Text refillAmount;
	public Image photo;
	public Image rating;
	public GameObject refillPanel;
	public GameObject infoPanel;
	public Slider slider;
	public Dropdown tanks;
	/// <summary>
	/// Kept so that a retry in clickRefillWait can resend the same fields.
	/// </summary>
	private WWWForm postData;
	private int responseFailed;

	private Store.UserTruck truck;
	private WWW response;

	public void assignTruck(Store.UserTruck truck) {
		this.truck = truck;

		openInfoPanel();

		updateUI();
	}

	public void openRefillPanel() {
		refillPanel.SetActive(true);
		infoPanel.SetActive(false);
		refillAmount.text = 0 + " " + labels.lUnit;
		slider.value = 0;
	}

	public void openInfoPanel() {
		refillPanel.SetActive(false);
		infoPanel.SetActive(true);
	}

	public void updateSlider() {
		if (_ENV.metric) {
			// Example: tank 500, fuel_left 200 and slider 0.5 give 150. The other branch gives 150
			// × 0.264 = 39.6, which is shown as 40.
			refillAmount.text = Mathf.CeilToInt((truck.tank - truck.fuel_left) * slider.value) + " " + labels.lUnit;
		} else {
			refillAmount.text = Mathf.CeilToInt((truck.tank - truck.fuel_left) * slider.value * 0.264f) + " " + labels.lUnit;
		}
	}

	public void updateUI() {
		name.text = truck.truck_name;
		photo.sprite = Sprites.getTruck(truck.truck_id);
		registerPlate.text = truck.plate;
		rating.sprite = Sprites.getRating(truck.rating);
		detailsButton.text = labels.refill;
		User.company.gas_tanks = User.company.gas_tanks.Replace("\\", string.Empty);
		// Tank 400 with fuel_left 100 gives 25%.
		fuelLevel.text = labels.fuel + " " + Mathf.RoundToInt((100f / truck.tank) * truck.fuel_left) + "%";

		if (_ENV.metric) {
			tanks.options[0].text = labels.tank + " 1 (" + Mathf.FloorToInt(float.Parse(json.get("t1.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) + " " + labels.lUnit + ")";
			tanks.options[1].text = labels.tank + " 2 (" + Mathf.FloorToInt(float.Parse(json.get("t2.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) + " " + labels.lUnit + ")";
			tanks.options[2].text = labels.tank + " 3 (" + Mathf.FloorToInt(float.Parse(json.get("t3.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) + " " + labels.lUnit + ")";
			tanks.options[3].text = labels.tank + " 4 (" + Mathf.FloorToInt(float.Parse(json.get("t4.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) + " " + labels.lUnit + ")";
			tanks.options[4].text = labels.tank + " 5 (" + Mathf.FloorToInt(float.Parse(json.get("t5.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) + " " + labels.lUnit + ")";
		} else {
			// Each level is floored first, then scaled by 0.264 and rounded: 1000.7 becomes 1000,
			// then 264.
			tanks.options[0].text = labels.tank + " 1 (" + Mathf.RoundToInt(Mathf.FloorToInt(float.Parse(json.get("t1.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) * 0.264f) + " " + labels.lUnit + ")";
			tanks.options[1].text = labels.tank + " 2 (" + Mathf.RoundToInt(Mathf.FloorToInt(float.Parse(json.get("t2.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) * 0.264f) + " " + labels.lUnit + ")";
			tanks.options[2].text = labels.tank + " 3 (" + Mathf.RoundToInt(Mathf.FloorToInt(float.Parse(json.get("t3.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) * 0.264f) + " " + labels.lUnit + ")";
			tanks.options[3].text = labels.tank + " 4 (" + Mathf.RoundToInt(Mathf.FloorToInt(float.Parse(json.get("t4.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) * 0.264f) + " " + labels.lUnit + ")";
			tanks.options[4].text = labels.tank + " 5 (" + Mathf.RoundToInt(Mathf.FloorToInt(float.Parse(json.get("t5.left", User.company.gas_tanks, string.Empty, false), CultureInfo.InvariantCulture)) * 0.264f) + " " + labels.lUnit + ")";
		}
	}

	public void clickRefill() {
		postData = new WWWForm();
		postData.AddField("truck_id", truck.id);
		// Uses the same free-space fraction as updateSlider, truncated to an int and not
		// unit-scaled: 300 × 0.33 = 99.
		postData.AddField("gas_amount", (int) ((truck.tank - truck.fuel_left) * slider.value));
		// Dropdown index 0 to 4 becomes "t1" to "t5", the same keys that updateUI reads.
		postData.AddField("fuel_pump", "t" + (tanks.value+1));
		responseFailed = 0;
		response = _GLOBAL.online("refillTruck", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	public void clickRefillWait() {
		// An empty URL stops the polling at once, with no message.
		if (response.url == string.Empty) { CancelInvoke(MethodBase.GetCurrentMethod().Name); return; }
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}

		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				// Resends to the same URL with the saved postData and polls every 0.1 seconds.
				// Once responseFailed reaches HTTPERRORTRIES, or on any other error, the error is
				// shown instead.
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			} else {
				_GLOBAL.message.printError(response.error, 3.0f);
			}
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				// This must run before assignTruck, while slider.value still holds the chosen
				// fraction and fuel_left the old level, so the amount added matches what
				// clickRefill posted.
				truck.fuel_left += ((int) ((truck.tank - truck.fuel_left) * slider.value));
				// The tank data is wrapped in braces after its backslashes are removed, which
				// turns it back into an object for the json.get reads in updateUI.
				User.company.gas_tanks = "{" + json.get("data.company_tanks", response, string.Empty, false).Replace("\\", string.Empty) + "}";

				assignTruck(truck);

				// Every row of this type is refreshed, because all of them show the same company
				// tank levels.
				foreach (eachOwnGasStationTruck obj in FindObjectsOfType<eachOwnGasStationTruck>()) {
					obj.updateUI();
					obj.tanks.Select();
				}
			}
		}
	}
}
