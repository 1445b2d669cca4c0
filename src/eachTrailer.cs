using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Store;
using UnityEngine.Events;

/// <summary>
/// Card for one trailer; reason decides the mode: "buy" buys, "select" attaches to selectedTruck,
/// anything else offers a sale or a paid skip of the waiting time.
/// </summary>
public class eachTrailer : MonoBehaviour {
	public Text textButton;
	public Text info;
	public Text name;
	public Text weight;
	public Text volume;
	public Text europal;
	public Text attached;
	public Image photo;
	public GameObject weightGO;
	public GameObject volumeGO;
	public GameObject europalGO;
	public GameObject button;
	public GameObject priceBG;

	private UserTrailer trailer;
	private int selectedTruck;
	private string reason;
	private WWW response;
	private WWWForm postData;
	private int responseFailed;

	/// <summary>
	/// Must run before any button click, since every handler reads trailer and reason set here.
	/// </summary>
	public void assignTrailer (UserTrailer trailer, string reason, int selectedTruck = 0) {
		this.trailer = trailer;
		this.reason = reason;
		this.selectedTruck = selectedTruck;
		GetComponent<RectTransform> ().localPosition = Vector3.zero;
		updateUI ();
	}

	public void updateUI () {

		if (trailer.capacity > 0) {
			weightGO.SetActive(true);
			if (_ENV.metric) {
				weight.text = trailer.capacity + labels.tUnit;
			} else {
				// Imperial weight is capacity times 2205 with no unit label, e.g. 3 gives "6,615".
				weight.text = (trailer.capacity * 2205).ToString ("N0");
			}
		} else {
			weightGO.SetActive(false);
		}
		if (trailer.volume > 0) {
			volumeGO.SetActive(true);
			if (_ENV.metric) {
				volume.text = trailer.volume + " " + labels.vUnit;
			} else {
				// Imperial volume is cubic metres times 35.315, rounded, e.g. 80 gives 2825.
				volume.text = Mathf.RoundToInt(trailer.volume * 35.315f) + " " + labels.vUnit;
			}
		} else {
			volumeGO.SetActive(false);
		}
		if (trailer.europal > 0) {
			europalGO.SetActive(true);
			europal.text = trailer.europal.ToString ();
		} else {
			europalGO.SetActive(false);
		}

		// A trailer with truck_id 0 is free, so the action button shows; otherwise the attached
		// label replaces it.
		if (trailer.truck_id == 0) {
			button.SetActive (true);
			attached.gameObject.SetActive (false);
		} else {
			button.SetActive (false);
			attached.gameObject.SetActive (true);
		}
		attached.text = labels.attached.ToUpper();

		photo.sprite = Sprites.getTrailer (trailer.type);

		if (selectLang.selected != "it") {
			name.text = trailer.type_name;
		} else {
			// If no Italian translation matches, Find returns null and reading trans throws, so
			// the catch falls back to the server name.
			try {
				name.text = labels._trailers.Find (delegate (Translate Translate) {
					return Translate.text == trailer.type_name;
				}).trans;
			} catch (System.Exception e) {
				name.text = trailer.type_name;
			}
		}

		// Buy mode always shows the button and price, overriding the attached state set above.
		if (reason == "buy") {
			textButton.text = labels.buy.ToUpper();
			info.gameObject.SetActive (true);
			info.text = trailer.price.ToString("N0") + " " + labels.currency;
			button.SetActive (true);
			attached.gameObject.SetActive (false);
			priceBG.SetActive (true);
		} else {
			priceBG.SetActive (false);
			checkWaitingTime ();
		}
	}

