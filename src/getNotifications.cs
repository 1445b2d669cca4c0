/*
 * Loads the notification list once on Start, adds one eachNotification prefab per entry under
 * parent, and then clears the header's notification alert. getNotificationsList starts the request
 * through _GLOBAL.online and polls getNotificationsListWait every 0.01 s until the response is
 * done. A transport error is printed at once, a status of error prints the server message, and
 * success parses the data.notifications data through Notification.storeJson into rows.
 * Notification and notificationStore are the JsonUtility shapes for that data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getNotifications : MonoBehaviour
{
	public GameObject spinner;
	public GameObject eachNotification;
	public RectTransform parent;

	/// <summary>
	/// Grows by 96 for each notification row and is never reset between loads.
	/// </summary>
	int scrollRectSize = 0;

	WWW response;
	WWWForm postData;

	int responseFailed = 0;

	int distanceEach = 96;
	void getNotificationsList()
	{
		spinner.SetActive ( true );
		responseFailed 		= 0;
		this.response 		= _GLOBAL.online( "getNotifications", _ENV.URL_LOGISTICS, new WWWForm () , nameof(getNotificationsList) + "Wait" );
		InvokeRepeating (nameof(getNotificationsList) + "Wait", 0.01f, 0.01f);
	}

	void getNotificationsListWait()
	{
		// An empty url ends polling early and skips the spinner and online-block cleanup below.
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(getNotificationsListWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			_GLOBAL.removeOnlineBlock( nameof(getNotificationsListWait) );
			CancelInvoke( nameof (getNotificationsListWait));		

			spinner.SetActive ( false );				
		}

		if ( response.isDone && response.error != null )							// server error
		{
			// This path has no retry; the transport error text is shown for 3 seconds.
			_GLOBAL.message.printError( response.error, 3.0f );
		}
		else if ( response.isDone && response.error == null )				// no errors
		{
			if ( json.get ( "status", response ) == "error" )				// status error (not logged in or other things)
			{
				if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
				{
					responseFailed ++;													// add error
					response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
					InvokeRepeating ( nameof (getNotificationsListWait), 0.1f, 0.1f );
					return;
				}

				// error block
				_GLOBAL.message.printError( json.get ( "message", response ) , 3.0f );
			}
			else if ( json.get ( "status", response ) == "success" )		// all good
			{
				notificationStore newStore = Notification.storeJson( response );

				GameObject go;
				foreach ( Notification notification in newStore.notifications )
				{
					go = Instantiate ( eachNotification );
					go.transform.parent = parent.transform;
					go.transform.localScale = Vector3.one;

					go.GetComponent<eachNotification>().updateUI ( notification );
					// Rows get only a parent, scale and data; the content height is the row count
					// times 96, so five notifications give 480.
					scrollRectSize += distanceEach;
				}

				parent.sizeDelta = new Vector2 ( parent.sizeDelta.x, scrollRectSize );
				parent.localPosition = new Vector3 ( parent.localScale.x, -5000f, parent.localScale.z );

				// The alert is cleared only after a successful load; FindObjectOfType returns null
				// when no active HeaderUI exists.
				FindObjectOfType<HeaderUI>().hideNotifAlert ();
			}				
		}
	}
	void Start()
	{
		getNotificationsList ();
	}

}


[System.Serializable]
public class Notification
{
	public int 
		id;
	public string notification;
	public int last_update, read;

	public static notificationStore storeJson ( WWW response )
	{
		// The extracted string must be a JSON object with a notifications array for JsonUtility to
		// fill the list; absent fields stay at their defaults.
		var str 		= json.get ( "data.notifications", response, "notifications" );				// get the json info		
		return JsonUtility.FromJson<notificationStore>(str);
	}
}


[System.Serializable]
public class notificationStore
{
	public List <Notification> notifications = new List<Notification>();
}
