/*
 * Runs the partnership status panel. getStatus picks a layout from the building levels on
 * partnership_first and the user's partnership id. Once a building level is finished, it clears
 * old rows and requests the status, which getStatusWait polls every 0.01 seconds. A reply without
 * data.you lists invitations and requests and resets the stored membership, while a reply with it
 * stores the membership in User.me and partnership.member. createNewPart posts a name, and its
 * poll stores the new partnership, charges its price and opens the first tab.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Partnership status.
/// </summary>
public class partnership_status : MonoBehaviour {
	public InputField partName;
	public GameObject taps;
	public GameObject tabUpgrade, tabOpenNew;
	public GameObject spinnerInvitations, spinnerRequest;
	public GameObject settingsCover;
	public GameObject noInvitations, noRequests;
	public GameObject prefabInvitations, prefabRequests;
	public Transform invitParent, reqParent;
	private WWW response;

	[System.Serializable]
	class PartInviteReq {
		public int id;
		public int part_id;
		public string part_name;
		public int user_id;
		public string user_name;
		public string message;
		public int date;

		/// <summary>
		/// Reads the data.invitations or data.requests section. JsonUtility fills the store by
		/// field name, so the entries must sit under an invitation key.
		/// </summary>
		public static PartInviteReqStore storeJson(WWW response, string dataBegin) {
			string json1 = json.get("data." + dataBegin, response, "invitation", false);
			return JsonUtility.FromJson<PartInviteReqStore>(json1);
		}
	}

	[System.Serializable]
	class PartInviteReqStore {
		public List<PartInviteReq> invitation = new List<PartInviteReq>();
	}
	/// <summary>
	/// Rows that getStatusWait instantiates, kept so clearInvitations can destroy them before the
	/// next fetch.
	/// </summary>
	private List<GameObject> go = new List<GameObject>();

	/// <summary>
	/// Create new partnership, by name
	/// </summary>
	public void createNewPart() {
		WWWForm postData = new WWWForm();
		postData.AddField("part_name", partName.text);
		response = _GLOBAL.online("createNewPartnership", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		FindObjectOfType<messages>().startWaiting();
	}

	private void createNewPartWait() {
		if (response.url == string.Empty) { CancelInvoke(MethodBase.GetCurrentMethod().Name); return; }
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			FindObjectOfType<messages>().stopWaiting();
		}

		if (response.isDone && response.error != null) {
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
			} else if (json.get("status", response, string.Empty, false) == "success") {

				// Stores the new partnership's id, name and permissions from the reply, then
				// subtracts data.price from company money before the header is redrawn.
				User.me.part_id = int.Parse(json.get("data.partnership.id", response, string.Empty, false));
				User.me.part_name = json.get("data.partnership.name", response, string.Empty, false);
				User.me.part_perms = json.get("data.permissions", response, string.Empty, false);

				User.company.money -= int.Parse(json.get("data.price", response, string.Empty, false));

				UI.updateHeader();
				this.GetComponent<partnership>().openTab1();
			}
		}
	}

	private void noPartConfigure() {
		taps.SetActive(false);
		tabUpgrade.SetActive(false);
		tabOpenNew.SetActive(true);
	}

	private void inPartConfigure() {
		spinnerInvitations.SetActive(false);
		spinnerRequest.SetActive(false);

		taps.SetActive(true);
		tabUpgrade.SetActive(true);
		tabOpenNew.SetActive(false);
	}

	private void noLevelFinishedConfigure() {
		spinnerInvitations.SetActive(false);
		spinnerRequest.SetActive(false);

		taps.SetActive(false);
		tabUpgrade.SetActive(true);
		tabOpenNew.SetActive(false);
	}

	public void getStatus() {

		// If a level is being built but none is finished yet, only the upgrade tab shows and no
		// request is sent. Once a level is finished, the tabs follow membership and the status is
		// fetched. If working_level is 0 or below, only the upgrade tab shows.
		if (this.GetComponent<partnership_first>().building.working_level > 0) {
			if (this.GetComponent<partnership_first>().building.level == 0) {
				noLevelFinishedConfigure();
			} else {
				if (User.me.part_id == 0) {
					spinnerInvitations.SetActive(true);
					spinnerRequest.SetActive(true);

					noPartConfigure();
				} else {
					inPartConfigure();
				}

				// Old rows are cleared before the request, so the rows added from the reply are
				// not doubled.
				clearInvitations();
				response = _GLOBAL.online("getPartnershipStatus", _ENV.URL_LOGISTICS, null, MethodBase.GetCurrentMethod().Name + "Wait");
				InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);

				// The settings cover stays on unless the permission string contains "s".
				if (User.me.part_perms.Contains("s")) {
					settingsCover.SetActive(false);
				} else {
					settingsCover.SetActive(true);
				}
			}
		} else {
			tabUpgrade.SetActive(true);
			tabOpenNew.SetActive(false);
		}
	}

	private void getStatusWait() {
		if (response.url == string.Empty) { CancelInvoke(MethodBase.GetCurrentMethod().Name); return; }
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			spinnerInvitations.SetActive(false);
			spinnerRequest.SetActive(false);
		}

		if (response.isDone && response.error != null) {
			_GLOBAL.message.printError(response.error, 3.0f);
		} else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
			} else if (json.get("status", response, string.Empty, false) == "success") {
				// An empty data.you is treated as the user not being in any partnership.
				if (json.get("data.you", response, string.Empty, false) == string.Empty) {
					PartInviteReqStore invitations = PartInviteReq.storeJson(response, "invitations");
					PartInviteReqStore requests = PartInviteReq.storeJson(response, "requests");

					if (invitations.invitation.Count == 0) {
						noInvitations.SetActive(true);
					} else {
						noInvitations.SetActive(false);
					}

					if (requests.invitation.Count == 0) {
						noRequests.SetActive(true);
					} else {
						noRequests.SetActive(false);
					}

					GameObject instObj;
					int i = 0;
					foreach (PartInviteReq partObj in invitations.invitation) {
						// Both loops share the counter i, so at most eight rows appear in total:
						// three invitations leave room for five requests.
						if (i++ > 7) { break; }
						instObj = Instantiate(prefabInvitations);
						instObj.transform.parent = invitParent;
						// Assigning parent keeps the world scale, so the local scale is reset to
						// one afterwards.
						instObj.transform.localScale = Vector3.one;
						instObj.name = "Invitation_part_" + partObj.part_id;
						instObj.GetComponent<eachInviteRequest>().updateUI(partObj.part_name, partObj.part_id, partObj.message, false);
						go.Add(instObj);
					}

					foreach (PartInviteReq partObj in requests.invitation) {
						if (i++ > 7) { break; }
						instObj = Instantiate(prefabRequests);
						instObj.transform.parent = reqParent;
						instObj.transform.localScale = Vector3.one;
						instObj.name = "Request_part_" + partObj.part_id;
						instObj.GetComponent<eachInviteRequest>().updateUI(partObj.part_name, partObj.part_id, partObj.message, true);
						go.Add(instObj);
					}

					// Clears the membership in both User.me and partnership.member to match the
					// reply.
					User.me.part_id = 0;
					User.me.part_name = string.Empty;
					User.me.part_perms = string.Empty;

					partnership.member.part_id = 0;
					partnership.member.part_name = string.Empty;
					partnership.member.permissions = string.Empty;
					partnership.member.nickname = string.Empty;
					partnership.member.score_contribution = 0;

					noPartConfigure();
				} else {
					// The same values go to User.me and partnership.member, so the two stay in
					// step.
					User.me.part_id = int.Parse(json.get("data.you.part_id", response, string.Empty, false));
					User.me.part_name = json.get("data.you.part_name", response, string.Empty, false);
					User.me.part_perms = json.get("data.you.permissions", response, string.Empty, false);

					partnership.member.part_id = int.Parse(json.get("data.you.part_id", response, string.Empty, false));
					partnership.member.part_name = json.get("data.you.part_name", response, string.Empty, false);
					partnership.member.permissions = json.get("data.you.permissions", response, string.Empty, false);
					partnership.member.nickname = json.get("data.you.nickname", response, string.Empty, false);
					partnership.member.score_contribution = int.Parse(json.get("data.you.score_contribution", response, string.Empty, false));

					inPartConfigure();
				}
			}
		}
	}

	public void clearInvitations() {
		foreach (GameObject obgj in go) {
			Destroy(obgj);
		}
		go.Clear();
	}
}
