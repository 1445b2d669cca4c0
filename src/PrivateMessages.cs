/*
 * Lists private-message conversations and opens one conversation as a scrolling thread, with a
 * reply box that posts a new message. Each request method stores its WWW in response and polls a
 * matching Wait method every 0.01 seconds; once the response is done, that Wait method stops its
 * own polling, hides its spinner and either reports an error or builds rows. The shared response,
 * postData and responseFailed fields let a Wait method resend to the same URL after a retryable
 * HTTP error. to_username, set while building an opened thread, is the recipient that sendReplay
 * posts to, so it stays empty until a thread has been loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Reflection;

public class PrivateMessages : MonoBehaviour {

	public GameObject conversationPanel, spinner, conversationSpinner, noMessages, conversationPrefab, pmPrefab, pmReversePrefab;
	public RectTransform conversationParent, pmParent;
	public InputField message_replay;
	public GameObject replaySpinner, replayButton;
	
	
	private string to_username;
	private WWW response;
	private List<GameObject> conversations_go = new List<GameObject>();
	private List<GameObject> pms_go = new List<GameObject>();
	/// <summary>
	/// Height added per row; content rects are sized as row count times 165.
	/// </summary>
	private int distance_each_pm = 165;
	/// <summary>
	/// Accumulated height of the rows built so far; it is reset before each list is built.
	/// </summary>
	private int scroll_rect_size_pm = 0;
	private WWWForm postData;
	/// <summary>
	/// Retries used for the current request; each request method resets it before sending.
	/// </summary>
	private int responseFailed;
	
	/// <summary>
	/// Old rows are destroyed and the list emptied before refetching, so rebuilt rows are not added
	/// beside them.
	/// </summary>
	public void refreshConversations() {
		foreach (GameObject swap in conversations_go) {Destroy(swap);}
		conversations_go.Clear ();
		getConversations ();
	}
	
	public void refreshOneConversation(int id) {
		foreach (GameObject swap in pms_go) {Destroy(swap);}
		pms_go.Clear ();
		getOneConversation (id);
	}
	
	public void getConversations() {
		responseFailed = 0;
		spinner.SetActive (true);
		response = _GLOBAL.online ("getPMConversations", _ENV.URL_LOGISTICS, (WWWForm)null, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);
	}
	
	private void getConversationsWait() {
		if (response.url == string.Empty) {CancelInvoke(MethodInfo.GetCurrentMethod().Name);return;}
		
		if (response.isDone) {_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);CancelInvoke(MethodInfo.GetCurrentMethod().Name);spinner.SetActive (false);}
		
		if (response.isDone && response.error != null) {
			// A response error equal to _GLOBAL.HTTPERROR is resent to the same URL up to
			// HTTPERRORTRIES times, with polling restarted at 0.1-second intervals; the error is
			// printed only once retries run out.
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodInfo.GetCurrentMethod().Name , 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError(json.get ("message", response, string.Empty), 3);
			} else if (json.get ("status", response, string.Empty) == "success") {
				Store.pmCollectionStore temp = Store.PM.storeJson (response);
				GameObject myConversation;
				scroll_rect_size_pm = 0;
				foreach (Store.PM myPm in temp.pm) {
					myConversation = (GameObject)Instantiate(conversationPrefab);
					myConversation.transform.parent = conversationParent;
					myConversation.GetComponent<eachConversation>().updateUI(myPm);
					myConversation.GetComponent<RectTransform>().localScale = Vector3.one;
					scroll_rect_size_pm += distance_each_pm;
					conversations_go.Add (myConversation);
				}
				// Content height is rows times 165: four conversations give 660.
				conversationParent.sizeDelta = new Vector2(conversationParent.sizeDelta.x, scroll_rect_size_pm);
				conversationParent.localPosition = new Vector3(0, -5000, conversationParent.localScale.z);
				
				// Stays zero only if no conversation was added, which shows the empty notice.
				if (scroll_rect_size_pm == 0) {
					noMessages.SetActive(true);
				} else {
					noMessages.SetActive(false);
				}
				// Showing the list dismisses the header's unread-message alert.
				FindObjectOfType<HeaderUI>().hidePmAlert();
			}
		}	
	}
	
	public void getOneConversation(int other_id) {
		conversationPanel.SetActive (true);
		conversationSpinner.SetActive (true);
		
		postData = new WWWForm ();
		postData.AddField ("other_user_id", other_id);
		
		responseFailed = 0;
		response = _GLOBAL.online ("getPMConversation", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);
	}
	
	private void getOneConversationWait() {
		if (response.url == string.Empty) {CancelInvoke(MethodInfo.GetCurrentMethod().Name);return;}
		
		if (response.isDone) {_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);CancelInvoke(MethodInfo.GetCurrentMethod().Name);conversationSpinner.SetActive (false);}
		
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodInfo.GetCurrentMethod().Name , 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError(json.get ("message", response, string.Empty), 3);
			} else if (json.get ("status", response, string.Empty) == "success") {
				Store.pmCollectionStore temp = Store.PM.storeJson (response);
				// Messages are ordered by ascending id before building, so rows appear in that
				// order whatever order the server sent.
				temp.pm.Sort(delegate(Store.PM d1, Store.PM d2) {return d1.id.CompareTo(d2.id);});
				
				// Clearing to_username lets storePM take the other user's name from the first
				// message of this thread.
				to_username = string.Empty;
				scroll_rect_size_pm = 0;
				
				foreach (Store.PM myPm in temp.pm) {
					storePM(myPm);
					scroll_rect_size_pm += distance_each_pm;
				}
				pmParent.sizeDelta = new Vector2(pmParent.sizeDelta.x, scroll_rect_size_pm);
				// Vertical offset follows content height with integer division: three messages
				// give 495, so y = 495 / 2 - 300 = 247 - 300 = -53.
				pmParent.localPosition = new Vector3(-70, scroll_rect_size_pm / 2 - 300, pmParent.localScale.z);
				if (scroll_rect_size_pm == 0) {
					noMessages.SetActive(true);
				}
			}
		}	
	}
	
	public void closeConversation() {
		conversationPanel.SetActive (false);
		foreach (GameObject swap in pms_go) {Destroy(swap);}
		pms_go.Clear ();
	}
	
	public void sendReplay() {
		postData = new WWWForm ();
		// to_username is the name storePM captured from the loaded thread; it is still empty if no
		// thread was built.
		postData.AddField ("to", to_username);
		postData.AddField ("message", message_replay.text);
		
		responseFailed = 0;
		response = _GLOBAL.online ("sendPM", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);
		replaySpinner.SetActive (true);
		replayButton.SetActive (false);
	}
	
	private void sendReplayWait() {
		if (response.url == string.Empty) {CancelInvoke(MethodInfo.GetCurrentMethod().Name);return;}
		
		if (response.isDone) {_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);CancelInvoke(MethodInfo.GetCurrentMethod().Name);replaySpinner.SetActive (false);replayButton.SetActive (true);}
		
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodInfo.GetCurrentMethod().Name , 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError(json.get ("message", response, string.Empty), 3);
			} else if (json.get ("status", response, string.Empty) == "success") {
				_GLOBAL.message.printSuccess(json.get ("message", response, string.Empty), 3);
				
				message_replay.text = string.Empty;
				
				Store.pmCollectionStore temp = Store.PM.storeJson (response);
				
				// The first message in the response is appended as one more row, growing the
				// height by one step from the value the thread build left; this offset subtracts
				// 400 rather than 300.
				storePM (temp.pm[0]);
				
				scroll_rect_size_pm += distance_each_pm;
				pmParent.sizeDelta = new Vector2(pmParent.sizeDelta.x, scroll_rect_size_pm);
				
				pmParent.localPosition = new Vector3(-70, scroll_rect_size_pm / 2 - 400, pmParent.localScale.z);
				
			}	
		}
	}
	
	
	private void storePM(Store.PM pm) {
		GameObject myPm;
		// Messages sent by the current user use the reverse prefab and name the receiver as reply
		// target; others use the normal prefab and name the sender. Only the first message stored
		// after to_username is cleared sets it.
		if (pm.sender_id == User.me.RUNNING_ID) {
			myPm = (GameObject)Instantiate(pmReversePrefab);
			if (to_username == string.Empty) {to_username = pm.receiver_name;}
		} else {
			myPm = (GameObject)Instantiate(pmPrefab);
			if (to_username == string.Empty) {to_username = pm.sender_name;}
		}
		// Setting parent keeps world scale, so localScale is reset to one afterwards to match the
		// container.
		myPm.transform.parent = pmParent;
		myPm.GetComponent<eachPM>().updateUI(pm);
		myPm.GetComponent<RectTransform>().localScale = Vector3.one;
		
		pms_go.Add (myPm);
	}
	
	void Start () {
		// The panel starts hidden and opens only through getOneConversation.
		conversationPanel.SetActive (false);
		getConversations ();
	}
}
