/*
 * Fetches the money transaction list once on Start and adds one eachTransaction prefab per entry
 * under parent. getTransactionsList starts the request through _GLOBAL.online and polls
 * getTransactionsListWait every 0.01 s. The wait method stops polling once the response is done,
 * retries on _GLOBAL.HTTPERROR up to _GLOBAL.HTTPERRORTRIES times, and otherwise prints the error
 * or builds the rows. MoneyTransaction and moneyTransactionStore are the JsonUtility shapes for
 * the transactions data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getMoneyTransactions : MonoBehaviour
{
	public GameObject spinner;
	public GameObject eachTransaction;
	public RectTransform parent;

	/// <summary>
	/// Grows by 96 for each row added and is never reset, so it keeps accumulating if rows are
	/// added again.
	/// </summary>
	int scrollRectSize = 0;

	WWW response;
	WWWForm postData;

	int responseFailed = 0;

	int distanceEach = 96;
	void getTransactionsList()
	{
		spinner.SetActive ( true );
		responseFailed 		= 0;
		// The last argument is the wait method's name, the same name later passed to
		// removeOnlineBlock when the response completes.
		this.response 		= _GLOBAL.online( "getMoneyTransactions", _ENV.URL_LOGISTICS, new WWWForm () , nameof(getTransactionsList) + "Wait" );
		InvokeRepeating (nameof(getTransactionsList) + "Wait", 0.01f, 0.01f);
	}

	void getTransactionsListWait()
	{
		// An empty url stops polling without hiding the spinner or removing the online block.
		if ( response.url == string.Empty )
		{
			CancelInvoke (nameof(getTransactionsListWait));
			return;
		}

		if ( response.isDone )													// if response is complete
		{
			_GLOBAL.removeOnlineBlock( nameof(getTransactionsListWait) );
			CancelInvoke( nameof (getTransactionsListWait));		

			spinner.SetActive ( false );				
		}

		if ( response.isDone && response.error != null )							// server error
		{
			// Polling was cancelled just above, so a retry has to schedule it again, now every 0.1
			// s; with HTTPERRORTRIES at 3, errors bump responseFailed to 1, 2 and 3 and the fourth
			// HTTPERROR is printed.
			if ( response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES )	// if error is for the server and tries are left
			{
				responseFailed ++;													// add error
				response = _GLOBAL.online( response.url, postData, string.Empty );	// try again
				InvokeRepeating ( nameof (getTransactionsListWait), 0.1f, 0.1f );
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
				moneyTransactionStore newStore = MoneyTransaction.storeJson( response );

				GameObject go;
				foreach ( MoneyTransaction transaction in newStore.transactions )
				{
					go = Instantiate ( eachTransaction );
					go.transform.parent = parent.transform;
					go.transform.localScale = Vector3.one;

					go.GetComponent<eachTransaction>().updateUI ( transaction );
					// Rows are given only a parent, scale and data here; only the content height
					// is computed.
					scrollRectSize += distanceEach;
				}

				parent.sizeDelta = new Vector2 ( parent.sizeDelta.x, scrollRectSize );
				parent.localPosition = new Vector3 ( parent.localScale.x, -5000f, parent.localScale.z );
			}				
		}
	}
	void Start()
	{
		getTransactionsList ();
	}

}


[System.Serializable]
public class MoneyTransaction
{
	public int 
		before_transaction, 
		money_transaction,
		after_transaction;

	public string action;
	public int date;

	public static moneyTransactionStore storeJson ( WWW response )
	{
		// JsonUtility needs a top-level object, so the extracted string must be an object with a
		// transactions array; missing fields keep their defaults.
		var str 		= json.get ( "data.transactions", response, "transactions" );				// get the json info		
		return JsonUtility.FromJson<moneyTransactionStore>(str);
	}
}


[System.Serializable]
public class moneyTransactionStore
{
	public List <MoneyTransaction> transactions = new List<MoneyTransaction>();
}
