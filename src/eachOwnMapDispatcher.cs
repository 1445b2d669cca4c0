/*
 * Shows one owned truck as an entry on a dispatch map screen. assignTruck stores the truck and
 * fills the entry through updateUI, which reads that stored truck, so it must be called first.
 * click writes the truck's id to a static field shared by every entry and, for a truck on a route,
 * redraws the route and truck marker on the map. Each entry's Update compares that shared id with
 * its own truck to show or hide its highlight.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Store;

public class eachOwnMapDispatcher : MonoBehaviour {
    public Text cargo,currentCity,fromCity,toCity,distance;
    public Image truckImg,driver1,trailer,driver1Fatigue;
    public GameObject cityGo,routeGo,hometownGo,unloadGo,routeTruckPosition,selectedBG;


    /// <summary>
    /// Shared by all instances: after a click sets it, every other entry hides its highlight on its
    /// next Update.
    /// </summary>
    public static int selectedTruck;
    private Store.UserTruck truck;
    private WWW response;


    public void assignTruck(Store.UserTruck truck)
    {
        this.truck = truck;
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        updateUI();
    }

    public void updateUI()
    {
        truckImg.sprite = Sprites.getTruck(truck.truck_id);
        // A route_destination of 0 means the truck is standing in a city; any other value is the
        // id of the city it is driving to.
        if (truck.route_destination == 0)
        {
           cityGo.SetActive(true);
            routeGo.SetActive(false);
            // City 0 matches no city, so the name and both badges are hidden.
            if (truck.city != 0)
            {

                currentCity.text = _ENV.cities.cities.Find(c => c.id == truck.city).name + "\n" + _ENV.cities.cities.Find(c => c.id == truck.city).country;

                if (truck.city == User.company.city_id)
                {
                    hometownGo.SetActive(true);
                } else
                {
                    hometownGo.SetActive(false);
                }

                if (truck.city == truck.transport_city)
                {
                    unloadGo.SetActive(true);
                } else
                {
                    unloadGo.SetActive(false);
                }

            } else
            {
                currentCity.gameObject.SetActive(false);
                hometownGo.SetActive(false);
                unloadGo.SetActive(false);
            }
        }
        else
        {
            cityGo.SetActive(false);
            routeGo.SetActive(true);

            fromCity.text = _ENV.cities.cities.Find(c => c.id == truck.city).name + "\n" + _ENV.cities.cities.Find(c => c.id == truck.city).country;
            toCity.text = _ENV.cities.cities.Find(c => c.id == truck.route_destination).name + "\n" + _ENV.cities.cities.Find(c => c.id == truck.route_destination).country;

            if (_ENV.metric)
            {
                distance.text = truck.route_remaining.ToString("N1") + " " + labels.dUnit;
            } else
            {
                // 0.621 turns kilometres into miles, so 100 remaining shows as 62.1; N1 gives one
                // decimal.
                distance.text = (truck.route_remaining*0.621f).ToString("N1") + " " + labels.dUnit;
            }

            // Moves the marker along a 498-unit bar that starts at 9. For a distance of 400 with
            // 100 remaining: 498/400*100 = 124.5, and 9 + (498 - 124.5) = 382.5. A full remaining
            // distance puts it at 9; zero puts it at 507.
            float pos = 9f + (498f - 498f / truck.route_distance * truck.route_remaining);
            routeTruckPosition.transform.localPosition = new Vector3(pos, 22, 0);

        }

        // City-bound trucks and trucks without a trailer both get trailer sprite 0; otherwise the
        // type of the matching entry in User.trailers picks the sprite.
        if (truck.for_city == 1)
        {
            trailer.sprite = Sprites.getTrailer(0);

        }
        else if (truck.trailer_id == 0)
        {
            trailer.sprite = Sprites.getTrailer(0);
        }
        else
        {
            trailer.sprite = Sprites.getTrailer(User.trailers.Find(c => c.id == truck.trailer_id).type);
        }

        // Only the first letter of gender is checked, ignoring case; "m" gives the man sprites and
        // anything else the woman sprites.
        if (User.drivers.Find(c => c.id == truck.driver1).gender.Substring(0, 1).ToLower().Equals("m"))
        {
            driver1.sprite = Sprites.getManDriver(User.drivers.Find(c => c.id == truck.driver1).photo);
        }
        else
        {
            driver1.sprite = Sprites.getWomanDriver(User.drivers.Find(c => c.id == truck.driver1).photo);
        }

        // energy_left is read as a percentage, so 80 gives a fill of 0.2.
        driver1Fatigue.fillAmount = 1f - (0.01f * User.drivers.Find(c => c.id == truck.driver1).energy_left);

        cargo.text = truck.transport_cargo;
    }

    public void click()
    {
        // Set before the route check, so the highlight moves even for parked trucks.
        selectedTruck = truck.id;
        if (truck.route_destination > 0)
        {
            City cityfrom = _ENV.cities.cities.Find(c => c.id == truck.city);
            City cityto = _ENV.cities.cities.Find(c => c.id == truck.route_destination);

            List<Vector2> markerPositions = new List<Vector2>();
            // Coordinates are stored as text and parsed with the invariant culture, so a decimal
            // point parses the same on every device locale. Each Vector2 holds longitude first,
            // then latitude.
            markerPositions.Add(new Vector2(float.Parse(cityfrom.long_geo, CultureInfo.InvariantCulture), float.Parse(cityfrom.lat_geo, CultureInfo.InvariantCulture)));
            markerPositions.Add(new Vector2(float.Parse(cityto.long_geo, CultureInfo.InvariantCulture), float.Parse(cityto.lat_geo, CultureInfo.InvariantCulture)));

            // All drawings and markers are cleared first, so only the last clicked truck's route
            // is shown.
            OnlineMapsDrawingElementManager.RemoveAllItems();
            OnlineMapsMarkerManager.RemoveAllItems();
            OnlineMapsDrawingElementManager.AddItem(new OnlineMapsDrawingLine(markerPositions, Color.green, 2));

            float coor_long = float.Parse(cityfrom.long_geo, CultureInfo.InvariantCulture);
            float coor_lat = float.Parse(cityfrom.lat_geo, CultureInfo.InvariantCulture);
            float dest_long = float.Parse(cityto.long_geo, CultureInfo.InvariantCulture);
            float dest_lat = float.Parse(cityto.lat_geo, CultureInfo.InvariantCulture);

            // Interpolates between the two cities by the remaining fraction. With origin longitude
            // 10, destination 20, distance 400 and remaining 100: (10-20)/400*100 + 20 = 17.5,
            // which is three quarters of the way along.
            float truck_long = ((coor_long - dest_long) / truck.route_distance) * truck.route_remaining + dest_long;
            float truck_lat = ((coor_lat - dest_lat) / truck.route_distance) * truck.route_remaining + dest_lat;

            OnlineMapsMarker truckmark = OnlineMapsMarkerManager.CreateItem(new Vector2(truck_long, truck_lat),"Truck");
            truckmark.scale = 0.7f;                      
            
            // Longer routes zoom out further: under 200 gives 8, under 500 gives 7, under 1000
            // gives 6, and anything longer gives 5.
            if (truck.route_distance < 200)
            {
                FindObjectOfType<OnlineMaps>().zoom = 8;
            }
            else if (truck.route_distance < 500)
            {
                FindObjectOfType<OnlineMaps>().zoom = 7;
            }
            else if (truck.route_distance < 1000)
            {
                FindObjectOfType<OnlineMaps>().zoom = 6;
            } else
            {
                FindObjectOfType<OnlineMaps>().zoom = 5;
            }
            // The map centre is placed 2 degrees of longitude west of the truck.
            FindObjectOfType<OnlineMaps>().position = new Vector2(truck_long - 2, truck_lat);
        }

        
    }



    // Update is called once per frame
    void Update () 
	{
        if (truck != null)
        {
            // SetActive is called only when the state has to change. An entry with no assigned
            // truck is skipped.
            if (selectedTruck == truck.id && !selectedBG.activeSelf)
            {
                selectedBG.SetActive(true);
            } else if (selectedTruck != truck.id && selectedBG.activeSelf)
            {
                selectedBG.SetActive(false);
            }
        }
    }
}
