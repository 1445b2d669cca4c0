/*
 * One row of the city selection panel, used either as a country row or as a city row. Selecting a
 * country row asks SelectCityPanel to list that country's cities. Selecting a city row posts the
 * company name and city id, shows the panel's spinner and polls selectWait every 0.1 s. On
 * success, the reply either starts the tutorial with freshly loaded world data or moves the
 * company and its idle trucks to the new city and deducts the VTP cost.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class eachCity : MonoBehaviour {

    public Text name;
    public Text lang_button;
    /// <summary>
    /// Set only by addNewCountry; a non-empty value makes select list that country's cities.
    /// </summary>
    string country = string.Empty;
    /// <summary>
    /// Set only by addNewCity; 0 means this row is not a city row.
    /// </summary>
    int city = 0;

    #region public methods
    /// <summary>
    /// With printUS the label gets a USA/ prefix, but the stored country stays the plain value used
    /// to list cities.
    /// </summary>
    public void addNewCountry(Store.City city, bool printUS = false)
    {        
        if (!printUS)
        {
            name.text = city.country;
        }
        else
        {
            name.text = "USA/" + city.country;
        }
        country = city.country;
    }
    public void addNewCity(Store.City city)
    {
        name.text = city.name + " (" + city.country + ")";
        this.city = city.id;
    }
    public void select()
    {
        if (country.Length > 0)
        {
            FindObjectOfType<SelectCityPanel>().printCities(country);
        }
        if (city > 0)
        {
            // Records the chosen id on the panel before the request is sent.
            SelectCityPanel.selectedID = city;
            postData = new WWWForm();
            postData.AddField("company_name", selectCompanyName.companyName);
            postData.AddField("city_id", city);
            responseFailed = 0;
            response = _GLOBAL.online("setCompany", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
            InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
            FindObjectOfType<SelectCityPanel>().UI_showSpinner();
            
        }
    }    
    WWW response;
    WWWForm postData;
    int responseFailed = 0;
    void selectWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);            
        }

        if (response.isDone && response.error != null)
        {                
            if (response.error == _GLOBAL.HTTPERROR)
            {
                if (responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    responseFailed++;   
                    response = _GLOBAL.online(response.url, postData, string.Empty);
                    InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                    return;
                }
            }
            _GLOBAL.message.printError(response.error, 3.0f);
            // The spinner is hidden on every failure path so the panel can be used again.
            FindObjectOfType<SelectCityPanel>().UI_hideSpinner();

        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
                FindObjectOfType<SelectCityPanel>().UI_hideSpinner();
                // An error with code close also closes the panel.
                if (json.get("code", response, string.Empty) == "close")
                {
                    FindObjectOfType<SelectCityPanel>().closeMe();
                }
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                // A vtp of 0 takes the tutorial path: the whole world is reloaded from the
                // response and tutorial 0 starts, with no local truck or diamond changes.
                if (json.get("data.vtp", response, string.Empty) == "0") //tutorial activo - abrir tutorial 1
                {
                    loginLogic.usr = loginLogic.saveWorld(response);
                    User.me = loginLogic.usr.user;                    
                    User.updateCompany();                

                    Tutorial.getTutorial(0);                               
                }
                else
                {
                    int newCity = int.Parse(json.get("data.city_id", response, string.Empty));
                    // Trucks in the old company city with transport_id 0 and route_destination 0
                    // move to the new city. This must run before city_id is overwritten below,
                    // because the filter compares against the old city.
                    foreach (Store.UserTruck ut in User.trucks.FindAll(UserTruck => UserTruck.city == User.company.city_id).FindAll(UserTruck => UserTruck.transport_id == 0).FindAll(UserTruck => UserTruck.route_destination == 0))
                    {
                        ut.city = newCity;
                    }
                    User.company.company_name = json.get("data.company_name", response, string.Empty);
                    User.company.city_id = newCity;
                    // The cost comes from the reply: a data.vtp of 50 lowers diamonds by 50.
                    User.me.diamonds -= int.Parse(json.get("data.vtp", response, string.Empty));
                }                
                UI.updateHeader();
                FindObjectOfType<SelectCityPanel>().closeMe();
            }
        }
    }    

    #endregion

    #region private methods
    void Start()
    {
        lang_button.text = labels.select;
    }
    #endregion
}
