/*
 * Builds a paged list of the company's trucks for the dispatcher, one prefab row per truck, and
 * remembers which truck was picked. openTrucksTab selects and orders the trucks and shows page 0.
 * prev and next step the page and rebuild through closeTrucksTab and printList. printTransports
 * stores the pick in static fields, opens the transports popup and hides the dispatcher root.
 * dispatcher_first.unhideDispatcher later reads selectedTruckID, refreshes the row by its
 * "ActiveTruck" name and resets the ID to "0".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Ricimi;
using System;

public class dispatcher_active_trucks : MonoBehaviour {

	public RectTransform parent;
	public GameObject eachTruckPrefab;

	public GameObject no_trucks;

	public static string selectedTruckID;
	public static Store.UserTrailer selectedTrailer;
    public static int selectedCityID;
	public PopupOpener transportsPopup;
	public GameObject prevPage;
	public GameObject nextPage;

	List<GameObject> trucks_go = new List<GameObject> ();
	List<Store.UserTruck> trucks = new List<Store.UserTruck>();
	int page;

	public void openTrucksTab(){
		User.company.trucks_list.Sort(
            delegate(Store.UserTruck d1, Store.UserTruck d2) {
				return d1.id.CompareTo (d2.id);
			}
		);

		// Keeps trucks that have a driver and a plate. Those with for_city 0 come first and those
		// with for_city 1 after, each group in the id order set by the sort above. Trucks with any
		// other for_city value are left out.
		trucks = User.company.trucks_list.FindAll(UserTruck => UserTruck.driver1 > 0).FindAll(UserTruck => UserTruck.plate != string.Empty).FindAll(UserTruck => UserTruck.for_city == 0);
		trucks.AddRange(User.company.trucks_list.FindAll(UserTruck => UserTruck.driver1 > 0).FindAll(UserTruck => UserTruck.plate != string.Empty).FindAll(UserTruck => UserTruck.for_city == 1));

		page = 0;
		printList ();

		if (trucks.Count == 0) {
			no_trucks.SetActive(true);
		} else {
			no_trucks.SetActive (false);
		}
	}

	public void prev(){
		page--;
		closeTrucksTab ();
		printList ();
	}

	public void next(){
		page++;
		closeTrucksTab ();
		printList ();
	}

	public void printList(){
				
		int trucks_per_page = 10;
		GameObject temp;
		int firstTruckPosition = 228;
		int bottomPosition = 0;
		int allTrucksCount = trucks.Count;

		// allTrucksCount becomes the exclusive end of the page. With 25 trucks, page 1 ends at 20
		// and shows rows 10 to 19 with next enabled; page 2 stops at 25 and hides next.
		if (allTrucksCount > trucks_per_page * page + trucks_per_page) {
			allTrucksCount = trucks_per_page * page + trucks_per_page;
			nextPage.SetActive(true);
		} else {
			nextPage.SetActive(false);
		}

		if (page == 0){
			prevPage.SetActive(false);
		}else{
			prevPage.SetActive(true);
		}

		for (int a = trucks_per_page * page; a < allTrucksCount; a++) {
			try {
				temp = (GameObject)Instantiate(eachTruckPrefab);
				temp.transform.parent = parent;

				temp.GetComponent<eachOwnDispatcher>().assignTruck(trucks[a]);
				temp.name = "ActiveTruck" + trucks[a].id.ToString ();
				temp.GetComponent<RectTransform>().localScale = Vector3.one;
				// The content height grows by 228 for each row built, so 5 rows give 1140. A row
				// that throws is skipped and adds no height.
				bottomPosition += firstTruckPosition;
				trucks_go.Add(temp);
			} catch (Exception){
			}
		}

		parent.sizeDelta = new Vector2 (parent.sizeDelta.x, bottomPosition);
		parent.localPosition = new Vector3(0,-5000,parent.localScale.z);
	}

	public void updateAllTrucks(){
		eachOwnDispatcher[] trucks = FindObjectsOfType<eachOwnDispatcher> ();

		foreach (eachOwnDispatcher e in trucks) {
			e.updateUI (); 
		}
	}

	public void closeTrucksTab(){
		if (trucks_go.Count > 0) {
			foreach (GameObject g in trucks_go) {
				Destroy (g);
			}
			
			trucks_go.Clear ();
			CancelInvoke("countdownClock");
		}
	}

	public void printTransports(Store.UserTruck truck){

		selectedTruckID = truck.id.ToString ();
		selectedCityID = truck.city;

		if(truck.trailer_id == 0){
			selectedTrailer = null;
		}else{
			selectedTrailer = User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id);
		}

		transportsPopup.OpenPopup ();
		
		FindObjectOfType<dispatcher_first> ().hideDispatcher ();
	}
}
