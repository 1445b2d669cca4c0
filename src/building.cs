/*
 * Sends building requests to the logistics server for using clocks, upgrading and skipping the
 * wait, then routes each successful reply to the screen class for the building type sent. Each
 * public method returns at once while block is set; otherwise it records building_id, builds a
 * form, calls _GLOBAL.online and polls its matching Wait method every 0.01 s. A Wait method clears
 * block when the reply is done and retries _GLOBAL.HTTPERROR replies with the same form up to
 * _GLOBAL.HTTPERRORTRIES times. On success it updates the user's currency and calls the screen's
 * callback; types without a case get no callback.
 */
using UnityEngine;
using System;
using System.Reflection;

public class building : MonoBehaviour {
	
	/// <summary>
	/// The request currently awaited, replaced on each retry.
	/// </summary>
	private WWW response;
	/// <summary>
	/// Building type of the last request. The Wait methods read it to choose the callback.
	/// </summary>
	private int building_id;
	/// <summary>
	/// Clock, upgrade and skip requests share this flag, so only one of them runs at a time.
	/// </summary>
	private bool block = false;
	/// <summary>
	/// Form of the last request, kept so a retry can resend the same fields.
	/// </summary>
	private WWWForm postData;
	private int responseFailed;

	public void useClocks(int building_type, int location_id, int clocks) {
		if (block) {
			return;
		}
		block = true;
		postData = new WWWForm();
		postData.AddField("building_type", building_type);
		postData.AddField("location_id", location_id);
		postData.AddField("clocks", clocks);
		building_id = building_type;
		responseFailed = 0;
		// The Wait method's name goes to _GLOBAL.online and later to removeOnlineBlock, which
		// pairs the two calls.
		response = _GLOBAL.online("useClockForBuilding", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	private void useClocksWait() {
		// An empty URL ends polling at once.
		if (response.url == string.Empty) {
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}

		// block is released before the result is handled, so the user can send a new request after
		// a failed reply.
		if (response.isDone) {
			block = false;
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}

		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				// The retry resends the saved form and restarts polling, since the CancelInvoke
				// above stopped it, this time at 0.1 s intervals.
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3f);
			} else if (json.get("status", response) == "success") {
				// The header clock count updates before the screen callback, so it changes even
				// when that callback fails.
				UI.updateClocks(json.get("data.user_clocks", response));
				try {
					// data.building_clocks is the building's new point total. Any exception from
					// parsing it, or from FindObjectOfType returning null, is caught and dropped.
					switch (building_id) {
						case 1:
							FindObjectOfType<headquarter_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 2:
							FindObjectOfType<garage_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 3:
							FindObjectOfType<dispatcher_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 5:
							FindObjectOfType<service_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 6:
							FindObjectOfType<gas_station_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 8:
							FindObjectOfType<warehouse_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 7:
							FindObjectOfType<partnership_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 9:
							FindObjectOfType<accountancy_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
						case 10:
							FindObjectOfType<coffee_shop_first>().addClocksCallback(Int32.Parse(json.get("data.building_clocks", response)));
							break;
					}
				} catch (Exception e) {}
			}
		}
	}

	public void upgradeBuilding(int building_type, int location_id) {
		if (block) {
			return;
		}
		block = true;
		postData = new WWWForm();
		postData.AddField("building_type", building_type);
		postData.AddField("location_id", location_id);
		responseFailed = 0;
		building_id = building_type;
		response = _GLOBAL.online("upgradeBuilding", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	private void upgradeBuildingWait() {
		if (response.isDone) {
			block = false;
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}
		
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3f);
			} else if (json.get("status", response) == "success") {
				_GLOBAL.message.printSuccess(json.get("message", response), 3f);
				// Money is set from the server's old balance minus the cost, not from the local
				// value: an old balance of 10,000 and a cost of 2,500 gives 7,500.
				User.company.money = Int32.Parse(json.get("data.old_money", response)) - Int32.Parse(json.get("data.cost", response));
				UI.updateHeader();
				switch (building_id) {
					case 1:
						FindObjectOfType<headquarter_first>().upgradeBuildingCallback(response);
						break;
					case 2:
						FindObjectOfType<garage_first>().upgradeBuildingCallback(response);
						break;
					case 3:
						FindObjectOfType<dispatcher_first>().upgradeBuildingCallback(response);
						break;
					case 5:
						FindObjectOfType<service_first>().upgradeBuildingCallback(response);
						break;
					case 6:
						FindObjectOfType<gas_station_first>().upgradeBuildingCallback(response);
						break;
					case 8:
						FindObjectOfType<warehouse_first>().upgradeBuildingCallback(response);
						break;
					case 7:
						FindObjectOfType<partnership_first>().upgradeBuildingCallback(response);
						break;
					case 9:
						FindObjectOfType<accountancy_first>().upgradeBuildingCallback(response);
						break;
					case 10:
						FindObjectOfType<coffee_shop_first>().upgradeBuildingCallback(response);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Skip is guarded by block, so repeated taps send only one request.
	/// </summary>
	public void skipBuildingTime(int building_type, int location_id) {
		if (block) {
			return;
		}
		block = true;
		postData = new WWWForm();
		postData.AddField("building_type", building_type);
		postData.AddField("location_id", location_id);
		building_id = building_type;
		responseFailed = 0;
		response = _GLOBAL.online("skipBuildingTime", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	private void skipBuildingTimeWait() {
		if (response.isDone) {
			block = false;
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}
		
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3f);
			} else if (json.get("status", response) == "success") {
				
				// Diamonds drop locally by the amount the server reports used, then the header
				// refreshes.
				User.me.diamonds -= Int32.Parse(json.get("data.diamonds_used", response));
				UI.updateHeader();

				// Each callback redraws its own screen; accountancy_first, for example, raises its
				// level and clears its finish time.
				switch (building_id) {
					case 1:
						FindObjectOfType<headquarter_first>().skipTimeCallback();
						break;
					case 2:
						FindObjectOfType<garage_first>().skipTimeCallback();
						break;
					case 3:
						FindObjectOfType<dispatcher_first>().skipTimeCallback();
						break;

					case 6:
						FindObjectOfType<gas_station_first>().skipTimeCallback();
						break;

					case 5:
						FindObjectOfType<service_first>().skipTimeCallback();
						break;

					case 8:
						FindObjectOfType<warehouse_first>().skipTimeCallback();
						break;

					case 7:
						FindObjectOfType<partnership_first>().skipTimeCallback();
						break;
					case 9:
						FindObjectOfType<accountancy_first>().skipTimeCallback();
						break;
					case 10:
						FindObjectOfType<coffee_shop_first>().skipTimeCallback();
						break;
				}
			}
		}
	}	
}
