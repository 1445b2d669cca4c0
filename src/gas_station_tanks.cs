/*
 * Shows the fill levels of up to five fuel tanks and sends refill orders for the selected ones.
 * openTab shows the tanks allowed by building level. It then has storeJSON parse each tank's left
 * and cap values from User.company.gas_tanks, printInfos draw them, and clickToggle price the
 * selection. refillTanks posts the selected tank keys and polls refillTanksWait every 0.1 s. On
 * success the reply's gas_tanks and price update the user, and openTab re-reads everything.
 * clickToggle depends on the fuel fields that storeJSON fills.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class gas_station_tanks : MonoBehaviour {

	public Image percent1, percent2, percent3, percent4, percent5;

	public Text percent_text1, percent_text2, percent_text3, percent_text4, percent_text5;
	public Text left1, left2, left3, left4, left5;
	public Toggle toggle1, toggle2, toggle3, toggle4, toggle5;

	public Text pricePerL, fuelAmount, totalPrice;


	public GameObject tank1;
	public GameObject tank2;
	public GameObject tank3;
	public GameObject tank4;
	public GameObject tank5;
	public GameObject refillInfos;

	/// <summary>
	/// Filled by storeJSON. clickToggle reads the gap between total and left for each selected
	/// tank.
	/// </summary>
	float fuel_left1, fuel_left2, fuel_left3, fuel_left4, fuel_left5;
	float fuel_total1, fuel_total2, fuel_total3, fuel_total4, fuel_total5;
	WWW response;
	WWWForm postData;
	/// <summary>
	/// Counts retries for the current request and is reset to 0 in refillTanks.
	/// </summary>
	int	responseFailed;


	public void openTab() {

		tank1.SetActive(true);
		tank2.SetActive(false);
		tank3.SetActive(false);
		tank4.SetActive(false);
		tank5.SetActive(false);

		// The building with type 6 sets how many tanks are shown; for example, level 3 shows tanks
		// 1 to 3. Tank 1 is always shown.
		if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6).level >= 2)
			tank2.SetActive(true);	
		if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6).level >= 3)
			tank3.SetActive(true);	
		if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6).level >= 4)
			tank4.SetActive(true);	
		if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6).level >= 5)
			tank5.SetActive(true);

		// Parse first, because clickToggle prices from the fields that storeJSON fills.
		storeJSON();
		clickToggle();
	}

	public void refillTanks() {

		// Builds a comma list of the selected tanks; for example, toggles 1 and 3 give "t1,t3,".
		string tmp_tanks = string.Empty;
		if (toggle1.isOn)
			tmp_tanks += "t1,";
		if (toggle2.isOn)
			tmp_tanks += "t2,";
		if (toggle3.isOn)
			tmp_tanks += "t3,";
		if (toggle4.isOn)
			tmp_tanks += "t4,";
		if (toggle5.isOn)
			tmp_tanks += "t5,";
		// Drops the trailing comma, so "t1,t3," becomes "t1,t3". At least one toggle must be on,
		// because an empty string gives a length of -1 and Substring throws.
		tmp_tanks = tmp_tanks.Substring(0, tmp_tanks.Length - 1);

		postData = new WWWForm();
		postData.AddField("tanks", tmp_tanks);

		responseFailed = 0;
		// The method name is passed so that refillTanksWait can clear the online block under the
		// same key.
		response = _GLOBAL.online("refillTanks", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
		// Polls by the name refillTanks + "Wait", so the two method names must stay paired.
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
		_GLOBAL.message.startWaiting();
	}

	public void refillTanksWait() {
		// An empty url ends the polling without handling any reply.
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		} else {

			// Any finished reply, good or bad, ends this polling round and the waiting indicator.
			if (response.isDone) {

				_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
				CancelInvoke(MethodBase.GetCurrentMethod().Name);
				_GLOBAL.message.stopWaiting();
				
			}

			if (response.isDone && response.error != null) {
				// Only the HTTPERROR reply is retried, up to HTTPERRORTRIES times. Each retry
				// reuses the same url and form and restarts polling for the new request.
				if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
					responseFailed++;
					response = _GLOBAL.online(response.url, postData, string.Empty);
					InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				} else {
					// Any other error, or running out of retries, shows the error for 3 seconds.
					_GLOBAL.message.printError(response.error, 3.0f);
				}
			} else if (response.isDone && response.error == null) {

				if (json.get("status", response) == "error") {
					_GLOBAL.message.printError(json.get("message", response), 3.0f);
				} else if (json.get("status", response) == "success") {
					try {
						// A price that fails to parse leaves money unchanged.
						User.company.money -= int.Parse(json.get("data.price", response));
					} catch (Exception) {		}

					// Backslashes are removed so that storeJSON can read the stored string as
					// plain JSON.
					User.company.gas_tanks	= json.get("data.gas_tanks", response).Replace("\\", string.Empty);

					// Redraws the tabs from the new gas_tanks data and reprices the selection.
					openTab();

					UI.updateHeader();
				}
			}

		}
	}

	public void clickToggle() {

		// Each selected tank adds its missing fuel, cast to int and so truncated; for example, cap
		// 5000 with 1234.6 left adds 3765.
		int fuelRefillAmount = 0;

		if (toggle1.isOn)
			fuelRefillAmount += (int)(fuel_total1 - fuel_left1);
		if (toggle2.isOn)
			fuelRefillAmount += (int)(fuel_total2 - fuel_left2);
		if (toggle3.isOn)
			fuelRefillAmount += (int)(fuel_total3 - fuel_left3);
		if (toggle4.isOn)
			fuelRefillAmount += (int)(fuel_total4 - fuel_left4);
		if (toggle5.isOn)
			fuelRefillAmount += (int)(fuel_total5 - fuel_left5);

		if (_ENV.metric) {
			fuelAmount.text = fuelRefillAmount.ToString("N0") + " " + labels.lUnit;
			// The tier is chosen by the raw amount. Under 3000 uses index 0, under 10000 index 1,
			// and so on; 40000 or more uses index 5. For example, 12000 picks index 2, and the
			// total is 12000 × refuel_tanks_discounts[2].
			if (fuelRefillAmount < 3000) {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[0] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[0]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 10000) {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[1] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[1]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 20000) {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[2] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[2]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 30000) {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[3] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[3]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 40000) {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[4] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[4]).ToString("N0") + " " + labels.currency;
			} else {
				pricePerL.text = labels.price + ": " + _ENV.refuel_tanks_discounts[5] + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[5]).ToString("N0") + " " + labels.currency;
			}
		} else {
			// The displayed amount is scaled by 0.264 with one decimal, but the tier and total
			// still use the unscaled amount. The shown unit price is divided by 0.264 and rounded
			// to two places.
			fuelAmount.text = (fuelRefillAmount * 0.264f).ToString("N1") + " " + labels.lUnit;
			if (fuelRefillAmount < 3000) {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[0] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[0]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 10000) {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[1] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[1]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 20000) {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[2] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[2]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 30000) {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[3] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[3]).ToString("N0") + " " + labels.currency;
			} else if (fuelRefillAmount < 40000) {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[4] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[4]).ToString("N0") + " " + labels.currency;
			} else {
				pricePerL.text = labels.price + ": " + Math.Round(_ENV.refuel_tanks_discounts[5] / 0.264f, 2) + " " + labels.currency + "/" + labels.lUnit;
				totalPrice.text = (fuelRefillAmount * _ENV.refuel_tanks_discounts[5]).ToString("N0") + " " + labels.currency;
			}
		}

		// Hides the price panel when nothing is selected or all selected tanks are full.
		if (fuelRefillAmount == 0) {
			refillInfos.SetActive(false);
		} else {
			refillInfos.SetActive(true);
		}

	}



	void storeJSON() {
		// Parsing uses the invariant culture, so "1234.5" reads the same under any locale. Values
		// are read for all five tanks, including hidden ones.
		User.company.gas_tanks = User.company.gas_tanks.Replace("\\", string.Empty);
		fuel_left1 = float.Parse(json.get("t1.left", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_left2 = float.Parse(json.get("t2.left", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_left3 = float.Parse(json.get("t3.left", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_left4 = float.Parse(json.get("t4.left", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_left5 = float.Parse(json.get("t5.left", User.company.gas_tanks), CultureInfo.InvariantCulture);

		fuel_total1 = float.Parse(json.get("t1.cap", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_total2 = float.Parse(json.get("t2.cap", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_total3 = float.Parse(json.get("t3.cap", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_total4 = float.Parse(json.get("t4.cap", User.company.gas_tanks), CultureInfo.InvariantCulture);
		fuel_total5 = float.Parse(json.get("t5.cap", User.company.gas_tanks), CultureInfo.InvariantCulture);
		// Draws the levels right after parsing, so the labels always match the fields.
		printInfos();
	}


	void printInfos() {
		if (_ENV.metric) {
			left1.text = fuel_left1.ToString("N0") + " " + labels.lUnit;
			left2.text = fuel_left2.ToString("N0") + " " + labels.lUnit;
			left3.text = fuel_left3.ToString("N0") + " " + labels.lUnit;
			left4.text = fuel_left4.ToString("N0") + " " + labels.lUnit;
			left5.text = fuel_left5.ToString("N0") + " " + labels.lUnit;
		} else {
			// Values are scaled by 0.264. Rounding to two places and then formatting with N0 shows
			// whole numbers.
			left1.text = Math.Round(fuel_left1 * 0.264f, 2).ToString("N0") + " " + labels.lUnit;
			left2.text = Math.Round(fuel_left2 * 0.264f, 2).ToString("N0") + " " + labels.lUnit;
			left3.text = Math.Round(fuel_left3 * 0.264f, 2).ToString("N0") + " " + labels.lUnit;
			left4.text = Math.Round(fuel_left4 * 0.264f, 2).ToString("N0") + " " + labels.lUnit;
			left5.text = Math.Round(fuel_left5 * 0.264f, 2).ToString("N0") + " " + labels.lUnit;
		}

		// The fill shows the empty share. For example, cap 10000 with 2500 left gives 1 − 0.25 =
		// 0.75, and the text below shows (1 − 0.75) × 100 = 25.0%.
		percent1.fillAmount = 1 - ((1 / fuel_total1) * fuel_left1);
		percent2.fillAmount = 1 - ((1 / fuel_total2) * fuel_left2);
		percent3.fillAmount = 1 - ((1 / fuel_total3) * fuel_left3);
		percent4.fillAmount = 1 - ((1 / fuel_total4) * fuel_left4);
		percent5.fillAmount = 1 - ((1 / fuel_total5) * fuel_left5);

		// A fill of exactly 0 means the tank is full and is shown as "100%" rather than "100.0%".
		if (percent1.fillAmount == 0)
			percent_text1.text = "100%";
		else
			percent_text1.text = ((1 - percent1.fillAmount) * 100).ToString("N1") + "%";
		if (percent2.fillAmount == 0)
			percent_text2.text = "100%";
		else
			percent_text2.text = ((1 - percent2.fillAmount) * 100).ToString("N1") + "%";
		if (percent3.fillAmount == 0)
			percent_text3.text = "100%";
		else
			percent_text3.text = ((1 - percent3.fillAmount) * 100).ToString("N1") + "%";
		if (percent4.fillAmount == 0)
			percent_text4.text = "100%";
		else
			percent_text4.text = ((1 - percent4.fillAmount) * 100).ToString("N1") + "%";
		if (percent5.fillAmount == 0)
			percent_text5.text = "100%";
		else
			percent_text5.text = ((1 - percent5.fillAmount) * 100).ToString("N1") + "%";


	}



}
