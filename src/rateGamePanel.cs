/*
 * Sends the player's rating choice to the auth server: sentRatingVTP records that the player rated
 * and opens the store, and cancelRatingVTP postpones. Both start polling ratingVTPWait every 0.01
 * s. On success it adds data.vtp to the diamonds, sets rated_game to 99 and destroys this panel.
 */
using UnityEngine;

public class rateGamePanel : MonoBehaviour {

	WWW response;
	WWWForm postData;

	int responseFailed = 0;

	public void sentRatingVTP ()
	{
	 responseFailed 		= 0;
     _GLOBAL.message.startWaiting ();
	 // The online block is registered as sentRatingVTPWait while polling runs ratingVTPWait, which
	 // is why the wait method removes both of those names and cancelRatingVTPWait.
	 response 		= _GLOBAL.online( "addRatingVTP", _ENV.URL_AUTH, postData , nameof(sentRatingVTP) + "Wait" );
	 InvokeRepeating ( "ratingVTPWait", 0.01f, 0.01f );

     // The store opens right after the request starts, without waiting for the response.
     loginLogic.goToStore ();
	}

    public void cancelRatingVTP ()
	{
	 responseFailed 		= 0;
     _GLOBAL.message.startWaiting ();
	 response 		= _GLOBAL.online( "postponeRatingVTP", _ENV.URL_AUTH, postData , nameof(cancelRatingVTP) + "Wait" );
	 InvokeRepeating ( "ratingVTPWait", 0.01f, 0.01f );
	}

	void ratingVTPWait ()
	{
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(ratingVTPWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			// Writes the raw response body to the Unity log.
			print (response.text);
			_GLOBAL.message.stopWaiting ();
			_GLOBAL.removeOnlineBlock( nameof(ratingVTPWait) );
			_GLOBAL.removeOnlineBlock( nameof(sentRatingVTP) + "Wait" );
			_GLOBAL.removeOnlineBlock( nameof(cancelRatingVTP) + "Wait" );
			CancelInvoke( nameof (ratingVTPWait));		
		}

		if ( response.isDone && response.error != null )							// server error
		{
			if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
			{
				responseFailed ++;													// add error
				response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
				// The completed response cancelled polling above, so a retry schedules it again at
				// 0.1 s, up to HTTPERRORTRIES times.
				InvokeRepeating ( nameof (ratingVTPWait), 0.1f, 0.1f );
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

				User.me.diamonds += int.Parse ( json.get ( "data.vtp", response) );
				// 99 matches none of the 0, -1 or -2 values that rateGame checks, so the prompt is
				// not scheduled again.
				User.me.rated_game = 99;
				UI.updateHeader ();
				Destroy ( gameObject );
			}				
		}
	}

}
