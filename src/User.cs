/*
 * Holds the logged-in user's data in static fields. When updateCompany is called, it copies the
 * company, its first location and buildings, and its driver, mechanic, truck and trailer lists
 * into those fields. A User component then checks a static flag each frame. After an update, it
 * opens the new-company popup if the company has no locations, or otherwise retranslates the
 * company map. It then destroys the popup component and itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Store;
using Ricimi;

public class User : MonoBehaviour
{
    public static UserDB me;
    public static Company company;
    public static Locations location;
    public static List<CompanyBuildings> building;
    public PopupOpener newCompanyPopup;
    public static List<Drivers> drivers = new List<Drivers>();
    public static List<Mechanics> mechanics = new List<Mechanics>();
    public static List<UserTruck> trucks = new List<UserTruck>();
    public static List<UserTrailer> trailers = new List<UserTrailer>();
    static bool updated = false;

    public static void updateCompany()
    {
        // While me.company is null nothing is copied, and the flag stays unset.
        if (me.company != null)
        {
            company = me.company;
            if (company.location.Count > 0)
            {
                location = me.company.location[0];
                building = company.location[0].buildings;
                // Outside the scene named "Game", the map translation is skipped here.
                if (SceneManager.GetActiveScene().name == "Game")
                {
                    FindObjectOfType<langCompanyMap>().translate();
                }
            }
            drivers = company.drivers_list;
            mechanics = company.mechanics_list;
            trucks = company.trucks_list;
            trailers = company.trailers_list;
            // The flag is static and never reset, so a User component created later also acts on
            // its first Update.
            updated = true;
        }

    }

    private void Update()
    {
        if (updated)
        {
            if (company.location.Count == 0)
            {
                newCompanyPopup.OpenPopup();
            }
            else
            {
                FindObjectOfType<langCompanyMap>().translate();
            }
            Destroy(newCompanyPopup);
            // Removing this component ends the per-frame check.
            Destroy(GetComponent<User>());
        }
    }
}
