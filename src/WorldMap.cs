/*
 * Runs the route-choosing map for a dispatcher. openMap asks the server for the distances from the
 * current city, and once they arrive InitMap places the markers. startRoute sends the chosen
 * trucks and destination, and on success writes the route onto each truck and returns to the
 * dispatcher. Both requests are polled every 0.1 s by a Wait method started with InvokeRepeating,
 * and they share the response, postData and responseFailed fields. Update watches the static
 * selectedCity that InitMap sets on a marker click and fills the info panel with the two cities
 * and the distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMap : MonoBehaviour
{
    public InitMap mapLogic;
    /// <summary>
    /// Set by InitMap.OnMarkerClick; 0 means no destination has been chosen.
    /// </summary>
    public static int selectedCity;
    public GameObject selectInfo;
    public Text fromCity;
    public Text toCity;
    public Text distance;


    /// <summary>
    /// The last selectedCity shown in the panel, so the panel text is rebuilt only when the
    /// selection changes.
    /// </summary>
    private int showInfoCity;
    private int currentCity;

    private WWW response;

    /// <summary>
    /// Distances from the last successful request; null forces a new request in openMap.
    /// </summary>
    private Store.distancesCollectionStore distances;
    private WWWForm postData;
    private int responseFailed;



    /// <summary>
    /// The distance request is sent when the city changes or no distances are loaded. Reopening for
    /// the same city reuses the markers and distances already loaded.
    /// </summary>
    public void openMap(int currentCity, string selectedTruck)
    {
        // Kept statically so that startRoute later sends the same trucks.
        dispatcher_active_trucks.selectedTruckID = selectedTruck;

        if (this.currentCity != currentCity || distances == null)
        {
            // Cleared before the request so that, if it fails, reopening the map for the same city
            // requests again.
            distances = null;
            selectInfo.SetActive(false);
            // Resetting both values keeps Update from showing the previous city's selection.
            selectedCity = 0;
            showInfoCity = 0;

            postData = new WWWForm();
            this.currentCity = currentCity;
            postData.AddField("from", currentCity);
            postData.AddField("max_distance", 800);

            responseFailed = 0;
            response = _GLOBAL.online("getDistances", _ENV.URL_MAP, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The method name here is "openMap", so this schedules openMapWait; each Wait method
            // later cancels itself the same way, using its own name.
            InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

            _GLOBAL.message.startWaiting();
        }
        else
        {
            mapLogic.init(currentCity);
        }
        
    }

    public void startRoute()
    {
        postData = new WWWForm();
        this.currentCity = currentCity;
        postData.AddField("trucks", dispatcher_active_trucks.selectedTruckID);
        postData.AddField("city_to", selectedCity);

        responseFailed = 0;
        response = _GLOBAL.online("startRoute", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name);
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

        _GLOBAL.message.startWaiting();
    }

    private void startRouteWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        // On completion the polling is cancelled first, and the retry branch below starts it
        // again.
        if (response.isDone)
        {
            _GLOBAL.message.stopWaiting();
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // CHYBA NA VONKAJSOM SERVERI
        if (response.isDone && response.error != null)
        {
            // TEST NA OPAKOVANIE REQUESTU
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                // With a limit of 3, the same URL and form are sent at most four times: the first
                // try, plus one retry each while responseFailed counts 0, 1 and 2.
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            // Any other transport error is shown for 3 seconds; the waiting indicator was already
            // stopped above.
            _GLOBAL.message.printError(response.error, 3.0f);
            return;
        }

        // CHYBA NA MOJEJ STRANE
        if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.stopWaiting();
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
                return;
            }

            if (json.get("status", response, string.Empty) == "success")
            {
                // The truck fragment is wrapped in braces before its three route fields are read
                // from it.
                var data = "{" + json.get("data.truck", response, string.Empty) + "}";

                // selectedTruckID is a comma-separated list of ids, and every listed truck
                // receives the same route values.
                var trucksIDS = dispatcher_active_trucks.selectedTruckID.Split(',');

                foreach(var id in trucksIDS)
                {
                    try
                    {
                        var truck = User.trucks.Find(delegate (Store.UserTruck UserTruck) {
                            return UserTruck.id == int.Parse(id);
                        });

                        truck.route_destination = int.Parse(json.get("route_destination", data, string.Empty));
                        truck.route_distance = int.Parse(json.get("route_distance", data, string.Empty));
                        truck.route_remaining = int.Parse(json.get("route_remaining", data, string.Empty));
                    }
                    catch (System.Exception)
                    {
                        // If a truck is not found or a field does not parse, the dispatcher is
                        // refreshed through updateDispatcher instead.
                        FindObjectOfType<updateDispatcher>().startUpdate();
                    }
                }

                // Leaves the map and brings the dispatcher view back.
                FindObjectOfType<InitMap>().closeMap();
                FindObjectOfType<dispatcher_first>().unhideDispatcher();
            }
        }
    }

    private void openMapWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            // Unlike startRouteWait, this does not stop the waiting indicator on success;
            // InitMap.printOtherCities stops it after the markers are placed.
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        // CHYBA NA VONKAJSOM SERVERI
        if (response.isDone && response.error != null)
        {
            // TEST NA OPAKOVANIE REQUESTU
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }

            _GLOBAL.message.stopWaiting();
            _GLOBAL.message.printError(response.error, 3.0f);
            return;
        }

        // CHYBA NA MOJEJ STRANE
        if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.stopWaiting();
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
                return;
            }

            if (json.get("status", response, string.Empty) == "success")
            {
                // Kept so that reopening the map for the same city reuses these distances without
                // a new request.
                distances = Store.Distance.storeJson(response);

                mapLogic.init(currentCity, distances.distances);
            }
        }
    }

    private void Update()
    {
        if (showInfoCity != selectedCity)
        {
            selectInfo.SetActive(true);

            showInfoCity = selectedCity;

            // Each city is looked up by id in _ENV.cities and shown as "name, country".
            fromCity.text = _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == currentCity; }).name + ", " + _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == currentCity; }).country;
            toCity.text = _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == selectedCity; }).name + ", " + _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == selectedCity; }).country;

            // For non-metric display the stored distance is scaled by 0.621 and rounded, so 400
            // becomes 248.4 and then 248.
            if (_ENV.metric)
                distance.text = this.distances.distances.Find(delegate (Store.Distance Distance) { return Distance.to == selectedCity; }).distance + " " + labels.dUnit;
            else
                distance.text = Mathf.RoundToInt(this.distances.distances.Find(delegate (Store.Distance Distance) { return Distance.to == selectedCity; }).distance * 0.621f) + " " + labels.dUnit;
        }

        // Selecting the current city, or nothing at all, hides the panel.
        if (selectedCity == currentCity || selectedCity == 0)
        {
            if (selectInfo.activeSelf)
            {
                selectInfo.SetActive(false);
            }
        }
    }
}
