/*
 * Switches the screen from the company view to a world map and back, placing city markers through
 * the OnlineMaps managers. The overload that takes distances clears all markers and lines. It puts
 * an unclickable marker on the current city, centres the map there, and adds a clickable marker
 * for each reachable city, storing that city's id and coordinates on the marker. The shorter
 * overload keeps the existing markers and only clears drawn lines. Clicking a marker draws a line
 * from the saved current-city coordinates and publishes the city id in WorldMap.selectedCity, and
 * closeMap restores the views that either init hid.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class InitMap : MonoBehaviour
{
    public GameObject companyMap;
    public GameObject header;
    public GameObject uiMap;
    public GameObject worldMap;

    public Texture2D blueMarker;
    public Texture2D redMarker;

    private GameObject background;
    private GameObject background2;

    /// <summary>
    /// Coordinates of the current city, set by printCurrentCity and used as the start of every
    /// route line drawn in OnMarkerClick.
    /// </summary>
    private float lat_geo;
    private float long_geo;

    private dispatcher_first dispatcher;

    private WWW response;

    public void Start()
    {
        init(1);
    }

    public void init(int currentCity)
    {
        worldMap.SetActive(true);

        OnlineMapsInteractiveElementManager<OnlineMapsDrawingElementManager, OnlineMapsDrawingElement>.RemoveAllItems();

        dispatcher = FindObjectOfType<dispatcher_first>();

        // GameObject.Find only returns active objects, so both popup backgrounds must be active
        // when init runs; closeMap reactivates them before the map is opened again.
        background = GameObject.Find("PopupBackground");
        background2 = GameObject.Find("PopupBackground-transparent");

        companyMap.SetActive(false);
        header.SetActive(false);
        dispatcher.gameObject.SetActive(false);
        background.SetActive(false);
        background2.SetActive(false);

        uiMap.SetActive(true);
    }

    public void init(int currentCity, List<Store.Distance> distances)
    {
        worldMap.SetActive(true);

        OnlineMapsInteractiveElementManager<OnlineMapsDrawingElementManager, OnlineMapsDrawingElement>.RemoveAllItems();
        // Markers are cleared only in this overload, because the short one is used when the
        // markers already placed for the same city are meant to stay.
        OnlineMapsInteractiveElementManager<OnlineMapsMarkerManager, OnlineMapsMarker>.RemoveAllItems();

        dispatcher = FindObjectOfType<dispatcher_first>();

        background = GameObject.Find("PopupBackground");
        background2 = GameObject.Find("PopupBackground-transparent");

        printCurrentCity(currentCity);
        printOtherCities(distances);
    }

    private void printCurrentCity(int currentCity)
    {
        // The id must exist in _ENV.cities, since List.Find yields null for an unknown id and the
        // next lines read from the result.
        var city = _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == currentCity; });

        // Vectors are (longitude, latitude), and coordinates are stored as strings parsed with the
        // invariant culture, so "48.15" reads as 48.15 even where the device uses a decimal comma.
        var marker = OnlineMapsMarkerManager.CreateItem(new Vector2(float.Parse(city.long_geo, CultureInfo.InvariantCulture), float.Parse(city.lat_geo, CultureInfo.InvariantCulture)), city.name);
        worldMap.GetComponent<OnlineMaps>().position = new Vector2(float.Parse(city.long_geo, CultureInfo.InvariantCulture), float.Parse(city.lat_geo, CultureInfo.InvariantCulture));
        marker.scale = 0.6f;

        lat_geo = float.Parse(city.lat_geo, CultureInfo.InvariantCulture);
        long_geo = float.Parse(city.long_geo, CultureInfo.InvariantCulture);
    }

    private void printOtherCities(List<Store.Distance> distances)
    {
        foreach (var distance in distances)
        {
            var city = _ENV.cities.cities.Find(delegate (Store.City City) { return City.id == distance.to; });

            var marker = OnlineMapsMarkerManager.CreateItem(new Vector2(float.Parse(city.long_geo, CultureInfo.InvariantCulture), float.Parse(city.lat_geo, CultureInfo.InvariantCulture)), city.name);

            // Only these destination markers get a click handler and custom fields; the
            // current-city marker has neither.
            marker.OnClick += OnMarkerClick;

            marker["id"] = city.id;
            // Coordinates are kept as the original strings and parsed again when the marker is
            // clicked.
            marker["lat"] = city.lat_geo;
            marker["long"] = city.long_geo;
            marker.scale = 0.6f;
        }

        companyMap.SetActive(false);
        header.SetActive(false);
        dispatcher.gameObject.SetActive(false);
        background.SetActive(false);
        background2.SetActive(false);

        uiMap.SetActive(true);

        // Ends the waiting indicator that WorldMap.openMap started, once every destination marker
        // is placed.
        _GLOBAL.message.stopWaiting();
    }

    public void closeMap()
    {
        companyMap.SetActive(true);
        header.SetActive(true);
        dispatcher.gameObject.SetActive(true);
        background.SetActive(true);
        background2.SetActive(true);

        uiMap.SetActive(false);
        worldMap.SetActive(false);
    }

    private void OnMarkerClick(OnlineMapsMarkerBase marker)
    {
        // Markers without stored data are ignored, so no line is drawn and no city is selected.
        if (marker["id"] == null)
        {
            Debug.Log("The marker does not contain data.");
            return;
        }

        var points = new List<Vector2>();
        points.Add(new Vector2(this.long_geo, this.lat_geo));
        points.Add(new Vector2(float.Parse(marker["long"].ToString(), CultureInfo.InvariantCulture), float.Parse(marker["lat"].ToString(), CultureInfo.InvariantCulture)));

        // WorldMap.Update polls this static value and fills its info panel when it changes.
        WorldMap.selectedCity = int.Parse(marker["id"].ToString());

        // Old lines are removed first so that only the latest route is shown.
        OnlineMapsInteractiveElementManager<OnlineMapsDrawingElementManager, OnlineMapsDrawingElement>.RemoveAllItems();
        OnlineMapsInteractiveElementManager<OnlineMapsDrawingElementManager, OnlineMapsDrawingElement>.AddItem(new OnlineMapsDrawingLine(points, Color.blue, 1));
    }
}
