/*
 * Shows one driver in the list used to pick a driver for a truck, and sends the two server actions
 * a row can trigger. assignDriver stores the driver and the target truck id and draws the row.
 * checkWaitingTime swaps the select button for a hurry-up button and countdown while the driver is
 * blocked. clickAssign and skipTimeProceed each build a form, start a request through
 * _GLOBAL.online and poll a matching ...Wait method by name. Both share response, postData and
 * responseFailed, so a retry resends the same form.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachSelectDriver : MonoBehaviour
{

    public Text name;
    public Text wage;
    public Text selectButtonText;
    public Text timeRemaining;

    public Image photo;
    public Image rating;

    public GameObject selectButton;
    public GameObject hurryUpButton;

    Store.Drivers driver;
    /// <summary>
    /// Truck the driver would be assigned to. It is sent in the form and used again to find the
    /// truck when the reply arrives.
    /// </summary>
    int truck_id;

    WWW response;
    WWWForm postData;
    /// <summary>
    /// Retry counter for the current request, reset to 0 whenever a new request starts.
    /// </summary>
    int responseFailed;

    public void assignDriver(Store.Drivers driver, int truck_id)
    {
        this.driver = driver;
        this.truck_id = truck_id;
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        updateUI();
    }
    public void checkTutorial()
    {
        FindObjectOfType<Tutorial>().tutorialCheck();
    }
    public void updateUI()
    {
        checkWaitingTime();
        name.text = driver.name;
        wage.text = driver.wage + " " + labels.currency + "/" + labels.day;
        if (driver.gender.Substring(0, 1).ToLower().Equals("m"))
        {
            photo.sprite = Sprites.getManDriver(driver.photo);
        }
        else
        {
            photo.sprite = Sprites.getWomanDriver(driver.photo);
        }
        rating.sprite = Sprites.getRating(driver.rating);
        selectButtonText.text = labels.select;
    }
    public void clickAssign()
    {
        postData = new WWWForm();
        postData.AddField("truck_id", truck_id);
        postData.AddField("driver_id", driver.id);
        responseFailed = 0;
        // The wait method's name is this method's name plus "Wait", giving "clickAssignWait". The
        // same name goes to _GLOBAL.online and later to removeOnlineBlock, so renaming either
        // method breaks the pairing.
        response = _GLOBAL.online("addNewDriver", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    void clickAssignWait()
    {
        // A request with an empty URL ends polling at once, without calling removeOnlineBlock.
        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }
        // Polling stops as soon as the request is done. Inside this method GetCurrentMethod().Name
        // is "clickAssignWait" itself.
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        if (response.isDone && response.error != null)
        {
            // Only an error equal to HTTPERROR is retried, to the same URL with the same postData,
            // and polling restarts every 0.1 s. With HTTPERRORTRIES of 3 the counter goes 1, 2, 3,
            // and the fourth failure is shown as an error.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty, false) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
            }
            else if (json.get("status", response, string.Empty, false) == "success")
            {
                // The reply sets both driver slots of the truck, not only the one this driver
                // fills. The driver's truck field is also updated so the local lists agree before
                // the details panel is redrawn.
                User.trucks.Find(UserTruck => UserTruck.id == truck_id).driver1 = int.Parse(json.get("data.driver1", response, string.Empty, false));
                User.trucks.Find(UserTruck => UserTruck.id == truck_id).driver2 = int.Parse(json.get("data.driver2", response, string.Empty, false));
                User.drivers.Find(Drivers => Drivers.id == driver.id).truck = truck_id;
                FindObjectOfType<garage_trucks>().closeDriversPanel();
                FindObjectOfType<garage_trucks>().printTruckDetails(User.trucks.Find(UserTruck => UserTruck.id == truck_id));
                _GLOBAL.message.printSuccess(json.get("message", response, string.Empty, false), 3f);
            }
        }
    }
    public void skipTimeAsk()
    {
        // The price rounds the remaining blocked time up to whole hours. For example, 5400 s left
        // is 1.5 h, which rounds to 2, times DIAMONDS_PER_HOUR.
        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((driver.blocked_finish - _GLOBAL.getTime()) / 3600f)).ToString()), labels.ok);
    }
    public void skipTimeProceed()
    {
        postData = new WWWForm();
        postData.AddField("driver_id", driver.id);
        responseFailed = 0;
        response = _GLOBAL.online("skipDriverTime", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    void skipTimeProceedWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
            CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        if (response.isDone && response.error != null)
        {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty, false) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3f);
            }
            else if (json.get("status", response, string.Empty, false) == "success")
            {
                // The diamonds deducted are the amount the server reports in data.diamonds_used,
                // not the estimate shown by skipTimeAsk.
                User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response, string.Empty, false));
                // Clearing blocked_finish makes checkWaitingTime show the select button again in
                // the updateUI call below.
                driver.blocked_finish = 0;
                updateUI();
                UI.updateHeader();
            }
        }
    }
    void checkWaitingTime()
    {
        if (driver.blocked_finish > _GLOBAL.getTime())
        {
            // updateUI runs again each second until blocked_finish passes, keeping the countdown
            // and buttons current.
            this.Invoke("updateUI", 1f);
            hurryUpButton.SetActive(true);
            selectButton.SetActive(false);
            timeRemaining.gameObject.SetActive(true);
            timeRemaining.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(driver.blocked_finish));
        }
        else
        {
            hurryUpButton.SetActive(false);
            selectButton.SetActive(true);
            timeRemaining.gameObject.SetActive(false);
        }
    }
}
