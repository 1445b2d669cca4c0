/*
 * Lists trucks that can refuel here as instantiated rows. These are trucks in the company city,
 * not on a route, and below their tank size. openTrucksTab sizes the scroll content to the rows,
 * and closeTrucksTab destroys them. Rows from an earlier open remain until closeTrucksTab runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class gas_station_trucks : MonoBehaviour {

	public RectTransform parent;
	public GameObject eachTruckPrefab;
	public GameObject no_trucks;

	WWW response;
	/// <summary>
	/// Holds the cloned rows so that closeTrucksTab can destroy them.
	/// </summary>
	List<GameObject> trucks_go = new List<GameObject>();

	public void openTrucksTab() {

		int truckTabHeight = 121;
		int height = 0;
		int truckAmount = 0;
		User.trucks.Sort((d2, d1) => (d1.tank - d1.fuel_left).CompareTo(d2.tank - d2.fuel_left));
		// Keeps trucks with route_destination 0 whose fuel is more than one unit below the tank
		// size.
		foreach (Store.UserTruck userTruck in User.company.trucks_list.FindAll(UserTruck => UserTruck.city == User.company.city_id).FindAll(UserTruck => UserTruck.route_destination == 0).FindAll(UserTruck => UserTruck.fuel_left < UserTruck.tank - 1)) {
			GameObject clone_truck = (GameObject)Instantiate(eachTruckPrefab);
			clone_truck.transform.parent = parent;
			clone_truck.GetComponent<eachOwnGasStationTruck>().assignTruck(userTruck);
			clone_truck.GetComponent<RectTransform>().localScale = Vector3.one;
			height += truckTabHeight;
			trucks_go.Add(clone_truck);
			truckAmount++;
		}
		// The content height is the row count times 121; for example, 3 trucks give 363.
		parent.sizeDelta = new Vector2(parent.sizeDelta.x, height);
		parent.localPosition = new Vector3(140f, -5000f, parent.localScale.z);

		if (truckAmount == 0) {
			no_trucks.SetActive(true);
		} else {
			no_trucks.SetActive(false);
		}

	}

	public void closeTrucksTab() {
		if (trucks_go.Count > 0) {
			foreach (GameObject truck in trucks_go) {
				Destroy(truck);
			}
			trucks_go.Clear();
			CancelInvoke("countdownClock");
		}
	}

}
