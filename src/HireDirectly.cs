/*
 * Lets the player hire a driver or mechanic directly for VTP by choosing a gender, a job type and
 * a rating from 2 to 5. Each select method updates its highlight, stores the choice in a private
 * field and calls configureButton. That method shows what is still missing or, once all three
 * choices are set, enables the hire button with the price. hire posts the choice with the typed
 * name and polls hireWait every 0.1 s. On success, hireWait adds the new worker to the user's
 * list, deducts the price locally and refreshes the header.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class HireDirectly : MonoBehaviour {
    public GameObject selectedMale;
    public GameObject selectedFemale;
    public GameObject selectedDriver;
    public GameObject selectedMechanic;
    public GameObject activeBtn;
    public GameObject inactiveBtn;
    public CanvasGroup rating2;
    public CanvasGroup rating3;
    public CanvasGroup rating4; 
    public CanvasGroup rating5;
    public InputField surname; 
    public InputField firstname; 
    public Text buttonText;
    /// <summary>
    /// 0 means no rating has been chosen; ratings 2 to 5 index the price tables as rating minus 2.
    /// </summary>
    int _rating = 0;
    /// <summary>
    /// An empty string means no choice yet, which configureButton tests for.
    /// </summary>
    string _gender = string.Empty;
    string _type = string.Empty;

    /// <summary>
    /// Clears every highlight and shows the inactive button; selectRating(0) dims all four rating
    /// icons and leaves _rating at 0.
    /// </summary>
    void Start()
    {
        selectedMale.SetActive(false);
        selectedFemale.SetActive(false);
        selectedDriver.SetActive(false);
        selectedMechanic.SetActive(false);
        activeBtn.SetActive(false);
        inactiveBtn.SetActive(true);
        selectRating(0);            
    }
    /// <summary>
    /// Values other than male or female change no highlight, but they are still stored and count as
    /// a choice in configureButton.
    /// </summary>
    public void selectGender(string gender)
    {
        if (gender == "male")
        {
            selectedMale.SetActive(true);
            selectedFemale.SetActive(false);                
        }
        else if (gender == "female")
        {
            selectedFemale.SetActive(true);
            selectedMale.SetActive(false);
        }
        _gender = gender;
        configureButton();
    }
    public void selectType(string type)
    {
        if (type == "driver")
        {
            selectedDriver.SetActive(true);
            selectedMechanic.SetActive(false);
        }
        else if (type == "mechanic")
        {
            selectedMechanic.SetActive(true);
            selectedDriver.SetActive(false);
        }
        _type = type;
        configureButton();
    }
    /// <summary>
    /// All four rating icons are first reset to dimmed and small, then only the chosen one is made
    /// opaque and enlarged, so at most one stands out. 0, or any value outside 2 to 5, leaves all
    /// of them dimmed.
    /// </summary>
    public void selectRating(int rating)
    {
        rating2.alpha = 0.4f;
        rating2.transform.localScale = new Vector2(0.45f, 0.45f);
        rating3.alpha = 0.4f;
        rating3.transform.localScale = new Vector2(0.45f, 0.45f);
        rating4.alpha = 0.4f;
        rating4.transform.localScale = new Vector2(0.45f, 0.45f);
        rating5.alpha = 0.4f;
        rating5.transform.localScale = new Vector2(0.45f, 0.45f);

        if (rating == 2)
        {
            rating2.alpha = 1f;
            rating2.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        
        else if (rating == 3)
        {
            rating3.alpha = 1f;
            rating3.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        
        else if (rating == 4)
        {
            rating4.alpha = 1f;
            rating4.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        
        else if (rating == 5)
        {
            rating5.alpha = 1f;
            rating5.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        _rating = rating;
        configureButton();
    }
    /// <summary>
    /// Checks gender, then type, then rating, and shows the label for the first one still missing.
    /// </summary>
    public void configureButton()
    {
        if (_gender == string.Empty)
        {
            buttonText.text = labels.gender_neselected;
        }
        else if (_type == string.Empty)
        {
            buttonText.text = labels.job_type_neselected;
        }
        else if (_rating == 0)
        {
            buttonText.text = labels.rating_neselected;
        }
        else
        {                                        
            activeBtn.SetActive(true);
            inactiveBtn.SetActive(false);                
            buttonText.text = labels.hire + " - ";
            // Price lookup example: rating 4 as a driver reads _ENV.driver_vtp[2].
            if (_type == "driver"){ buttonText.text += _ENV.driver_vtp[_rating - 2] + " VTP"; }
            else if (_type == "mechanic"){ buttonText.text += _ENV.mechanic_vtp[_rating - 2] + " VTP"; }                
        }                   
    }

    WWW response;
    WWWForm postData;
    int responseFailed = 0;
    /// <summary>
    /// The form carries rating, gender and the name joined as first name, space, surname; the job
    /// type selects the endpoint instead of being sent as a field.
    /// </summary>
    public void hire()
    {
        postData = new WWWForm();
        postData.AddField("rating", _rating);
        postData.AddField("gender", _gender);
        postData.AddField("name", firstname.text + " " + surname.text);

        responseFailed = 0;
        if (_type == "driver")
        {
            response = _GLOBAL.online("hireDriverVTP", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        }
        else if (_type == "mechanic")
        {
            response = _GLOBAL.online("hireMechanicVTP", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name);
        }
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
        // The waiting indicator started here is stopped by hireWait when the request completes.
        _GLOBAL.message.startWaiting();
    }

    void hireWait()
    {            
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null)
        {                
            if (response.error == _GLOBAL.HTTPERROR)
            {
                if (responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    responseFailed++;   
                    // The retry reuses the same postData, so the resent request carries the same
                    // fields.
                    response = _GLOBAL.online(response.url, postData, string.Empty);
                    InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                    return;
                }
            }
            _GLOBAL.message.printError(response.error, 3.0f);

        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
                // After a server-side refusal, the dispatcher found in the scene is told to start
                // its update.
                FindObjectOfType<updateDispatcher>().startUpdate();
                
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                _GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3.0f);
                if (_type == "driver")
                {
                    User.drivers.Add(Store.Drivers.storeDriver(response, "data"));
                    // The price is deducted locally from the same table entry the button
                    // displayed, so the header matches without a reload.
                    User.me.diamonds -= _ENV.driver_vtp[_rating - 2];                        
                }
                else if (_type == "mechanic")
                {
                    User.mechanics.Add(Store.Mechanics.storeMechanic(response, "data"));
                    User.me.diamonds -= _ENV.mechanic_vtp[_rating - 2];                        
                }
                // Refreshes the header to show the changed diamond count.
                UI.updateHeader();
            }
        }
    }
}
