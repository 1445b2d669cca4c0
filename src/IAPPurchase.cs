using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Reflection;
using System.Text;

/// <summary>
/// Reports a completed store purchase to the auth server and credits the diamonds the server
/// returns.
/// </summary>
public class IAPPurchase : MonoBehaviour {

	//grab the response from the query
	WWW response;
	
	//post data form
	WWWForm postData;

	//sometimes requests timeout on the first try, so allow multiple tries
	int responseFailed;

	public void startWaiting(){
		_GLOBAL.message.startWaiting ();
	}

	public void purchaseSucc33s5(Product product){
		// The int Random.Range excludes its maximum, so rndm lies in [10000, 999999999]. totalP is
		// then at most 2,000,051,232, which still fits in an int.
		int rndm = UnityEngine.Random.Range (10000, 1000000000);

		int totalP = rndm * 2 + 51234;
		int priceP = 0;

		//compare to our item reference and set the price based on the product identifier
		switch (product.definition.storeSpecificId) {
		// Only these store ids are reported. Any other id logs an error and sends nothing.
		case "vtp_2":
			priceP = 2;
			break;
		case "vtp_5":
			priceP = 5;
			break;
		case "vtm_10":
			priceP = 10;
			break;
		case "vtm_15":
			priceP = 15;
			break;
		case "vtm_20":
			priceP = 20;
			break;
		case "vtm_25":
			priceP = 25;
			break;
		case "vtm_50":
			priceP = 50;
			break;
		case "vtp_100":
			priceP = 100;
			break;
		default:
			//product not found
			Debug.LogError ("Unknown Package - Pachet necunoscut");
			return;
		}

		// Example: rndm 10000 gives totalP 71234. The token is base64("71234") + "9eYe4" +
		// base64("10000").
		string t = Convert.ToBase64String (Encoding.UTF8.GetBytes(totalP.ToString())) + "9eYe4" + 
			Convert.ToBase64String (Encoding.UTF8.GetBytes (rndm.ToString ()));

		// Example: vtp_5 gives 5*528+1248 = 3888, so v is "3888CHECK" before base64.
		string v = (priceP * 528 + 1248).ToString () + "CHECK";
		string v2 = Convert.ToBase64String (Encoding.UTF8.GetBytes (v));

		postData = new WWWForm ();
		postData.AddField ("token", t);
		postData.AddField ("verify", v2);

		responseFailed = 0;
		response = _GLOBAL.online ("addVTP", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name+ "Wait", 0.1f, 0.1f);
	}

	//what to do after response from request (Checking the query for the responses)
	void purchaseSucc33s5Wait(){
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}

		//response done
		if(response.isDone){
			// stopWaiting may throw. It is ignored so the block release and CancelInvoke still
			// run.
			try{
				_GLOBAL.message.stopWaiting();
			}catch(Exception){}

			//all done - free our query for other uses
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);

			//done checking response, end here
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
		}

		//we have a response and it had an error
		if (response.isDone && response.error != null) {
			//frustration, one more try
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		}

		//we have a response and no errors - success
		if (response.isDone && response.error == null) {
			
			//server returned back the error for whatever reason - print it
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError (json.get ("message", response), 3.0f);
			}

			//server returned back the success for whatever reason -  and print it
			if (json.get ("status", response) == "success") {
				_GLOBAL.message.printSuccess (json.get ("message", response), 3.0f);
				// The amount comes from the server's data.vtp, not from priceP. int.Parse throws
				// if that field is empty or not numeric.
				User.me.diamonds += int.Parse(json.get("data.vtp", response));
				UI.updateHeader ();
			}
		}
	}

	//did not complete the order
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		try{
			_GLOBAL.message.stopWaiting();
		}catch(Exception){}

		// A cancel by the user closes the wait screen without an error message.
		if (failureReason.ToString () != "UserCancelled") {
			_GLOBAL.message.printError ("FAILED - " + failureReason.ToString (), 3.0f);
		}
	}
}
