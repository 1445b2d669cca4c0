/*
 * Shows the weekly tax screen. getTax, payTax and postponeTax each send a request to the logistics
 * URL and poll getTaxWait every 0.1 s. getTaxWait restores the view, retries HTTP errors and fills
 * in the next due time and the amount.
 */
using UnityEngine;
using System;
using System.Reflection;

public class accountancy_tax : MonoBehaviour {
	public GameObject root;
	public GameObject spinner;
	public GameObject buttons;
	public GameObject spinner_buttons;
	public UnityEngine.UI.Text next_tax;
	public UnityEngine.UI.Text tax_amount;

	private WWW response;
	/// <summary>
	/// Retries made for the current request. Each action resets it to 0, and getTaxWait stops
	/// retrying at _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed;

	public void getTax() {
		root.SetActive(false);
		spinner.SetActive(true);
		buttons.SetActive(true);
		spinner_buttons.SetActive(false);
		
		responseFailed = 0;
		response = _GLOBAL.online("getWeeklyTax", _ENV.URL_LOGISTICS);
		// The invoked name is this method's name plus "Wait", which is getTaxWait.
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
	}

	public void getTaxWait() {
		// An empty URL means there is nothing to wait for, so polling stops.
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}

		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			root.SetActive(true);
			spinner.SetActive(false);
			buttons.SetActive(true);
			spinner_buttons.SetActive(false);
		}

		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				// The retry resends the same URL and restarts polling, which the earlier
				// CancelInvoke had stopped.
				response = _GLOBAL.online(response.url);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3f);
			} else if (json.get("status", response) == "success") {
				int time_left = Int32.Parse(json.get("data.next_tax", response)) - _GLOBAL.getTime();
				// Under an hour shows "now". Under a day shows whole hours rounded down (7250 s
				// gives 2). Longer times show days rounded up (90000 s gives 2).
				if (time_left < 3600) {
					next_tax.text = labels.now;
				} else if (time_left < 86400) {
					next_tax.text = (time_left / 3600) + " " + labels.hours;
				} else {
					next_tax.text = (Mathf.Ceil(time_left / 86400f)) + " " + labels.days;
				}

				tax_amount.text = Int32.Parse(json.get("data.tax", response)).ToString("N0") + " " + labels.currency;
				// Subtracts the amount the server reports as paid. This also handles replies to
				// payTax and postponeTax, since they share this handler.
				User.company.money -= Int32.Parse(json.get("data.paid", response));
				UI.updateHeader();
			}
		}
	}

	public void payTax() {
		buttons.SetActive(false);
		spinner_buttons.SetActive(true);

		responseFailed = 0;
		response = _GLOBAL.online("payWeeklyTax", _ENV.URL_LOGISTICS);
		InvokeRepeating("getTaxWait", 0.1f, 0.1f);
	}

	public void postponeTax() {
		buttons.SetActive(false);
		spinner_buttons.SetActive(true);

		responseFailed = 0;
		response = _GLOBAL.online("postponeWeeklyTax", _ENV.URL_LOGISTICS);
		InvokeRepeating("getTaxWait", 0.1f, 0.1f);
	}
}
