/*
 * Lists the user's hired mechanics as instantiated rows and shows one mechanic's details, with a
 * countdown each second while that mechanic is blocked. The selected mechanic is held in the
 * static field mechanic, which the fire, skip-time and back actions read. Fire and skip requests
 * go through _GLOBAL.online, and the matching *Wait method polls the shared response every 0.01
 * seconds. It retries on _GLOBAL.HTTPERROR up to _GLOBAL.HTTPERRORTRIES times and, on success,
 * updates User data locally and redraws. openMechanicsTab adds rows without removing old ones, so
 * closeMechanicsTab is called before reopening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using Store;

public class service_mechanics : MonoBehaviour {
    public RectTransform parent;
    public GameObject eachMechanic;
    /// <summary>
    /// Rows created by openMechanicsTab, kept so closeMechanicsTab can destroy them.
    /// </summary>
    List<GameObject> mechanics_go = new List<GameObject>();
    public Text details_name, details_infos, details_waiting_time, details_block_reason;
    public Image details_photo, details_rating;
    public GameObject details_button_skip_time, details_button_fire, details_button_licenses;
    public GameObject details_blocked_reason_rect;
    public GameObject details_male, details_female;
    public GameObject details_subtab, list_subtab;
    public GameObject no_mechanics;
    /// <summary>
    /// Block end time of the mechanic in the details view, read by countdownClock and skipTimeAsk.
    /// </summary>
    int blocked_time;
    /// <summary>
    /// Static, so the selection is shared by every instance of this component; set by
    /// printMechanicDetails.
    /// </summary>
    public static Mechanics mechanic;
    /// <summary>
    /// Request shared between a *Proceed method and its *Wait poller; postData is kept for resends
    /// and responseFailed counts the retries.
    /// </summary>
    WWW response;
    WWWForm postData;
    int responseFailed;

    public void openMechanicsTab() {
    	list_subtab.SetActive(true);
        details_subtab.SetActive(false);

    	GameObject mechanic_go;
    	// Each row adds 85 to the content height, so 4 mechanics make it 340 high.
    	int item_height = 85, total_height = 0;

        GetComponent<service_mechanics_upgrades>().closeUpgrades();

    	// Each row is named with the mechanic id so closeDetails can find it again with
    	// GameObject.Find.
    	foreach (Mechanics mechanic in User.mechanics) {
	    	mechanic_go = Instantiate(eachMechanic);

	    	mechanic_go.transform.parent = parent;
	    	mechanic_go.name = "EachHiredMechanic" + mechanic.id;
            mechanic_go.GetComponent<eachHiredMechanic>().assignMechanic(mechanic);

	    	mechanic_go.GetComponent<RectTransform>().localScale = Vector3.one;
	    	total_height += item_height;
	    	mechanics_go.Add(mechanic_go);   
    	}
    	parent.sizeDelta = new Vector2(parent.sizeDelta.x, total_height);
    	parent.localPosition = new Vector3(
            150f,
    		-5000,
    		parent.localScale.z
    	);
        if (User.mechanics.Count == 0) {
            no_mechanics.SetActive(true);
        } else {
            no_mechanics.SetActive(false);
        }
    }

    /// <summary>
    /// Upgrades are closed and the countdown cancelled only when rows exist.
    /// </summary>
    public void closeMechanicsTab() {
    	if (mechanics_go.Count > 0) {
	    	foreach (GameObject mechanic in mechanics_go) {
	    		Destroy(mechanic);
	    	}
	    	mechanics_go.Clear();
	    	GetComponent<service_mechanics_upgrades>().closeUpgrades();
	    	CancelInvoke("countdownClock");
    	}
    }

    /// <summary>
    /// Stores the mechanic in the static field and switches to the details view. A gender starting
    /// with m or M gets the man sprite; anything else gets the woman sprite.
    /// </summary>
    public void printMechanicDetails(Mechanics mechanic) {
        //used in eachHiredMechanic.cs
        list_subtab.SetActive(false);
        details_subtab.SetActive(true);

        service_mechanics.mechanic = mechanic;

        details_name.text = mechanic.name;
        details_infos.text = mechanic.name + "\n" +
                                mechanic.hours.ToString("N0") + " " + labels.hours + "\n" +
                                mechanic.wage + " " + 
                                labels.currency + "/" + labels.day + "\n";
        if (mechanic.gender.Substring(0, 1).ToLower().Equals("m")) {
            details_photo.sprite = Sprites.getManDriver(mechanic.photo);
            details_male.SetActive(true);
            details_female.SetActive(false);
        } else {
            details_photo.sprite = Sprites.getWomanDriver(mechanic.photo);
            details_male.SetActive(false);
            details_female.SetActive(true);
        }
        details_rating.sprite = Sprites.getRating(mechanic.rating);

        // A block still in the future shows the reason, waiting time and skip button and hides
        // fire and licenses; the countdown is started only if it is not already repeating.
        blocked_time = mechanic.blocked_finish;
        if (blocked_time > _GLOBAL.getTime()) {
            if (!IsInvoking("countdownClock")) {
                InvokeRepeating(
                    "countdownClock",
                    0f,
                    1f
                );
            }

            details_block_reason.text = mechanic.blocked_reason;
            details_blocked_reason_rect.SetActive(true);
            details_button_skip_time.SetActive(true);
            details_waiting_time.gameObject.SetActive(true);
            details_button_fire.SetActive(false);
            details_button_licenses.SetActive(false);
        } else {
            details_blocked_reason_rect.SetActive(false);
            details_button_skip_time.SetActive(false);
            details_waiting_time.gameObject.SetActive(false);
            details_button_fire.SetActive(true);
            details_button_licenses.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes the row of the mechanic just viewed, found by the name given to it in
    /// openMechanicsTab.
    /// </summary>
    public void closeDetails() {
        //called as back button with canvasGroup's button, at the top of the page
        CancelInvoke("countdownClock");
        list_subtab.SetActive(true);
        details_subtab.SetActive(false);

        GameObject mechanic_go = GameObject.Find("EachHiredMechanic" + mechanic.id);
        mechanic_go.GetComponent<eachHiredMechanic>().updateUI();
    }

    /// <summary>
    /// Ticks every second. When the block ends it cancels itself and switches to the fire and
    /// licenses buttons, the same layout as the unblocked branch of printMechanicDetails.
    /// </summary>
    public void countdownClock() {
        if (blocked_time > _GLOBAL.getTime()) {
            details_waiting_time.text = _GLOBAL.getTimeFormat(
                _GLOBAL.intToTime(blocked_time)
            );
        } else {
            CancelInvoke("countdownClock");
            details_blocked_reason_rect.SetActive(false);
            details_button_skip_time.SetActive(false);
            details_waiting_time.gameObject.SetActive(false);
            details_button_fire.SetActive(true);
            details_button_licenses.SetActive(true);
        }
    }

    public void fireAsk() {
        FindObjectOfType<messages>().printDialogPopup(
            fireProceed,
            labels.fire_mechanic_title,
            labels.fire_mechanic_ask,
            labels.ok);
    }

    /// <summary>
    /// MethodBase.GetCurrentMethod().Name is fireProceed here, so the poller invoked is
    /// fireProceedWait; responseFailed is reset so each request gets its full set of retries.
    /// </summary>
    public void fireProceed() {
        postData = new WWWForm();

        postData.AddField("mechanic_id", mechanic.id);

        responseFailed = 0;

        response = _GLOBAL.online("fireMechanic",
            _ENV.URL_LOGISTICS,
            postData,
            MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait",
                0.01f,
                0.01f);        
    }

    /// <summary>
    /// Diamonds are DIAMONDS_PER_HOUR times the remaining hours rounded up, multiplied by
    /// other_mechanics_blocked when that is positive: 2 hours and 3 other mechanics cost 6 times
    /// the rate.
    /// </summary>
    public void skipTimeAsk() {
        int diamonds;

        if (mechanic.other_mechanics_blocked > 0) {
            diamonds = _ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt(
                (blocked_time - _GLOBAL.getTime())/3600f) * mechanic.other_mechanics_blocked;
        } else {
            diamonds = _ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt(
                (blocked_time - _GLOBAL.getTime())/3600f);
        }
        FindObjectOfType<messages>().printDialogPopup(
            skipTimeProceed,
            labels.are_you_hurry,
            labels.pay_diamonds_speed_up_ask.Replace("%vtp%", diamonds.ToString()),
            labels.ok);
    }

    public void skipTimeProceed() {
        postData = new WWWForm();

        postData.AddField("mechanic_id", mechanic.id);

        responseFailed = 0;

        response = _GLOBAL.online("skipMechanicTime",
            _ENV.URL_LOGISTICS,
            postData,
            MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait",
                0.01f,
                0.01f);        
    }

    /// <summary>
    /// An empty url stops polling at once. When done, the online block is released and polling
    /// stops before the result is handled; a retry resends to the same url and polls again every
    /// 0.1 seconds.
    /// </summary>
    private void skipTimeProceedWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url,
                    postData,
                    string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name,
                    0.1f,
                    0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response) == "error") {
                _GLOBAL.message.printError(json.get("message", response));
            } else if (json.get("status", response) == "success") {
                // A mechanic on a truck frees the truck and each mechanic assigned to it;
                // otherwise only this mechanic is cleared.
                if (mechanic.truck > 0) {
                    User.trucks.Find(
                        UserTruck =>
                        UserTruck.id == mechanic.truck
                    ).blocked_finish = 0;
                    foreach (Mechanics item in User.mechanics.FindAll(
                        Mechanics =>
                        Mechanics.truck == mechanic.truck
                    )) {
                        item.truck = 0;
                        item.blocked_finish = 0;
                    }
                } else {
                    mechanic.blocked_finish = 0;
                    mechanic.truck = 0;
                }

                // The diamonds charged come from the server reply; the details and the header are
                // redrawn afterwards.
                User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response));
                printMechanicDetails(mechanic);
                UI.updateHeader();
            }
        }
    }

    /// <summary>
    /// Same polling and retry flow as skipTimeProceedWait, for the fire request.
    /// </summary>
    private void fireProceedWait() {
        if (response.url == string.Empty) {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null) {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
                responseFailed++;
                response = _GLOBAL.online(response.url,
                    postData,
                    string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name,
                    0.1f,
                    0.1f);
            } else {
                _GLOBAL.message.printError(response.error);
            }
        } else if (response.isDone && response.error == null) {
            if (json.get("status", response) == "error") {
                _GLOBAL.message.printError(json.get("message", response));
            } else if (json.get("status", response) == "success") {
                // After the mechanic is removed, the list is rebuilt by closing and then opening,
                // which destroys the old rows before new ones are made.
                User.mechanics.Remove(mechanic);
                closeMechanicsTab();
                openMechanicsTab();
                _GLOBAL.message.printSuccess(json.get("message", response));

            }
        }
    }
}
