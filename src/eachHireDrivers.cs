/*
 * One row in the hire-drivers list. updateUI fills it from a driver record. hireDriver posts the
 * driver code and polls every 0.1 s, and hireDriverWait handles the outcome. After either a server
 * error or a success, the HireDrivers list is cleared and downloaded again, so it shows the
 * server's current offers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class eachHireDrivers : MonoBehaviour {

    /// <summary>
    /// Driver code sent as the driver field when hiring.
    /// </summary>
    public int code;
    public Text name, wage, hire_lang;
    public Image photo, rating;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;


    public void updateUI(Store.Drivers driver)
    {
		code = driver.code;
		name.text = driver.name;
		hire_lang.text = labels.hire;
		wage.text = driver.wage+" "+labels.currency+"/"+labels.day;

		// The gender must have at least one character. A first letter of "m" in any case picks a
		// male photo, and anything else picks a female one.
		if(driver.gender.Substring(0, 1).ToLower().Equals("m")){
			photo.sprite = Sprites.getManDriver(driver.photo);
		}else{
			photo.sprite = Sprites.getWomanDriver(driver.photo);
		}

		rating.sprite =  Sprites.getRating(driver.rating);
    }


	public void hireDriver()
	{
		postData = new WWWForm ();
		postData.AddField ("driver", code.ToString());
		responseFailed = 0;
		// The polled method name is derived from this method's name plus "Wait", so both must stay
		// in step.
		response = _GLOBAL.online ("hireDriver", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");

        // Shows the spinner on the HireDrivers list, not on this row.
        FindObjectOfType<HireDrivers>().showSpinner();
        InvokeRepeating(MethodBase.GetCurrentMethod ().Name + "Wait", 0.1f, 0.1f);
	}

	/// <summary>
	/// An empty URL stops polling. A finished request clears its online block and stops polling,
	/// then timeouts are resent up to HTTPERRORTRIES.
	/// </summary>
	void hireDriverWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		} else if (response.isDone) {
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}

		if (response.isDone && response.error != null) {
			// if is a time out, resend the http request
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
			} else {
				_GLOBAL.message.printError (response.error, 3f);
			}
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError (json.get("message", response, string.Empty), 3f);

                // A server-side error still reloads the list, and that reload hides the spinner
                // again.
                FindObjectOfType<HireDrivers>().clearDriversList();
                FindObjectOfType<HireDrivers>().downloadDriversList();

            } else if (json.get("status", response, string.Empty) == "success") {
				_GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3f);

                // The hired driver is parsed from data and added to the user's drivers before the
                // list reloads.
                User.drivers.Add(Store.Drivers.storeDriver(response, "data"));

                FindObjectOfType<HireDrivers>().clearDriversList();
                FindObjectOfType<HireDrivers>().downloadDriversList();


                // The static hire counter triggers the tutorial check only when it reaches exactly
                // 2.
                Tutorial.hiredDrivers++;
                if (Tutorial.hiredDrivers == 2)
                {
                    FindObjectOfType<Tutorial>().tutorialCheck();
                }


                // A block_more value of "1" stamps last_driver with the current time.
                if (json.get("block_more", response, string.Empty) == "1")
                {
                    User.me.last_driver = _GLOBAL.getTime();
                }

            }
		}
	}
}
