/*
 * Runs premium actions paid with the user's diamonds: exchanging them for company money, buying or
 * extending timed premium features, reloading the diamond count from the server, and opening the
 * buy-trucks and headquarters popups. Each server action follows the same steps: build postData,
 * call _GLOBAL.online with the wait method's name, poll that method with InvokeRepeating while a
 * waiting indicator shows, then update User.me or User.company and refresh the header on success.
 * The askForPremium methods store the chosen feature in the shared feature field before opening a
 * dialog whose confirm callback is extendPremium, so extendPremiumWait knows which price and
 * expiry to apply. response, postData and responseFailed are shared by all requests.
 */
using UnityEngine;
using UnityEngine.UI;
using Ricimi;

public class premium : MonoBehaviour {

	public CanvasGroup exchangeMoneyPanel;
	public InputField exchangeMoneyInput;
	public Text exchangeMoneyText;
	public PopupOpener companyPopup;
	public PopupOpener buyTrucksPopup;
	public GameObject trucksType;

	string feature;

	WWW response;
	WWWForm postData;

	int responseFailed 	= 0;

	public void openExhangeMoneyPanel () 
	{		
        // set up panel
        exchangeMoneyPanel.gameObject.SetActive ( true );
        // The input is reset to 0 on every open.
        exchangeMoneyInput.text = "0";
        // fadein panel
        StartCoroutine (Utils.FadeIn (exchangeMoneyPanel.GetComponent<CanvasGroup>(), 1f, 0.2f));
	}    

	public void closeExhangeMoneyPanel () 
	{
        // Deactivation waits 0.2 s, the same length as the fade, so the panel is hidden only after
        // it has faded out.
        Invoke ( "disableExchangePanel", 0.2f );
        StartCoroutine (Utils.FadeOut(exchangeMoneyPanel.GetComponent<CanvasGroup>(), 0f, 0.2f));
    }

    void disableExchangePanel ()
    {
        exchangeMoneyPanel.gameObject.SetActive ( false );
    }

	public void updateExchangeInput ( )
	{		
		try{
			// Shows 250 money per entered unit with group separators, so an input of 4 shows 1000
			// (1,000 in an English culture); any text int.Parse rejects, such as empty,
			// non-numeric or out-of-range input, drops to the catch and shows 0.
			exchangeMoneyText.text = labels.exchange + ": " + ( (int.Parse ( exchangeMoneyInput.text ) * 250).ToString ( "N0" ) ) + " " + labels.currency;
		} catch ( System.Exception ){
			exchangeMoneyText.text = labels.exchange + ": 0 " + labels.currency;
		}
	}	

	public void convertVTPtoMoney ()
	{
		this.postData = new WWWForm ();
		// int.Parse throws here on empty or non-numeric input, before any request is sent or
		// waiting starts.
		this.postData.AddField ( "vtp", int.Parse ( exchangeMoneyInput.text ) );

		responseFailed 		= 0;
		this.response 		= _GLOBAL.online( nameof( convertVTPtoMoney ), _ENV.URL_LOGISTICS, this.postData , nameof(convertVTPtoMoney) + "Wait" );
		InvokeRepeating ( nameof(convertVTPtoMoney) + "Wait", 0.01f, 0.01f );
		_GLOBAL.message.startWaiting ();
	}

	void convertVTPtoMoneyWait ()
	{
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(convertVTPtoMoneyWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			_GLOBAL.removeOnlineBlock( nameof(convertVTPtoMoneyWait) );
			CancelInvoke( nameof (convertVTPtoMoneyWait));			
			_GLOBAL.message.stopWaiting ();
		}

		if ( response.isDone && response.error != null )							// server error
		{
			if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
			{
				responseFailed ++;													// add error
				response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
				// Polling was cancelled when the response completed, so the retry reschedules it
				// at 0.1 s; responseFailed caps the number of retries at HTTPERRORTRIES.
				InvokeRepeating ( nameof (convertVTPtoMoneyWait), 0.1f, 0.1f );
				return;
			}

			// error block
			_GLOBAL.message.printError( response.error, 3.0f );
		}
		else if ( response.isDone && response.error == null )				// no errors
		{
			if ( json.get ( "status", response ) == "error" )				// status error (not logged in or other things)
				_GLOBAL.message.printError( json.get ( "message", response ) , 3.0f );
			
			else if ( json.get ( "status", response ) == "success" )		// all good
			{
				// The deduction re-reads the input field when the response arrives, so its current
				// text is what gets subtracted; the money gained comes from the server's
				// data.cash.
				User.me.diamonds	 	-= int.Parse ( exchangeMoneyInput.text );
				User.company.money 	+= int.Parse ( json.get ( "data.cash", response ) );
				
				UI.updateHeader ();
			}				
		}
	}