	public void clickButton () {
		FindObjectOfType<Tutorial> ().tutorialCheck ();
		if (reason == "buy") {
			postData = new WWWForm ();
			postData.AddField ("trailer_id", trailer.id);
			responseFailed = 0;
			response = _GLOBAL.online("buyTrailer", _ENV.URL_LOGISTICS, postData, "buyTrailerWait");
			InvokeRepeating ("buyTrailerWait", 0.01f, 0.01f);
			FindObjectOfType<messages> ().startWaiting ();
		} else if (reason == "select") {
			postData = new WWWForm ();
			postData.AddField ("trailer_id", trailer.id);
			postData.AddField ("truck_id", selectedTruck);
			responseFailed = 0;
			// A trailer still blocked cannot be attached; the player is offered a paid skip
			// instead. The cost is charged per started hour, e.g. 3601 seconds left counts as 2
			// hours.
			if (trailer.blocked_finish > _GLOBAL.getTime ()) {
				UnityAction callback = skipTimeProceed;
				FindObjectOfType<messages> ().printDialogPopup (callback, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace ("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt ((trailer.blocked_finish - _GLOBAL.getTime ()) / 3600f)).ToString ()), labels.ok);
			} else {
				response = _GLOBAL.online("attachTrailer", _ENV.URL_LOGISTICS, postData, "attachTrailerWait");
				InvokeRepeating ("attachTrailerWait", 0.01f, 0.01f);
				FindObjectOfType<messages> ().startWaiting ();
			}
		} else {
			if (trailer.blocked_finish > _GLOBAL.getTime ()) {//ask for diamonds
				UnityAction callback = skipTimeProceed;
				FindObjectOfType<messages> ().printDialogPopup (callback, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace ("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt ((trailer.blocked_finish - _GLOBAL.getTime ()) / 3600f)).ToString ()), labels.ok);
			} else {
				UnityAction callback = sellProceed;
				// The quoted sale amount is price times TRUCK_SALE_PERCENT; the server reply
				// decides what is actually paid.
				FindObjectOfType<messages> ().printDialogPopup (callback, labels.sell_trailer_title, labels.sell_trailer_ask.Replace ("%money%", (trailer.price * _ENV.TRUCK_SALE_PERCENT).ToString ("N0") + " " + labels.currency), labels.ok);
			}
		}
	}
	private void sellProceed () {
		postData = new WWWForm ();
		postData.AddField ("trailer_id", trailer.id);
		responseFailed = 0;
		response = _GLOBAL.online("sellTrailer", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name + "Wait");
		// The poll name is built from this method's name, so renaming sellProceed also renames the
		// polled method.
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	/// <summary>
	/// Polled every 0.01 s until the request finishes; an empty url cancels polling at once.
	/// </summary>
	private void sellProceedWait() {
		//controllo che ci sia connessione e che non ci sia già un'altra chiamata uguale in corso
		if (response.url == string.Empty) {
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
			return;
		}
		//togliere la connessione in corso se c'è stata una risposta nella connessione
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock (MethodInfo.GetCurrentMethod().Name);
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		}
		//controllo che non ci siano stati errori
		if (response.isDone && response.error != null) {
			// Only the HTTPERROR error is retried, up to HTTPERRORTRIES times, with a fresh
			// request and a 0.1 s poll; other errors are shown immediately.
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			//chiamata terminata senza errori da visualizzare. inizio a eseguire lo script del messaggio
			//in caso di messaggio da server mostrato mi fermo qui.
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3.0f);
			} else if (json.get ("status", response) == "success") {
				// The local list is updated only after the server confirms success.
				User.trailers.Remove (User.trailers.Find (delegate (UserTrailer UserTrailer) {
					return UserTrailer.id == trailer.id;
				}));
				FindObjectOfType<garage_trailers> ().refreshTrailersList ();
			}
		}
	}
	private void skipTimeProceed () {
		postData = new WWWForm ();
		postData.AddField ("trailer_id", trailer.id);
		responseFailed = 0;
		response = _GLOBAL.online("skipTrailerTime", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name + "Wait");
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	private void attachTrailerWait () {
		//controllo che ci sia connessione e che non ci sia già un'altra chiamata uguale in corso
		if (response.url == string.Empty) {
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
			return;
		}
		//togliere la connessione in corso se c'è stata una risposta nella connessione
		if (response.isDone) {
			FindObjectOfType<messages> ().stopWaiting();
			_GLOBAL.removeOnlineBlock (MethodInfo.GetCurrentMethod().Name);
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		}
		//controllo che non ci siano stati errori
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			//chiamata terminata senza errori da visualizzare. inizio a eseguire lo script del messaggio
			//in caso di messaggio da server mostrato mi fermo qui.
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3.0f);
			} else if (json.get ("status", response) == "success") {
				// Both sides of the link are updated locally so truck and trailer stay consistent
				// without reloading.
				User.trucks.Find (delegate (UserTruck UserTruck) {
					return UserTruck.id == selectedTruck;
				}).trailer_id = trailer.id;
				 User.trailers.Find (delegate (UserTrailer UserTrailer) {
					return UserTrailer.id == trailer.id;
				}).truck_id = selectedTruck;
				FindObjectOfType<garage_trucks> ().printTruckDetails (User.trucks.Find (delegate (UserTruck UserTruck) {
					return UserTruck.id == selectedTruck;
				}));
				FindObjectOfType<garage_trucks> ().closeTrailersPanel();
			}
		}
	}
	private void skipTimeProceedWait() {
		//controllo che ci sia connessione e che non ci sia già un'altra chiamata uguale in corso
		if (response.url == string.Empty) {
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
			return;
		}
		//togliere la connessione in corso se c'è stata una risposta nella connessione
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock (MethodInfo.GetCurrentMethod().Name);
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		}
		//controllo che non ci siano stati errori
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			//chiamata terminata senza errori da visualizzare. inizio a eseguire lo script del messaggio
			//in caso di messaggio da server mostrato mi fermo qui.
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3.0f);
			} else if (json.get ("status", response) == "success") {
				trailer.blocked_finish = 0;
				// Diamonds are deducted by the amount the server reports, not the amount quoted in
				// the dialog.
				User.me.diamonds -= int.Parse(json.get("data.diamonds_used", response));
				UI.updateHeader ();
			}
		}
	}
	private void buyTrailerWait () {
		//controllo che ci sia connessione e che non ci sia già un'altra chiamata uguale in corso
		if (response.url == string.Empty) {
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
			return;
		}
		//togliere la connessione in corso se c'è stata una risposta nella connessione
		if (response.isDone) {
			FindObjectOfType<messages> ().stopWaiting();
			// Unlike the other handlers, this block name is a literal and must match the method
			// name.
			_GLOBAL.removeOnlineBlock ("buyTrailerWait");
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		}
		//controllo che non ci siano stati errori
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, postData);
				InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			//chiamata terminata senza errori da visualizzare. inizio a eseguire lo script del messaggio
			//in caso di messaggio da server mostrato mi fermo qui.
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError(json.get("message", response), 3.0f);
			} else if (json.get ("status", response) == "success") {
				// The new trailer comes from the response data; the price is deducted locally from
				// the card's value.
				User.trailers.Add( UserTrailer.storeTrailer (response, "data") );
				User.company.money -= trailer.price;
				UI.updateHeader ();
			}
		}
	}
	/// <summary>
	/// While blocked, updateUI schedules itself every second to refresh the countdown until the
	/// time passes.
	/// </summary>
	private void checkWaitingTime () {
		if (trailer.blocked_finish > _GLOBAL.getTime ()) {
			Invoke ("updateUI", 1.0f);
			priceBG.SetActive(true);
			info.gameObject.SetActive (true);
			info.text = _GLOBAL.getTimeFormat( _GLOBAL.intToTime ( trailer.blocked_finish ) );
			textButton.text = labels.hurry_up.ToUpper();
			attached.gameObject.SetActive (false); 
		} else {
			info.gameObject.SetActive (false);
			if (reason == "select") {
				textButton.text = labels.select.ToUpper();
			} else {
				textButton.text = labels.sell.ToUpper();
			}
		} 
	}
}
