/*
 * Loads the partnership wildcard screen. getWildcards shows a spinner, hides the content and sends
 * the request, and getWildcardsWait polls the reply every 0.01 seconds. An HTTPERROR reply is
 * retried up to HTTPERRORTRIES times, and other errors are shown. On success, the member's card
 * count goes into yourCards, and each of the three eachWildcard views gets its number, the
 * partnership's value and that wildcard's reward, time and cards.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class partnership_wildcards : MonoBehaviour {
	public GameObject root;
	public GameObject spinner;
	public GameObject cards;
	public Text yourCardsText;
	public eachWildcard wld1;
	public eachWildcard wld2;
	public eachWildcard wld3;
	/// <summary>
	/// Static, so this is one value shared by all instances and readable through the class.
	/// </summary>
	public static int yourCards;
	private WWW response;
	private WWWForm postData;
	private int responseFailed;

	public void getWildcards() {
		spinner.SetActive(true);
		root.SetActive(false);
		cards.SetActive(false);
		// Reset for each request, so every load gets the full number of retries.
		responseFailed = 0;

		response = _GLOBAL.online("getWildcards", _ENV.URL_LOGISTICS, null, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}

	private void getWildcardsWait() {
		if (response.url == string.Empty) { CancelInvoke(MethodBase.GetCurrentMethod().Name); return; }
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			spinner.SetActive(false);
			root.SetActive(true);
		}

		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online(response.url, null, string.Empty);
				InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
			} else {
				_GLOBAL.message.printError(response.error, 3.0f);
			}
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				// cards becomes visible only on success, while root is shown on any completed
				// reply, including errors.
				cards.SetActive(true);
				yourCards = int.Parse(json.get("data.member.cards", response, string.Empty, false));
				yourCardsText.text = yourCards.ToString();

				wld1.updateUI(1, int.Parse(json.get("data.partnership.wld1", response, string.Empty, false)), int.Parse(json.get("data.wildcards.1.reward", response, string.Empty, false)), int.Parse(json.get("data.wildcards.1.time", response, string.Empty, false)), int.Parse(json.get("data.wildcards.1.cards", response, string.Empty, false)));
				wld2.updateUI(2, int.Parse(json.get("data.partnership.wld2", response, string.Empty, false)), int.Parse(json.get("data.wildcards.2.reward", response, string.Empty, false)), int.Parse(json.get("data.wildcards.2.time", response, string.Empty, false)), int.Parse(json.get("data.wildcards.2.cards", response, string.Empty, false)));
				wld3.updateUI(3, int.Parse(json.get("data.partnership.wld3", response, string.Empty, false)), int.Parse(json.get("data.wildcards.3.reward", response, string.Empty, false)), int.Parse(json.get("data.wildcards.3.time", response, string.Empty, false)), int.Parse(json.get("data.wildcards.3.cards", response, string.Empty, false)));
			}
		}
	}
}