	public void askForChangeCompany ()
	{
		// changeCompany is the dialog's confirm callback, so the company popup opens only after
		// the player confirms.
		_GLOBAL.message.printDialogPopup ( changeCompany, labels.change_headquarter, labels.change_headquarter_info, labels.ok );
	}

	public void askForPremiumDrivers ()
	{
		feature = "drivers";
		// premium_drivers is treated as an expiry time compared with _GLOBAL.getTime; a past time
		// shows the buy text, otherwise the extend text with the remaining days.
		if ( User.me.premium_drivers < _GLOBAL.getTime () )
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.auto_switch_drivers, labels.buy_premium_drivers.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_DRIVERS.ToString () ), labels.buy );
		else
		{
			// Remaining seconds divided by 86400 and rounded to one decimal, so 129600 seconds
			// left shows 1.5 days.
			var overDays = System.Math.Round ( ( User.me.premium_drivers - _GLOBAL.getTime () ) / 86400f, 1 );		
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.auto_switch_drivers, labels.extend_premium_drivers.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_DRIVERS.ToString () ).Replace ( "%days%", overDays.ToString("n1") ), labels.buy );
		}		
	}

	public void askForPremiumTable ()
	{
		// Same flow as askForPremiumDrivers, using the table expiry, price and labels.
		feature = "table";
		if ( User.me.premium_table < _GLOBAL.getTime () )
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.premium_table, labels.buy_premium_table.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_TABLE.ToString () ), labels.buy );
		else
		{
			var overDays = System.Math.Round ( ( User.me.premium_table - _GLOBAL.getTime () ) / 86400f, 1 );		
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.premium_table, labels.extend_premium_table.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_TABLE.ToString () ).Replace ( "%days%", overDays.ToString("n1") ), labels.buy );
		}		
	}

	public void askForPremiumSpeed ()
	{
		// Same flow as askForPremiumDrivers, using the speed expiry, price and labels.
		feature = "speed";
		if ( User.me.premium_speed < _GLOBAL.getTime () )
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.increase_legal_speed, labels.buy_premium_speed.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_SPEED.ToString () ), labels.buy );
		else
		{
			var overDays = System.Math.Round ( ( User.me.premium_speed - _GLOBAL.getTime () ) / 86400f, 1 );		
			_GLOBAL.message.printDialogPopup ( extendPremium, labels.increase_legal_speed, labels.extend_premium_speed.Replace( "%price%", _ENV.DIAMONDS_FOR_PREMIUM_SPEED.ToString () ).Replace ( "%days%", overDays.ToString("n1") ), labels.buy );
		}		
	}

	public void askForFastSleep ()
	{
		_GLOBAL.message.printAlertPopup ( labels.fast_sleep_driver, labels.fast_sleep_info );
	}

	/// <summary>
	/// Only the feature name is posted; the diamond price is subtracted locally after success,
	/// using the _ENV constants.
	/// </summary>
	void extendPremium ()
	{
		this.postData = new WWWForm ();
		this.postData.AddField ( "feature", feature );

		responseFailed 		= 0;
		this.response 		= _GLOBAL.online( nameof( extendPremium ), _ENV.URL_LOGISTICS, this.postData , nameof(extendPremium) + "Wait" );
		InvokeRepeating ( nameof(extendPremium) + "Wait", 0.01f, 0.01f );
		_GLOBAL.message.startWaiting ();
	}

	void extendPremiumWait ()
	{
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(extendPremiumWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			_GLOBAL.removeOnlineBlock( nameof(extendPremiumWait) );
			CancelInvoke( nameof (extendPremiumWait));			
			_GLOBAL.message.stopWaiting ();
		}

		if ( response.isDone && response.error != null )							// server error
		{
			if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
			{
				responseFailed ++;													// add error
				response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
				InvokeRepeating ( nameof (extendPremiumWait), 0.1f, 0.1f );
				return;
			}

			// error block
			_GLOBAL.message.printError( response.error, 3.0f );
		}
		else if ( response.isDone && response.error == null )				// no errors
		{
			if ( json.get ( "status", response ) == "error" )				// status error (not logged in or other things)
				_GLOBAL.message.printError( json.get ( "message", response ) , 3.0f );
			
			else if ( json.get ( "status", response ) == "success" )		// all good
			{
				// feature is read when the response arrives, so it still holds the value set by
				// the ask method that opened the dialog; the new expiry comes from the server's
				// data.time rather than a local sum.
				if ( feature == "drivers" )
				{					
					User.me.diamonds -= _ENV.DIAMONDS_FOR_PREMIUM_DRIVERS;
					User.me.premium_drivers = int.Parse ( json.get ( "data.time", response ) );
					
				} else if ( feature == "speed" )
				{
					User.me.diamonds -= _ENV.DIAMONDS_FOR_PREMIUM_SPEED;
					User.me.premium_speed = int.Parse ( json.get ( "data.time", response ) );					
				}

				else if ( feature == "table" )
				{
					User.me.diamonds -= _ENV.DIAMONDS_FOR_PREMIUM_TABLE;
					User.me.premium_table = int.Parse ( json.get ( "data.time", response ) );					
				}

				_GLOBAL.message.printSuccess ( "SUCCESS", 3.0f );

				UI.updateHeader ();
			}				
		}
	}

    public void getVTP()
    {
		postData = new WWWForm ();
		// Posts User.me.RUNNING_PASS as the password field to the auth URL; on success the diamond
		// count is replaced with data.vtp instead of being adjusted by a delta.
		postData.AddField ( "password", User.me.RUNNING_PASS );
    
		responseFailed 		= 0;
		response 		= _GLOBAL.online( "getDiamonds", _ENV.URL_AUTH, postData , nameof(getVTP) + "Wait" );
		InvokeRepeating ( nameof(getVTP) + "Wait", 0.01f, 0.01f );

		_GLOBAL.message.startWaiting ();
    }

    void getVTPWait ()
	{
		if ( response.url == string.Empty )
		{
			CancelInvoke ( nameof(getVTPWait) );
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			_GLOBAL.removeOnlineBlock( nameof(getVTPWait) );
			CancelInvoke( nameof (getVTPWait) );
			_GLOBAL.message.stopWaiting ();
		}

		if ( response.isDone && response.error != null )							// server error
		{
			// This request has no retry, so any transport error is printed at once.
			_GLOBAL.message.printError( response.error, 3.0f );
		}
		else if ( response.isDone && response.error == null )				// no errors
		{
			if ( json.get ( "status", response ) == "error" )				// status error (not logged in or other things)
				_GLOBAL.message.printError( json.get ( "message", response ) , 3.0f );

			else if ( json.get ( "status", response ) == "success" )		// all good
			{			
				User.me.diamonds = int.Parse ( json.get ( "data.vtp", response ) );
				_GLOBAL.message.printSuccess ( "SUCCESS", 3.0f );
				UI.updateHeader ();
			}				
		}
	}

	public void openBuyTruck ( int for_city )
	{
		// Stored in a static field before the popup opens, so it has to be set before OpenPopup is
		// called.
		BuyTrucksDirectly.for_city = for_city;
		buyTrucksPopup.OpenPopup ();
	}

    void changeCompany ()
	{
		companyPopup.OpenPopup ();
	}
}
