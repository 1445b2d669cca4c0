/*
 * Drives a partnership membership screen with three tabs (members, invitations, requests) and an
 * edit panel for one member. Every server action follows one pattern: a public method builds
 * optional form data, starts a request through _GLOBAL.online, and uses InvokeRepeating to poll a
 * private method named after it plus "Wait". That poller stops itself once the request finishes,
 * retries a matching HTTP error a limited number of times, and on a "success" status updates the
 * UI. The request, its form data and the retry count live in shared fields, so only one request is
 * tracked at a time. Rows built from responses go into one list, so switching tabs can destroy
 * them before reloading.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Reflection;
using System;

public class partnership_members : MonoBehaviour {
	// --- Visual Elements ---
	public GameObject tab1_active;
	public GameObject tab1_inactive;
	public GameObject tab2_active;
	public GameObject tab2_inactive;
	public GameObject tab3_active;
	public GameObject tab3_inactive;

	public GameObject members_list;
	public GameObject invitations_list;
	public GameObject requests_list;

	public GameObject editMemberPanel;

	public RectTransform membersParent;
	public RectTransform invitationsParent;
	public RectTransform requestsParent;
	public GameObject membersPrefab;
	public GameObject invitationsPrefab;
	public GameObject requestsPrefab;
	public GameObject noInvitations;
	public GameObject noRequests;

	public InputField inviteUsernameField;

	//EDIT MEMBER
	public InputField edit_nickname;
	public Toggle edit_settings;
	public Toggle edit_members;
	public Toggle edit_wildcards;
	public GameObject edit_button;
	public GameObject edit_spinner;
	


	// --- System Variables ---
	WWW response;
	/// <summary>
	/// Form sent by the last action that posts fields; kept so a retry resends the same fields.
	/// Actions that send none pass null instead.
	/// </summary>
	WWWForm postData;
	/// <summary>
	/// Retry counter, reset to 0 by each starting method and compared against
	/// _GLOBAL.HTTPERRORTRIES in the pollers; with a limit of 3, errors one to three are retried
	/// and the fourth is printed.
	/// </summary>
	int responseFailed = 0;

	/// <summary>
	/// Member opened in the edit panel; saveSettings and fireMember act on it, so openEditPanel
	/// must run first.
	/// </summary>
	PartMember selectedMember;

	/// <summary>
	/// Every row instantiated for any tab; clearMembers destroys them all.
	/// </summary>
	List<GameObject> go = new List<GameObject>();

	/// <summary>
	/// Hides the edit panel, then starts the members request. The callback name given to
	/// _GLOBAL.online and the polled method name are both built from this method's own name, so
	/// renaming either method of a pair breaks the link.
	/// </summary>
	public void getMembersList(){
		editMemberPanel.SetActive (false);
		responseFailed = 0;
		response = _GLOBAL.online ("getPartnershipMembers", _ENV.URL_LOGISTICS, null ,MethodBase.GetCurrentMethod ().Name + "Wait");
		// Polls every 0.01 s until the poller cancels itself on a finished response.
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
	}
	void getMembersListWait()
	{
		// An empty URL means there is no request to wait for, so polling just stops.
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			// Releases the block registered under this poller's name and stops polling before the
			// result is handled, so each outcome below runs once.
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}
		if (response.isDone && response.error != null) {
			// Only _GLOBAL.HTTPERROR is retried: the same URL is resent and polling restarts at
			// 0.1 s. Any other error, or the limit reached, is shown for 3 seconds.
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, null, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			// The body is JSON with a status field; an error status carries a message to show, and
			// any status other than error or success is ignored.
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				int length = 110;
				int people_count = 0;
				int counter = 1;
				// Each member gets a row named "Member_id_" plus its user id, which
				// saveSettingsWait and fireMemberWait use to find it; rows are numbered from 1 in
				// list order.
				PartMemberStore store = PartMember.storeJson(response);
				foreach(PartMember person in store.members){
					GameObject pObj = Instantiate (membersPrefab);
					pObj.name = "Member_id_" + person.user_id;
					pObj.transform.parent = membersParent;
					pObj.transform.localScale = Vector3.one;
					pObj.GetComponent<eachInternalMemberPart>().updateUI(person, counter++);
					go.Add(pObj);
					people_count+=length;
				}

				// Content height is 110 per row, so 4 members give a height of 440; the position
				// is reset along with it.
				membersParent.sizeDelta = new Vector2(membersParent.sizeDelta.x ,(float)people_count);
				membersParent.localPosition = new Vector3(0,-500,membersParent.localScale.z);
			}
		}
	}

	public void getInvitationsList(){
		responseFailed = 0;
		response = _GLOBAL.online ("getPartnershipInvitations", _ENV.URL_LOGISTICS, null ,MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
	}
	void getInvitationsListWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, null, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				int length = 110;
				int invitations_count = 0;
				int counter = 1;
				PartMemberStore store = PartMember.storeJson(response);
				// The placeholder shows only when the list comes back empty.
				if(store.members.Count == 0){
					noInvitations.SetActive(true);
				}
				else{
					noInvitations.SetActive(false);
				}
				foreach(PartMember person in store.members){
					GameObject pObj = Instantiate (invitationsPrefab);
					pObj.transform.parent = invitationsParent;
					pObj.transform.localScale = Vector3.one;
					// Invitations and requests share this row component and differ in their prefab
					// and in this bool, false here and true in getRequestsListWait.
					pObj.GetComponent<eachInternalInvitationPart>().updateUI(person, false);
					go.Add(pObj);
					invitations_count+=length;
				}
				invitationsParent.sizeDelta = new Vector2(invitationsParent.sizeDelta.x ,(float)invitations_count);
				invitationsParent.localPosition = new Vector3(0,-5000,invitationsParent.localScale.z);
			}
		}
	}

	public void getRequestsList(){
		responseFailed = 0;
		response = _GLOBAL.online ("getPartnershipRequests", _ENV.URL_LOGISTICS, null ,MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
	}
	void getRequestsListWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, null, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				int length = 110;
				int requests_count = 0;
				int counter = 1;
				PartMemberStore store = PartMember.storeJson (response);
				// Same empty-list placeholder rule as the invitations tab.
				if (store.members.Count == 0) {
					noRequests.SetActive (true);
				} else {
					noRequests.SetActive (false);
				}
				foreach (PartMember person in store.members) {
					GameObject pObj = Instantiate (requestsPrefab);
					pObj.transform.parent = requestsParent;
					pObj.transform.localScale = Vector3.one;
					// true marks these as request rows; invitation rows pass false.
					pObj.GetComponent<eachInternalInvitationPart> ().updateUI (person, true);
					go.Add (pObj);
					requests_count += length;
				}
				requestsParent.sizeDelta = new Vector2 (requestsParent.sizeDelta.x, (float)requests_count);
				requestsParent.localPosition = new Vector3 (0, -5000, requestsParent.localScale.z);
			}
		}
	}

	/// <summary>
	/// Sends the typed username as the field "user"; empty text is not checked here.
	/// </summary>
	public void inviteNewMember(){
		postData = new WWWForm();
		postData.AddField ("user", inviteUsernameField.text);


		responseFailed = 0;
		response = _GLOBAL.online ("inviteNewPartnershipMember",  _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
	}
	void inviteNewMemberWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				// Retries resend the stored postData, so the same username goes out again.
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// On success the field is cleared and the invitations tab reopened, which destroys
				// current rows and refetches the list.
				inviteUsernameField.text = string.Empty;
				openTab2();
			}
		}
	}

	public void askLeavePartnership(){
		// Passes leavePartnership as the dialog's action rather than leaving at once.
		_GLOBAL.message.printDialogPopup (leavePartnership, labels.leave_partnership, labels.leave_partnership_info, labels.ok);
	}
	public void leavePartnership(){
		responseFailed = 0;
		response = _GLOBAL.online ("leaveThePartnership",  _ENV.URL_LOGISTICS, null, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
	}
	void leavePartnershipWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, null, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// Reopens the first tab of the partnership component; any exception, such as none
				// being found, is swallowed so the poller ends quietly.
				try{
					GameObject.FindObjectOfType<partnership>().openTab1();
				}
				catch{}
			}
		}
	}

	public void clearMembers(){
		foreach(GameObject obj in go){
			Destroy (obj);
		}
		// Emptying the list after destroying keeps destroyed objects out of later clears.
		go.Clear ();
	}

	public void openEditPanel(PartMember member){
		editMemberPanel.SetActive (true);
		edit_spinner.SetActive (false);
		edit_button.SetActive(true);
		selectedMember = member;
		edit_nickname.text = member.nickname;
		// Permissions are a string of letters: s for settings, m for members, w for wildcards.
		// Each toggle is on when its letter appears, so "mw" turns on the last two.
		edit_settings.isOn = member.permissions.Contains("s") ? true : false;
		edit_members.isOn = member.permissions.Contains("m") ? true : false;
		edit_wildcards.isOn = member.permissions.Contains("w") ? true : false;
	}
	public void closeEdit(){
		editMemberPanel.SetActive (false);
	}

	public void saveSettings(){
		string perms = string.Empty;
		// Rebuilds the string in the fixed order s, m, w; settings and wildcards checked give
		// "sw".
		perms += edit_settings.isOn == true ? "s" : "";
		perms += edit_members.isOn == true ? "m" : "";
		perms += edit_wildcards.isOn == true ? "w" : "";

		postData = new WWWForm();
		postData.AddField ("user_id", selectedMember.user_id);
		postData.AddField ("nickname", edit_nickname.text);
		postData.AddField ("permissions", perms);
		responseFailed = 0;
		response = _GLOBAL.online ("changePartnershipMemberSettings",  _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
		// The local member takes the new values as soon as the request starts, before the server
		// answers; its row is refreshed from them only on success.
		selectedMember.permissions = perms;
		selectedMember.nickname = edit_nickname.text;

		// The button swaps for a spinner until saveSettingsWait sees the response done.
		edit_button.SetActive (false);
		edit_spinner.SetActive (true);
	}
	void saveSettingsWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			edit_button.SetActive (true);
			edit_spinner.SetActive (false);
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// When the edited member is the running user, their cached partnership permissions
				// are updated too.
				if(selectedMember.user_id == User.me.RUNNING_ID){
					User.me.part_perms = selectedMember.permissions;
				}
				_GLOBAL.message.printSuccess(json.get ("status", response, string.Empty, false).ToUpper(), 3.0f);
				// Finds the row by the name set in getMembersListWait and passes 0 as its number.
				GameObject.Find("Member_id_" + selectedMember.user_id).GetComponent<eachInternalMemberPart>().updateUI(selectedMember, 0);
			}
		}
	}


	public void askFireMember(){
		// Passes fireMember as the dialog's action rather than firing at once.
		_GLOBAL.message.printDialogPopup (fireMember,labels.fire_member,labels.fire_member_warning,labels.ok);
	}
	public void fireMember(){
		postData = new WWWForm();
		postData.AddField ("user_id", selectedMember.user_id);
		responseFailed = 0;
		response = _GLOBAL.online ("firePartnershipMember",  _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", (float)0.01f, (float)0.01f);
		// Shows a waiting indicator that fireMemberWait hides once the response is done.
		_GLOBAL.message.startWaiting ();
	}
	void fireMemberWait()
	{
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			_GLOBAL.message.stopWaiting();
		}
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError (json.get ("message", response, string.Empty, false), 3.0f);
			} else if (json.get ("status", response, string.Empty, false) == "success") {
				// Removes the fired member's row by name and closes the edit panel; the list is
				// not refetched.
				Destroy(GameObject.Find("Member_id_" + selectedMember.user_id));
				closeEdit();
			}
		}
	}

	/// <summary>
	/// Each tab opener destroys existing rows, starts the fetch for its own list, then shows its
	/// active tab graphic and list while hiding the other two.
	/// </summary>
	public void openTab1(){
		clearMembers ();
		getMembersList ();
		tab1_active.SetActive (true);
		tab1_inactive.SetActive (false);
		tab2_active.SetActive (false);
		tab2_inactive.SetActive (true);
		tab3_active.SetActive (false);
		tab3_inactive.SetActive (true);
		members_list.SetActive (true);
		invitations_list.SetActive (false);
		requests_list.SetActive (false);
	}
	public void openTab2(){
		clearMembers ();
		getInvitationsList ();
		tab1_active.SetActive (false);
		tab1_inactive.SetActive (true);
		tab2_active.SetActive (true);
		tab2_inactive.SetActive (false);
		tab3_active.SetActive (false);
		tab3_inactive.SetActive (true);
		members_list.SetActive (false);
		invitations_list.SetActive (true);
		requests_list.SetActive (false);
	}
	public void openTab3(){
		clearMembers ();
		getRequestsList ();
		tab1_active.SetActive (false);
		tab1_inactive.SetActive (true);
		tab2_active.SetActive (false);
		tab2_inactive.SetActive (true);
		tab3_active.SetActive (true);
		tab3_inactive.SetActive (false);
		members_list.SetActive (false);
		invitations_list.SetActive (false);
		requests_list.SetActive (true);
	}
}
