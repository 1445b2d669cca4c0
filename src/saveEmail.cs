/*
 * Saves the email typed in the input field through the changeSettings action on the auth URL. On
 * success it stores the email on User.me, adds 10 diamonds and destroys this panel. sendEmail
 * starts the request and polls sendEmailWait every 0.01 s, and HTTPERROR responses are retried up
 * to _GLOBAL.HTTPERRORTRIES times at 0.1 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class saveEmail : MonoBehaviour
{
	public InputField email;

	WWW response;
	WWWForm postData;

	int responseFailed = 0;

	public void sendEmail ()
	{
		postData = new WWWForm ();
		postData.AddField ( "email", email.text );
    
		responseFailed 		= 0;
         _GLOBAL.message.startWaiting ();
		response 		= _GLOBAL.online( "changeSettings", _ENV.URL_AUTH, postData , nameof(sendEmail) + "Wait" );
		InvokeRepeating ( nameof(sendEmail) + "Wait", 0.01f, 0.01f );

	}

	void sendEmailWait ()
	{
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(sendEmailWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
            _GLOBAL.message.stopWaiting ();
			_GLOBAL.removeOnlineBlock( nameof(sendEmailWait) );
			CancelInvoke( nameof (sendEmailWait));		
		}

		if ( response.isDone && response.error != null )							// server error
		{
			if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
			{
				responseFailed ++;													// add error
				response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
				// Polling was cancelled when the response completed, so the retry has to schedule
				// it again.
				InvokeRepeating ( nameof (sendEmailWait), 0.1f, 0.1f );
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
				_GLOBAL.message.printSuccess ( "SUCCESS", 3.0f );
				// email.text is read again when the response arrives, so edits made while waiting
				// are what get stored.
				User.me.email 		= email.text;				
                // The 10 diamonds are added locally; no value from the response is read.
                User.me.diamonds += 10;
                UI.updateHeader ();
				// The panel is destroyed only on success; error paths leave it open so the player
				// can send again.
				Destroy ( gameObject );
			}				
		}
	}
}
