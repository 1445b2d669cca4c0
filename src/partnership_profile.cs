/*
 * Shows one partnership's profile in a popup and lets the player request to join it, withdraw that
 * request, or accept or reject an invitation from it. Every action follows the same pattern: a
 * public method shows a spinner, posts part_id through _GLOBAL.online, and polls its matching
 * private Wait method with InvokeRepeating until the request finishes. The response, postData and
 * responseFailed fields hold one request at a time and are shared by all actions. getPartProfile
 * must succeed first, because it fills part_id, owner_id and the invite and request flags that the
 * other actions and setHeaderButtons read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class partnership_profile : MonoBehaviour {
	/// <summary>
	/// Id of the partnership to load, read by getPartProfile; it has to be set before the popup
	/// starts, since Start loads it at once.
	/// </summary>
	public static int profile;
	public GameObject spinner, requestSpinner, details, memberPrefab, requestInvitationButton, cancelRequestButton, invitationButtons;
	public Text partName, owner, currentSeason, agePart, wildcards,members, info;
	public RectTransform membersParent;
	/// <summary>
	/// Filled from the profile reply. When open_request is 0, setHeaderButtons leaves the join
	/// buttons alone.
	/// </summary>
	private int owner_id, part_id, open_request;
	/// <summary>
	/// Server flags compared with "1": you_have_invite selects the accept and reject buttons,
	/// you_have_request the cancel button.
	/// </summary>
	private string you_have_request, you_have_invite;
	
	private WWW response;
	private WWWForm postData;
	/// <summary>
	/// Retry count for the current request, reset to 0 by each public action and compared with
	/// _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed;
	List<GameObject> go = new List<GameObject>(); 
	
	void Start() { getPartProfile(); }
	
	/// <summary>
	/// Withdraws the player's join request. The callback name given to _GLOBAL.online and the
	/// method polled are both built from this method's own name plus "Wait", so renaming it without
	/// renaming cancelRequestInvitationWait breaks the polling.
	/// </summary>
	public void cancelRequestInvitation() {
		requestSpinner.SetActive(true);
		cancelRequestButton.SetActive(false);
		postData = new WWWForm();
		postData.AddField("part_id", part_id);
		responseFailed = 0;
		response = _GLOBAL.online("deleteOwnRequest", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void cancelRequestInvitationWait() {
		// When response.url is empty, polling stops and nothing else is done.
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			// Releases the online block under this method's name, which is the name the request
			// was registered with, then stops polling; because this runs before the error check, a
			// retry below starts a fresh polling loop.
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			requestSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			// Only the _GLOBAL.HTTPERROR failure is retried, up to HTTPERRORTRIES times, reusing
			// the same url and postData and polling every 0.1 s; e.g. with 3 tries, failures one
			// to three are re-sent and the fourth is reported.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			// Restores the header button hidden when the action started.
			setHeaderButtons();
			_GLOBAL.message.printError(response.error, 3f);
			return;
		} 
		else if(response.isDone && response.error == null) {
			if(json.get("status", response, string.Empty)=="error") {
				setHeaderButtons();
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			}
			else if(json.get("status", response, string.Empty)=="success") {
				// The request is gone, so setHeaderButtons shows the request button again unless
				// an invitation is pending.
				you_have_request = "0";
				
				setHeaderButtons();

				// Removes this partnership's row from a requests list elsewhere in the scene when
				// it exists; the try swallows any failure.
				try{ Destroy(GameObject.Find("Request_part_"+part_id)); } catch { }
			}
		}
	}
	
	/// <summary>
	/// Declines this partnership's invitation, using the same request, retry and polling pattern as
	/// cancelRequestInvitation.
	/// </summary>
	public void rejectInvitation() {
		requestSpinner.SetActive(true);
		cancelRequestButton.SetActive(false);
		postData = new WWWForm();
		postData.AddField("part_id", part_id);
		responseFailed = 0;
		response = _GLOBAL.online("deleteOwnInvitation", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void rejectInvitationWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			requestSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			setHeaderButtons();
			_GLOBAL.message.printError(response.error, 3f);
			return;
		} 
		else if(response.isDone && response.error == null) {
			if(json.get("status", response, string.Empty)=="error") {
				setHeaderButtons();
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			}
			else if(json.get("status", response, string.Empty)=="success") {
				// Clearing the invite flag lets setHeaderButtons fall through to the cancel or
				// request button.
				you_have_invite = "0";
				
				setHeaderButtons();

				// Removes the matching invitation row elsewhere in the scene, ignoring any
				// failure.
				try{ Destroy(GameObject.Find("Invitation_part_"+part_id)); } catch { }
			}
		}
	}
	
	/// <summary>
	/// Joins the partnership by accepting its invitation; on success the popup closes instead of
	/// updating buttons.
	/// </summary>
	public void acceptInvitation() {
		requestSpinner.SetActive(true);
		cancelRequestButton.SetActive(false);
		postData = new WWWForm();
		postData.AddField("part_id", part_id);
		responseFailed = 0;
		response = _GLOBAL.online("acceptPartnershipInvitation", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void acceptInvitationWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			requestSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			setHeaderButtons();
			_GLOBAL.message.printError(response.error, 3f);
			return;
		} 
		else if(response.isDone && response.error == null) {
			if(json.get("status", response, string.Empty)=="error") {
				setHeaderButtons();
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			} else if(json.get("status", response, string.Empty)=="success") {
				// Closes this popup and, when a partnership view exists, reopens its first tab;
				// the try ignores the case where none is found.
				GetComponent<Ricimi.Popup>().Close();

				try{ FindObjectOfType<partnership>().openTab1(); } catch { }
			}
		}
	}
	
	/// <summary>
	/// Asks to join this partnership; hides the request button until the reply arrives.
	/// </summary>
	public void requestInvitation() {
		requestSpinner.SetActive(true);
		requestInvitationButton.SetActive(false);
		postData = new WWWForm();
		postData.AddField("part_id", part_id);
		responseFailed = 0;
		response = _GLOBAL.online("requestPartnership", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void requestInvitationWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			requestSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			_GLOBAL.message.printError(response.error, 3f);
			setHeaderButtons();
			return;
			
			} else if(response.isDone && response.error == null) {
				if(json.get("status", response, string.Empty)=="error") {
					_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
					setHeaderButtons();
				}
				else if(json.get("status", response, string.Empty)=="success") {
					// Marks the request as pending, so the cancel button takes the place of the
					// request button.
					you_have_request = "1";
					
					setHeaderButtons();
				}
		}
	}
	
	/// <summary>
	/// Shows at most one of the three header controls. It does nothing when the partnership takes
	/// no requests or is the player's own. Otherwise an invitation wins over a request: with invite
	/// "1" and request "1" the accept and reject buttons show, and with both "0" the request button
	/// shows.
	/// </summary>
	private void setHeaderButtons() {
		if(open_request==0) { return; }
		if(part_id==User.me.part_id) { return; }
		
		invitationButtons.SetActive(false);
		cancelRequestButton.SetActive(false);
		requestInvitationButton.SetActive(false);
		
		if(you_have_invite=="1") {
			invitationButtons.SetActive(true);
		} else if(you_have_request=="1") {
			cancelRequestButton.SetActive(true);
		} else {
			requestInvitationButton.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Loads the partnership chosen by the static profile id and hides the details until the reply
	/// arrives.
	/// </summary>
	public void getPartProfile() {
		spinner.SetActive(true);
		details.SetActive(false);
		postData = new WWWForm();
		postData.AddField("part_id", profile);
		responseFailed = 0;
		response = _GLOBAL.online("getPartnershipDetails", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void getPartProfileWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			// The details panel is shown once the request finishes, whether it succeeded or not.
			spinner.SetActive(false);
			details.SetActive(true);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			_GLOBAL.message.printError(response.error, 3f);
			
			return;
		} 
		else if(response.isDone && response.error == null) {			
			if(json.get("status", response, string.Empty)=="error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			}
			else if(json.get("status", response, string.Empty)=="success") {
				// The partnership object is wrapped in braces so json.get can read its fields as a
				// standalone JSON text.
				string partnership = "{"+json.get("data.partnership", response, string.Empty)+"}";
				partName.text = json.get("name", partnership, string.Empty);
				owner.text = json.get("owner_name", partnership, string.Empty);
				// int.Parse throws on a missing or non-numeric field, which ends the handler
				// early. N0 adds group separators, e.g. 12345 becomes "12,345" in an English
				// culture.
				currentSeason.text = int.Parse(json.get("current_score", partnership, string.Empty)).ToString("N0");
				members.text = json.get("members", partnership, string.Empty)+"/"+json.get("members_limit", partnership, string.Empty);

				info.text = json.get("info", partnership, string.Empty);
				
				owner_id = int.Parse(json.get("owner_id", partnership, string.Empty));
				// part_id comes from the reply rather than from profile, and it is what the join
				// actions post.
				part_id = int.Parse(json.get("id", partnership, string.Empty));
				open_request = int.Parse(json.get("open_request", partnership, string.Empty));
				you_have_invite = json.get("data.invitation", response, string.Empty);
				you_have_request = json.get("data.request", response, string.Empty);
				
				// Each member row is 110 units tall, so four members make the list 440 tall.
				float each_height = 110f;
				float showheight = 0;
				
				PartMemberStore partnership_members = PartMember.storeJson(response);
				
				GameObject eachMember = null;
				foreach(PartMember partMembers in partnership_members.members) {
					eachMember = Instantiate(memberPrefab) as GameObject;
					eachMember.transform.parent = membersParent;
					eachMember.transform.localScale = Vector3.one;
					eachMember.GetComponent<eachProfileMember>().updateUI(partMembers.user_id, partMembers.username, partMembers.avatar, partMembers.nickname);
					
					go.Add(eachMember);
					showheight+=each_height;
				}
				
				// Sizes the list to fit its rows, then places it at x 225, y -5000.
				membersParent.sizeDelta = new Vector2(membersParent.sizeDelta.x, showheight);
				membersParent.localPosition = new Vector3(225f, -5000f, membersParent.localScale.z);			
			
				setHeaderButtons();
			}
		}
	}
	
	/// <summary>
	/// Passes owner_id through the static Profile.openProfileID, then opens the profile popup from
	/// the scene object named "OpenProfile".
	/// </summary>
	public void OpenOwnerProfile() {
		Profile.openProfileID = owner_id;
		GameObject.Find("OpenProfile").GetComponent<Ricimi.PopupOpener>().OpenPopup();			
	}
	
	public void closeProfile() {
		GetComponent<Ricimi.Popup>().Close();
	}
}
