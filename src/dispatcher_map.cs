/*
 * Swaps the dispatcher screen for a map view and back again. openMap hides the company panels, the
 * dispatcher object and any popup backgrounds, and shows the map UI. It also adds one half-scale
 * row per qualifying truck under parent and centres the world map on the company's city. closeMap
 * restores those objects and destroys the rows. It relies on the references and the trucks_go list
 * that openMap filled, so openMap must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

public class dispatcher_map : MonoBehaviour {

  public RectTransform parent;
  public GameObject eachTruckPrefab;

  public GameObject companyMap, header, uiMap, worldMap, no_trucks;

  public Text no_trucks_text;

  /// <summary>
  /// These are cached because GameObject.Find returns only active objects, so once openMap
  /// deactivates them, closeMap could not find them again by name.
  /// </summary>
  GameObject findDispatcher, findBackground, findBackground2;

  private List<GameObject> trucks_go = new List<GameObject>();

  public void openMap () {
    findDispatcher = GameObject.Find ("Dispatcher(Clone)");
    if (findDispatcher == null) {
      findDispatcher = GameObject.Find ("Dispatcher");
    }

    findBackground = GameObject.Find ("PopupBackground");
    findBackground2 = GameObject.Find ("PopupBackground-transparent");

    companyMap.SetActive (false);
    header.SetActive (false);
    findDispatcher.SetActive (false);
    uiMap.SetActive (true);
    worldMap.SetActive (true);

    if (findBackground != null) {
      findBackground.SetActive (false);
    }
    if (findBackground2 != null) {
      findBackground2.SetActive (false);
    }

    GameObject eachTruckGO;
    int moveDown = 130;
    int position = 0;
    // The chained FindAll calls keep only trucks that have driver1 above 0, route_destination
    // above 0 and for_city equal to 0.
    foreach (Store.UserTruck UserTruck in User.company.trucks_list.FindAll (UserTruck => UserTruck.driver1 > 0).FindAll (UserTruck => UserTruck.route_destination > 0).FindAll (UserTruck => UserTruck.for_city == 0)) {
      eachTruckGO = Instantiate (eachTruckPrefab) as GameObject;
      eachTruckGO.transform.parent = parent;
      eachTruckGO.GetComponent<eachOwnMapDispatcher> ().assignTruck (UserTruck);
      eachTruckGO.GetComponent<RectTransform> ().localScale = Vector3.one / 2;

      // Each row adds 130 to position, so three trucks give 390, which becomes the content height
      // of parent.
      position = position + moveDown;
      trucks_go.Add (eachTruckGO);
    }

    parent.sizeDelta = new Vector2 (parent.sizeDelta.x, position);

    parent.transform.localPosition = new Vector3 (440.0f, -5000.0f, parent.transform.localScale.z);

    // position stays 0 only when no truck passed the filter, so it serves as the empty-list check.
    if (position == 0) {
      no_trucks_text.text = labels.no_long_trucks_with_driver_in_route;
      no_trucks.SetActive (true);
    } else {
      no_trucks.SetActive (false);
    }

    Store.City city = _ENV.cities.cities.Find (City => City.id == User.company.city_id);
    // OnlineMaps takes longitude first, then latitude. float.Parse uses the invariant culture, so
    // the device locale does not change how these strings are read.
    worldMap.GetComponent<OnlineMaps> ().position = new Vector2 (float.Parse (city.long_geo, CultureInfo.InvariantCulture), float.Parse (city.lat_geo, CultureInfo.InvariantCulture));
  }

  public void closeMap () {
    companyMap.SetActive (true);
    header.SetActive (true);

    findDispatcher.SetActive (true);

    uiMap.SetActive (false);
    worldMap.SetActive (false);

    if (findBackground != null) {
      findBackground.SetActive (true);
    }
    if (findBackground2 != null) {
      findBackground2.SetActive (true);
    }
    // Resets the static selection held on eachOwnMapDispatcher, which all rows share.
    eachOwnMapDispatcher.selectedTruck = 0;
    if (trucks_go.Count > 0) {
      foreach (GameObject truck in trucks_go) {
        Destroy (truck);
      }
      trucks_go.Clear ();
      CancelInvoke ("countdownClock");
    }
  }
}
