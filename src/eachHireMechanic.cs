/*
 * One row in the hire-mechanics list. It works like the driver row: updateUI fills it,
 * hireMechanic posts the mechanic code and polls every 0.1 s, and hireMechanicWait handles the
 * result. Both a server error and a success clear and re-download the HireMechanics list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class eachHireMechanic : MonoBehaviour {

	/// <summary>
	/// Mechanic code sent as the mechanic field when hiring.
	/// </summary>
	public int code;
	public Text name, wage, hire_lang;
	public Image photo, rating;

	private WWW response;
	private WWWForm postData;
	private int responseFailed;


	public void updateUI(Store.Mechanics mechanic){
		code = mechanic.code;
		name.text = mechanic.name;
		hire_lang.text = labels.hire;
		wage.text = mechanic.wage+" "+labels.currency+"/"+labels.day;

		// The gender must be non-empty, and a first letter of "m" in any case selects the male
		// photo. Mechanic photos are taken from the driver sprite sets.
		if(mechanic.gender.Substring(0, 1).ToLower().Equals("m")){
			photo.sprite = Sprites.getManDriver(mechanic.photo);
		}else{
			photo.sprite = Sprites.getWomanDriver(mechanic.photo);
		}

		rating.sprite =  Sprites.getRating(mechanic.rating);
	}



	public void hireMechanic(){
		postData = new WWWForm ();
		postData.AddField ("mechanic", code.ToString());
		responseFailed = 0;
		// The polled method name is derived from this method's name plus "Wait", so renaming
		// either one breaks the polling.
		response = _GLOBAL.online ("hireMechanic", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");

        FindObjectOfType<HireMechanics>().showSpinner();
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", 0.1f, 0.1f);
	}

	/// <summary>
	/// An empty URL stops polling. A finished request clears its online block and stops polling,
	/// then timeouts are resent up to HTTPERRORTRIES with polling restarted.
	/// </summary>
	void hireMechanicWait(){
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


                FindObjectOfType<HireMechanics>().clearMechanicsList();
                FindObjectOfType<HireMechanics>().downloadMechanicsList();

            } else if (json.get("status", response, string.Empty) == "success") {
				_GLOBAL.message.printSuccess(json.get("message", response, string.Empty), 3f);

                // On success the mechanic parsed from data joins the user's mechanics before the
                // list reloads.
                User.mechanics.Add(Store.Mechanics.storeMechanic(response, "data"));

                FindObjectOfType<HireMechanics>().clearMechanicsList();
                FindObjectOfType<HireMechanics>().downloadMechanicsList();

                // A block_more value of "1" stamps last_mechanic with the current time.
                if (json.get("block_more", response, string.Empty) == "1")
                {
                    User.me.last_mechanic = _GLOBAL.getTime();
                }

            }
		}
	}
}
