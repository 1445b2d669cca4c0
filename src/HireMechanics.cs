using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Controller for the mechanic hiring screen. It starts the download, polls the request until it
/// finishes, and builds one card per mechanic plus two info rows inside `parent`.
/// </summary>
public class HireMechanics : MonoBehaviour {


	public GameObject eachMechanic;
	public GameObject nextJobInfo;
	public GameObject hireDirectlyInfo;

	public RectTransform parent;

	public GameObject mechanicsList;
	public GameObject spinner;

	WWW response;
	WWWForm postData;
	int responseFailed = 0;
	/// <summary>
	/// Holds every card and info row this script instantiates, so that clearMechanicsList can
	/// destroy all of them together.
	/// </summary>
	List<GameObject> mechanics_go = new List<GameObject>();

	public static int selectedID = 1;

	/// <summary>
	/// Starts the request and polls it every 0.1 s through downloadMechanicsListWait until the
	/// request finishes or has no URL. The method name is passed to _GLOBAL.online and later to
	/// removeOnlineBlock, so renaming either method breaks that pairing.
	/// </summary>
	public void downloadMechanicsList () {
		// The HTTP retry count starts at zero for each new download, so every download gets the
		// full _GLOBAL.HTTPERRORTRIES retries.
		responseFailed = 0;

		// The callback name is built by reflection as this method's name plus "Wait". It must
		// match the name of the polling method below.
		response = _GLOBAL.online ("getMechanicsList", _ENV.URL_LOGISTICS, new WWWForm (), MethodBase.GetCurrentMethod ().Name + "Wait");
		showSpinner ();

		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", 0.1f, 0.1f);
	}

	/// <summary>
	/// Runs every 0.1 s while the request is pending. Inside this method,
	/// MethodBase.GetCurrentMethod().Name is "downloadMechanicsListWait", the same name that was
	/// passed to InvokeRepeating and _GLOBAL.online.
	/// </summary>
	void downloadMechanicsListWait () {
		// network error
		if (response.url == string.Empty) {
			// An empty URL means no request is in flight, so polling stops here. Without this the
			// check would repeat every 0.1 s with nothing to wait for.
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}

		// if done cancel repeating
		if (response.isDone) {
			// Releases the block that was registered under this method's name. This happens once
			// the request is done, whatever the result.
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}

		// if response is done and has error
		if (response.isDone && response.error != null) {

			// try again request, if http error
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				// Counts retries for HTTP errors only. Once the count reaches
				// _GLOBAL.HTTPERRORTRIES, or the error is any other kind, the error is shown
				// instead of retrying.
				responseFailed += 1;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				// Polling was cancelled above, so it has to be restarted for the retried request.
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
			} else {
				// print error message to the screen
				_GLOBAL.message.printError (response.error, 3f);
			}

		}
		// if response is done and does not have error
		else if (response.isDone && response.error == null) {

			// parse json request
			if (json.get ("status", response) == "error") {
				// failed to claim
				_GLOBAL.message.printError (json.get ("message", response), 3);

			} else if (json.get ("status", response) == "success") {

				// The spinner is swapped for the list only on a "success" status. An "error"
				// status or a network error leaves the spinner showing.
				hideSpiner();
				printList(response);

			}
		}
	}

	/// <summary>
	/// Adds one card per mechanic, then the next-job row, then the direct-hire row, in that order,
	/// and sizes `parent` to fit them all. It does not remove earlier cards, so call
	/// clearMechanicsList first to avoid showing them twice.
	/// </summary>
	public void printList(WWW response) {
		// mechanics list
		Store.mechanicsCollectionStore list = Store.Mechanics.storeJson (response, "data.mechanics");

		// print each mechanic (each mechanic is 160)
		GameObject gameObjectToPrint;
		// Every row is counted as 160 high, including both info rows. With 5 mechanics the height
		// is (5 + 2) × 160 = 1120. With an empty list it is still 320.
		int eachMechanicHeight = 160;
		int newHeight = 0;
		foreach (Store.Mechanics MechanicItem in list.mechanics) {

			// add each mechanic
			gameObjectToPrint = (GameObject)Instantiate (eachMechanic);
			// Setting transform.parent keeps the world transform, so the local scale can change.
			// That is why localScale is reset to one right after.
			gameObjectToPrint.transform.parent = parent;
			gameObjectToPrint.GetComponent<eachHireMechanic> ().updateUI (MechanicItem);
			gameObjectToPrint.GetComponent<RectTransform> ().localScale = Vector3.one;
			gameObjectToPrint.GetComponent<RectTransform> ().localPosition = new Vector3 (440, 0, 0);

			// save mechanic GO
			newHeight += eachMechanicHeight;
			mechanics_go.Add (gameObjectToPrint);
		}

		// add next job info
		gameObjectToPrint = (GameObject)Instantiate (nextJobInfo);
		gameObjectToPrint.transform.parent = parent;
		gameObjectToPrint.GetComponent<RectTransform> ().localScale = Vector3.one;
		gameObjectToPrint.GetComponent<RectTransform> ().localPosition = new Vector3 (440, 0, 0);

		// save mechanic GO
		newHeight += eachMechanicHeight;
		mechanics_go.Add (gameObjectToPrint);


		// add direct hire info
		gameObjectToPrint = (GameObject)Instantiate (hireDirectlyInfo);
		gameObjectToPrint.transform.parent = parent;
		gameObjectToPrint.GetComponent<RectTransform> ().localScale = Vector3.one;
		gameObjectToPrint.GetComponent<RectTransform> ().localPosition = new Vector3 (440, 0, 0);

		// save mechanic GO
		newHeight += eachMechanicHeight;
		mechanics_go.Add (gameObjectToPrint);

		// resize height of parent
		parent.sizeDelta = new Vector2 (parent.sizeDelta.x, newHeight);
		parent.localPosition = new Vector3 (parent.localScale.x, -5000, parent.localScale.z);

	}

	public void hideSpiner() {
		// hide spinner
		mechanicsList.SetActive(true);
		spinner.SetActive(false);
	}

	public void showSpinner() {
		// show spinner
		mechanicsList.SetActive(false);
		spinner.SetActive(true);
	}

	/// <summary>
	/// Destroys the mechanic cards and both info rows, then empties the list so the next printList
	/// starts from zero.
	/// </summary>
	public void clearMechanicsList() {
		// if mechanics GO are already printed, clear them
		if (mechanics_go.Count > 0) {
			foreach (GameObject GOItem in mechanics_go) {
				Destroy (GOItem);
			}
			mechanics_go.Clear ();
		}
	}

}
