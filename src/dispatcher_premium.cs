/*
 * Runs a premium dispatcher panel in Unity that lists the player's trucks in pages of rows and
 * applies actions to the set of ticked rows kept in eachPremiumDispatcher.trucks_selected. Each
 * action returns early when User.me.premium_table is earlier than _GLOBAL.getTime(), checks every
 * selected truck locally and stops with an error at the first one that fails. It then posts a form
 * through _GLOBAL.online and polls the reply every 0.1 seconds with InvokeRepeating on the
 * caller's name plus "Wait". The polling methods share the response, postData and responseFailed
 * fields, so a new request replaces the one being watched. On a "success" status they update User
 * data and call each row, found by its "ActiveTruck" + id name that printList gives it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Reflection;
using System;

using Ricimi;


/// <summary>
/// A panel component; rows are eachPremiumDispatcher instances created from eachTruckPrefab.
/// </summary>
public class dispatcher_premium : MonoBehaviour {
   /// <summary>
   /// Content container for the rows; printList sets its height to 100 units per row it creates.
   /// </summary>
   public RectTransform parent;
   public GameObject eachTruckPrefab;
   /// <summary>
   /// Shown by openTrucksTab when no company truck has a first driver.
   /// </summary>
   public GameObject no_trucks;
   public GameObject select_driving_style;
   /// <summary>
   /// Shown while the premium table time has run out; the list is still built in that case.
   /// </summary>
   public GameObject no_premium_warning;

   /// <summary>
   /// Popup opened by printTransports after loadAll accepts the selection.
   /// </summary>
   public PopupOpener transportsPopup;

   /// <summary>
   /// Row objects made by printList, destroyed and cleared by closeTrucksTab.
   /// </summary>
   private List<GameObject> trucks_go = new List<GameObject>();
   /// <summary>
   /// Display list built in openTrucksTab: non-city trucks first, then city trucks, both needing a
   /// driver1 and a plate.
   /// </summary>
   private List<Store.UserTruck> trucks = new List<Store.UserTruck>();

   /// <summary>
   /// Request being polled by whichever Wait method is running; the retries reuse postData to
   /// resend the same form.
   /// </summary>
   private WWW response;
   private WWWForm postData;
   /// <summary>
   /// Retry counter, reset to 0 before each new request and compared with _GLOBAL.HTTPERRORTRIES.
   /// </summary>
   private int responseFailed;

   public Toggle checkbox;

   /// <summary>
   /// Copies the header checkbox state to every Toggle named "PremiumCheckbox" that
   /// FindObjectsOfType returns, which covers active objects only.
   /// </summary>
   public void check() {

      Toggle[] toogle = FindObjectsOfType<Toggle>();

      for (int i = 0; i < toogle.Length; i++) {
         if (toogle[i].gameObject.name == "PremiumCheckbox") {
            toogle[i].isOn = checkbox.isOn;
         }
      }

   }

   /// <summary>
   /// Paging buttons shown or hidden by printList; page is zero-based.
   /// </summary>
   public GameObject prevPage, nextPage;
   private int page;

   /* Driving Style Functions */
   public void openDrivingStyle(string trucks = "") {

      // An expired premium table makes the button do nothing.
      if (User.me.premium_table < _GLOBAL.getTime())
         return;

      // An empty argument means the current ticked rows; otherwise the caller passes a
      // comma-separated id list.
      if (trucks == string.Empty)
         dispatcher_active_trucks.selectedTruckID = string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray());
      else
         dispatcher_active_trucks.selectedTruckID = trucks;

      if (User.me.premium_table < _GLOBAL.getTime())
          return;

      // Nothing is selected, so there is nothing to style.
      if (dispatcher_active_trucks.selectedTruckID == string.Empty)
         return;

        // Each id is parsed as an int and matched in User.trucks; every truck must have a route
        // and not be blocked, and the first failure aborts so the popup stays closed.
        string[] trks = dispatcher_active_trucks.selectedTruckID.Split(',');

        for (int i = 0; i < trks.Length; i++)
        {
            string id = trks[i];
            Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));
            if (truck.route_destination == 0)
            {
                _GLOBAL.message.printError(labels.selected_trucks_no_route, 3.0f);
                return;
            }

            if (truck.blocked_finish > _GLOBAL.getTime())
            {
                _GLOBAL.message.printError(labels.selected_trucks_blocked, 3.0f);
                return;
            }
        }

      // Reached only when every listed truck passed the checks.
      select_driving_style.SetActive(true);
   }
   /// <summary>
   /// Uses the ticked rows and sends style 0, which skips the fuel check in changeDrivingStyle.
   /// </summary>
   public void stopAllTrucks(string trucks = "")
   {
        if (User.me.premium_table < _GLOBAL.getTime())
            return;
        dispatcher_active_trucks.selectedTruckID = string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray());
        changeDrivingStyle(0);
   }

   public void closeDrivingStyle() {
      if (User.me.premium_table < _GLOBAL.getTime())
         return;

      select_driving_style.SetActive(false);
   }

   private int styleID;
   /// <summary>
   /// The style is kept in styleID because doChangeDrivingStyle takes no argument and may run later
   /// as a dialog callback.
   /// </summary>
   public void changeDrivingStyle(int _styleID) {
      styleID = _styleID;

      // With under 500 money and a nonzero style, any selected truck with fuel_left 0 opens a
      // dialog that is handed doChangeDrivingStyle instead of sending at once. Example: money 300,
      // style 2, one truck at 0 fuel gives the dialog; money 600 sends directly.
      if(User.company.money < 500 && _styleID > 0) { 
          string[] trks = dispatcher_active_trucks.selectedTruckID.Split(',');
          for(int i = 0; i < trks.Length; i++) { 
            string id = trks[i];
            if (User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id)).fuel_left == 0) { 
               _GLOBAL.message.printDialogPopup(doChangeDrivingStyle, string.Empty, labels.no_money_for_gas, labels.ok);
               return;
            }
          }
      }

      doChangeDrivingStyle();
   }

   /// <summary>
   /// Posts the selected ids and styleID to the "drivingStyle" action; doChangeDrivingStyleWait
   /// reads the reply.
   /// </summary>
   public void doChangeDrivingStyle() { 
      if (User.me.premium_table < _GLOBAL.getTime())
         return;

      if (dispatcher_active_trucks.selectedTruckID == string.Empty)
         return;

      postData = new WWWForm();
      postData.AddField("trucks", dispatcher_active_trucks.selectedTruckID);
      postData.AddField("driving_style", styleID);

      responseFailed = 0;
      response = _GLOBAL.online("drivingStyle", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
      // Polls every 0.1 seconds, with the first check after 0.1 seconds.
      InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
   }
    private void doChangeDrivingStyleWait() {
        // A reply with no url ends polling without handling a result.
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // Once done, the online block is released and polling stops, but the handling below still
        // runs in this same call.
        if (response.isDone) {

            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null) {
            // An HTTPERROR resends the same form to the same url and restarts polling. With a
            // limit of 2 the request goes out at most three times; any other error, or running out
            // of tries, prints the error.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else {
                _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        else if (response.isDone && response.error == null) {
            // json.get reads a field from the reply body, with an empty string as the default.
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success") {

               // The server's data.driving_style is written to every selected truck, and its row
               // is refreshed through the name printList gave it.
               string[] trks = dispatcher_active_trucks.selectedTruckID.Split(',');
               for (int i = 0; i < trks.Length; i++) {
                  string id = trks[i];
                  User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id)).driving_style = int.Parse(json.get("data.driving_style", response, string.Empty));
                  GameObject.Find("ActiveTruck" + id).GetComponent<eachPremiumDispatcher>().updateUI();
               }

               // Hides the style popup after a successful change.
               closeDrivingStyle();
            }
        }
    }

    /* Trucks Functions */

    public void loadAll() {
        // Validates the ticked trucks for loading. All must share the first truck's city, have a
        // current revision, carry no cargo, not be city trucks, have no route, not be blocked and
        // have a trailer; then the transports popup opens.
        if (User.me.premium_table < _GLOBAL.getTime())
            return;

        // -1 marks that no city has been taken yet; the first truck sets it.
        int city = -1;

        foreach (string id in eachPremiumDispatcher.trucks_selected) {
            Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));

            if (city == -1)
                city = truck.city;


            if (city != truck.city) {
                _GLOBAL.message.printError(labels.selected_trucks_different_cities, 3.0f);
                return;
            }

            if (truck.next_control < _GLOBAL.getTime()) { 
                // The alert names the failing truck by putting its plate in place of %plate%.
                _GLOBAL.message.printError(labels.expired_revision_multiple_alert.Replace("%plate%", truck.plate), 3.0f);
                return;
            }


            if (truck.transport_cargo != string.Empty) {
                _GLOBAL.message.printError(labels.selected_trucks_has_cargo, 3.0f);
                return;
            }

            if (truck.for_city == 1) {
               _GLOBAL.message.printError(labels.selected_trucks_city_trucks, 3.0f);
               return;
            }

            if (truck.route_destination != 0) {
                _GLOBAL.message.printError(labels.selected_trucks_in_route, 3.0f);
                return;
            }

            if (truck.blocked_finish > _GLOBAL.getTime()) {
                _GLOBAL.message.printError(labels.selected_trucks_blocked, 3.0f);
                return;
            }

            if (truck.trailer_id == 0) {
                _GLOBAL.message.printError(labels.selected_trucks_no_trailer, 3.0f);
                return;
            }

        }

       // With nothing ticked the loop does not run and no popup opens.
       if(eachPremiumDispatcher.trucks_selected.Count > 0)
         printTransports();
   }

    /// <summary>
    /// Validates trucks for routing, which unlike loading allows cargo and no trailer, then opens
    /// the WorldMap at the first selected truck's city with all selected ids comma-joined.
    /// </summary>
    public void routeAll() {
        if (User.me.premium_table < _GLOBAL.getTime())
            return;

        int city = -1;

        foreach (string id in eachPremiumDispatcher.trucks_selected) {
            Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));

            if (city == -1)
                city = truck.city;


            if (city != truck.city) {
                _GLOBAL.message.printError(labels.selected_trucks_different_cities, 3.0f);
                return;
            }

            if (truck.next_control < _GLOBAL.getTime()) {
                _GLOBAL.message.printError(labels.expired_revision_multiple_alert.Replace("%plate%", truck.plate), 3.0f);
                return;
            }



            if (truck.for_city == 1) {
               _GLOBAL.message.printError(labels.selected_trucks_city_trucks, 3.0f);
               return;
            }

            if (truck.route_destination != 0) {
                _GLOBAL.message.printError(labels.selected_trucks_in_route, 3.0f);
                return;
            }

            // A truck already standing in its transport city is refused; a transport_city of 0
            // never matches here.
            if (truck.city == truck.transport_city && truck.transport_city > 0) {
                _GLOBAL.message.printError(labels.selected_trucks_in_route, 3.0f);
                return;
            }

            if (truck.blocked_finish > _GLOBAL.getTime()) {
                _GLOBAL.message.printError(labels.selected_trucks_blocked, 3.0f);
                return;
            }

        }

       if(eachPremiumDispatcher.trucks_selected.Count > 0)
         FindObjectOfType<WorldMap>().openMap(User.trucks.Find(UserTruck => UserTruck.id == int.Parse(eachPremiumDispatcher.trucks_selected[0])).city, string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray()));
   }

   /// <summary>
   /// Each truck needs a route, must not be a city truck, must not be heading to its transport city
   /// and must not be blocked. The server's "reverseRoute" action is then called behind a waiting
   /// indicator.
   /// </summary>
   public void reverseRoute() {
      if (User.me.premium_table < _GLOBAL.getTime())
         return;

        foreach (string id in eachPremiumDispatcher.trucks_selected)
        {
            Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id));

            if (truck.for_city == 1)
            {
                _GLOBAL.message.printError(labels.selected_trucks_city_trucks, 3.0f);
                return;
            }

            if (truck.route_destination == 0)
            {
                _GLOBAL.message.printError(labels.selected_trucks_no_route, 3.0f);
                return;
            }

            // Refuses the reverse when the route ends at the truck's transport city; trucks with
            // transport_city 0 pass.
            if (truck.transport_city == truck.route_destination && truck.transport_city > 0)
            {
                _GLOBAL.message.printError(labels.selected_trucks_to_demand_city, 3.0f);
                return;
            }

            if (truck.blocked_finish > _GLOBAL.getTime())
            {
                _GLOBAL.message.printError(labels.selected_trucks_blocked, 3.0f);
                return;
            }

        }

        postData = new WWWForm();
        postData.AddField("trucks", string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray()));

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("reverseRoute", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    /// <summary>
    /// Same polling as doChangeDrivingStyleWait, and also closes the waiting indicator; any
    /// exception from stopWaiting is caught and ignored.
    /// </summary>
    private void reverseRouteWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {

            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e) { }
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else {
               _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success") { 
                // On success each selected row reverses its own route display.
                foreach(string id in eachPremiumDispatcher.trucks_selected)
                    GameObject.Find("ActiveTruck" + id).GetComponent<eachPremiumDispatcher>().returnRoute();
            }
        }
    }


    /// <summary>
    /// Unloads the ticked trucks. Each must not be a city truck, have no route, stand in its
    /// transport city if it has one, not be blocked and carry cargo.
    /// </summary>
    public void unloadAll() {
        if (User.me.premium_table < _GLOBAL.getTime())
            return;

        // Both the shared id string and the ticked list must be non-empty.
        if (dispatcher_active_trucks.selectedTruckID == string.Empty)
         return;

      if (eachPremiumDispatcher.trucks_selected.Count == 0)
         return;


      foreach (string id2 in eachPremiumDispatcher.trucks_selected) {
         Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id2));

         if (truck.for_city == 1) {
            _GLOBAL.message.printError(labels.selected_trucks_city_trucks, 3.0f);
            return;
         }

         if (truck.route_destination != 0) {
            _GLOBAL.message.printError(labels.selected_trucks_in_route, 3.0f);
            return;
         }

            // Example: a truck in city 5 with transport_city 7 is refused; with transport_city 0
            // the check passes.
            if (truck.transport_city != truck.city && truck.transport_city > 0) {
                _GLOBAL.message.printError(labels.selected_trucks_no_demand_city, 3.0f);
                return;
            }

         if (truck.blocked_finish > _GLOBAL.getTime()) {
            _GLOBAL.message.printError(labels.selected_trucks_blocked, 3.0f);
            return;
         }

            if (truck.transport_cargo == string.Empty) {
                _GLOBAL.message.printError(labels.selected_trucks_no_loaded, 3.0f);
                return;
            }
        }
        

        postData = new WWWForm();
        postData.AddField("trucks", string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray()));

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("unloadTruck", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    private void unloadAllWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {

            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e) { }
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else {
               _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success") {
               // Fills %money% with data.money formatted by N0 in the current culture (12500 gives
               // "12,500" in English) plus the currency label, and %exp% with data.total_exp as
               // sent.
               _GLOBAL.message.printSuccess(labels.selected_trucks_unloaded.Replace("%money%", int.Parse(json.get("data.money", response, string.Empty)).ToString("N0") + " " + labels.currency).Replace("%exp%", json.get("data.total_exp", response, string.Empty)), 3.0f);

               // Money is added to the local balance, while the experience fields are replaced by
               // the server's values.
               User.company.money += int.Parse(json.get("data.money", response, string.Empty));
               User.me.current_score = int.Parse(json.get("data.exp.current_score", response, string.Empty));
               User.me.level = int.Parse(json.get("data.exp.level", response, string.Empty));
               User.me.next_level = int.Parse(json.get("data.exp.next_level", response, string.Empty));
               User.me.total_score = int.Parse(json.get("data.exp.total_score", response, string.Empty));


               // Each row clears its cargo, then the header shows the new money and level.
               foreach(string id in eachPremiumDispatcher.trucks_selected)
                  GameObject.Find("ActiveTruck" + id).GetComponent<eachPremiumDispatcher>().unloadCargo();
                UI.updateHeader();
            }
        }
    }

    /// <summary>
    /// Each ticked truck must have a second driver, and that driver, looked up in User.drivers,
    /// must not be blocked.
    /// </summary>
    public void switchAllDrivers() {

        if (User.me.premium_table < _GLOBAL.getTime())
            return;

        if (eachPremiumDispatcher.trucks_selected.Count == 0)
         return;

      foreach (string id2 in eachPremiumDispatcher.trucks_selected) {
         Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(id2));

            if (truck.driver2 == 0) {
                _GLOBAL.message.printError(labels.selected_trucks_no_second_driver, 3.0f);
                return;
            }

            Store.Drivers driver = User.drivers.Find(Drivers => Drivers.id == truck.driver2);

            if (driver.blocked_finish > _GLOBAL.getTime()) {
                _GLOBAL.message.printError(labels.selected_trucks_blocked_driver, 3.0f);
                return;
            }

        }
        

        postData = new WWWForm();
        postData.AddField("trucks", string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray()));

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("switchDrivers", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }
    private void switchAllDriversWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {

            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try {
                _GLOBAL.message.stopWaiting();
            }
            catch (Exception e) { }
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else {
               _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        else if (response.isDone && response.error == null) {
            if (json.get("status", response, string.Empty) == "error") {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
                // On an error status this handler also restarts the dispatcher update, which the
                // other handlers don't do.
                FindObjectOfType<updateDispatcher>().startUpdate();
            }
            else if (json.get("status", response, string.Empty) == "success") { 
                // On success every selected row swaps its drivers.
                foreach(string id in eachPremiumDispatcher.trucks_selected)
                    GameObject.Find("ActiveTruck" + id).GetComponent<eachPremiumDispatcher>().switchDriver();
            }
        }
    }


   /// <summary>
   /// Resets to the first page and rebuilds the display list and rows; the warning is only shown,
   /// it doesn't stop the list.
   /// </summary>
   public void openTrucksTab() {
        if (User.me.premium_table < _GLOBAL.getTime())
            no_premium_warning.SetActive(true);
        else
            no_premium_warning.SetActive(false);

        page = 0;

        trucks = User.company.trucks_list.FindAll(UserTruck => UserTruck.driver1 > 0).FindAll(UserTruck => UserTruck.plate != string.Empty).FindAll(UserTruck => UserTruck.for_city == 0);
        trucks.AddRange(User.company.trucks_list.FindAll(UserTruck => UserTruck.driver1 > 0).FindAll(UserTruck => UserTruck.plate != string.Empty).FindAll(UserTruck => UserTruck.for_city == 1));
        printList();

        // The empty notice counts trucks with a first driver only, ignoring plate and city type.
        if (User.company.trucks_list.FindAll(UserTruck => UserTruck.driver1 > 0).Count == 0) {
            no_trucks.SetActive(true);
        } else
            no_trucks.SetActive(false);
   }

   /// <summary>
   /// prev and next rely on printList hiding the buttons at the ends; each destroys the current
   /// rows before rebuilding.
   /// </summary>
   public void prev() {
      page--;
      closeTrucksTab();
      printList();
    }
   public void next() { 
      page++;
      closeTrucksTab();
      printList();
    }

   /// <summary>
   /// Rebuilding clears the ticked set and the header checkbox, since the old rows are gone.
   /// </summary>
   public void printList() {
      checkbox.isOn = false;
      eachPremiumDispatcher.trucks_selected.Clear();
      // Sorts User.company.trucks_list in place by ascending id; the trucks list already built is
      // left in its own order.
      User.company.trucks_list.Sort((Store.UserTruck d1, Store.UserTruck d2) =>
         {
           return d1.id.CompareTo(d2.id);
         }
      );

      // Up to 50 rows per page, each adding 100 units to the content height.
      int maxLines = 50;
      GameObject go;
      float distance = 100;
      float height_parent = 0;


      int objects = trucks.Count;
      // Example with 120 trucks: page 1 ends at 100, under 120, so next shows and rows 50 to 99
      // are built; page 2 ends at 150, so the end is cut to 120 and next hides.
      if (objects > (maxLines * page) + maxLines) { 
        objects = (maxLines * page) + maxLines;
        nextPage.SetActive(true);
      } else {
        nextPage.SetActive(false);
      }

     if (page == 0) { 
        prevPage.SetActive(false);
     } else {
        prevPage.SetActive(true);
     }

     for (int i = (maxLines * page); i < objects; i++) {
       // A row that throws while being built is skipped, and its height isn't added because the
       // addition comes after.
       try { 
          go = (GameObject)Instantiate(eachTruckPrefab);
          // Scale is reset to one after the row is reparented under the container.
          go.transform.parent = parent;
          go.GetComponent<eachPremiumDispatcher>().assignTruck(trucks[i]);
          go.name = "ActiveTruck" + trucks[i].id;
          go.GetComponent<RectTransform>().localScale = Vector3.one;

          height_parent = height_parent + distance;

          trucks_go.Add(go);
        } catch (Exception ex) {  }
        }

        // Sizes the container to the rows that were built.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, height_parent);
        parent.localPosition = new Vector3(0, -5000, parent.localScale.z);

   }

   /// <summary>
   /// Refreshes every row in the scene, not only the current page's list.
   /// </summary>
   public void updateAllTrucks() { 
        eachPremiumDispatcher[] handlers = GameObject.FindObjectsOfType<eachPremiumDispatcher>();
        foreach (eachPremiumDispatcher handler in handlers) {
            handler.updateUI();
        }
   }

    /// <summary>
    /// Buys premium table time with the "extendPremium" action and polls every 0.01 seconds at
    /// first.
    /// </summary>
    public void extendPremiumTable()
    {
        postData = new WWWForm();
        postData.AddField("feature", "table");

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("extendPremium", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    /// <summary>
    /// Unlike the other Wait methods, a retry is decided before the block is released and returns
    /// early, and retries poll at 0.1 seconds.
    /// </summary>
    private void extendPremiumTableWait() {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            else { 

                _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

                CancelInvoke(MethodBase.GetCurrentMethod().Name);
                try
                {
                  _GLOBAL.message.stopWaiting();
                }
                catch (Exception e) { }
            }
        }

        if (response.isDone && response.error != null)
        {
           _GLOBAL.message.printError(response.error, 3.0f);
        }
        else if (response.isDone && response.error == null)
        {

            
            if (json.get("status", response, string.Empty) == "error")
            {
               _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);

            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                // On success the diamond cost is taken locally, and the new premium_table time
                // comes from data.time.
                User.me.diamonds -= _ENV.DIAMONDS_FOR_PREMIUM_TABLE;
                User.me.premium_table = int.Parse(json.get("data.time", response, string.Empty));

               _GLOBAL.message.printSuccess("SUCCESS", 3.0f);

                UI.updateHeader();

                no_premium_warning.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Only when rows exist does it destroy them, clear the list and cancel any "countdownClock"
    /// repeat.
    /// </summary>
    public void closeTrucksTab() {
      if (trucks_go.Count > 0) {
         foreach (GameObject go in trucks_go) {
            Destroy(go);
         }

         trucks_go.Clear();
         CancelInvoke("countdownClock");
      }
   }

   /// <summary>
   /// Needs at least one ticked truck, as it reads trucks_selected[0]. The first truck's city and
   /// trailer, or null without one, become the popup's context; loadAll has already checked that
   /// all share that city. The dispatcher view is then hidden.
   /// </summary>
   public void printTransports() {
      dispatcher_active_trucks.selectedTruckID = string.Join(",", eachPremiumDispatcher.trucks_selected.ToArray());


      Store.UserTruck truck = User.trucks.Find(UserTruck => UserTruck.id == int.Parse(eachPremiumDispatcher.trucks_selected[0]));
      dispatcher_active_trucks.selectedCityID = truck.city;
      if (truck.trailer_id == 0) { 
         dispatcher_active_trucks.selectedTrailer = null;
         } else { 
         dispatcher_active_trucks.selectedTrailer = User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id);
         }

      transportsPopup.OpenPopup();

      FindObjectOfType<dispatcher_first>().hideDispatcher();
   }

    }
