/*
 * Edits the player's partnership settings and can delete the partnership. getPartSettings loads
 * the name, info and open-requests flag into the form. saveSettings posts them back and deletePart
 * removes the partnership; each request is polled through its Wait method every 0.01 s via
 * InvokeRepeating. Save and delete share saveButton and saveSpinner as their busy indicator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class partnership_settings : MonoBehaviour {
	public InputField part_name, profile_message;
	public Toggle receive_requests;
	public GameObject saveButton, saveSpinner, root, deleteScreen, spinner, deletePartButton;
	
	private WWW response;
	private WWWForm postData;
	private int responseFailed;	
	List<GameObject> go = new List<GameObject>(); 
	
	/// <summary>
	/// Resets the panel to its editing state, with the delete screen hidden and the save button
	/// shown, before loading.
	/// </summary>
	public void getPartSettings() {
		spinner.SetActive(true);
		root.SetActive(false);
		deleteScreen.SetActive(false);
		saveButton.SetActive(true);
		saveSpinner.SetActive(false);
		responseFailed = 0;
		response = _GLOBAL.online("getPartnershipSettings", _ENV.URL_LOGISTICS, null, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void getPartSettingsWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			spinner.SetActive(false);
			root.SetActive(true);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, null, string.Empty);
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
				part_name.text = json.get("data.partnership.name", response, string.Empty);
				profile_message.text = json.get("data.partnership.info", response, string.Empty);
				// Only "0" turns the toggle off; any other value, including an empty one, turns it
				// on.
				receive_requests.isOn = (json.get("data.partnership.open_request", response, string.Empty)=="0")?false:true;
				
				// Only the owner gets the delete button, found by comparing the player's
				// RUNNING_ID as text with owner_id.
				if(User.me.RUNNING_ID.ToString().Equals(json.get("data.partnership.owner_id", response, string.Empty))) {
					deletePartButton.SetActive(true);
				} else {
					deletePartButton.SetActive(false);
				}
			}
		}
	}
	
	public void saveSettings() {
		postData = new WWWForm();
		postData.AddField("name", part_name.text);
		// The toggle is posted as 1 or 0, the same values getPartSettingsWait reads.
		postData.AddField("open_request", (receive_requests.isOn)?1:0);
		postData.AddField("info", profile_message.text);
		responseFailed = 0;
		response = _GLOBAL.online("changePartnershipSettings", _ENV.URL_LOGISTICS, postData, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		
		saveButton.SetActive(false);
		saveSpinner.SetActive(true);
	}
	
	private void saveSettingsWait() {
		if(response.url == string.Empty) {
			// In this handler the HTTPERROR retry sits in the empty-url branch; a finished request
			// with an error is reported below without retrying.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			saveButton.SetActive(true);
			saveSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			_GLOBAL.message.printError(response.error, 3f);
			
			return;
		} 
		else if(response.isDone && response.error == null) {			
			if(json.get("status", response, string.Empty)=="error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			}
			else if(json.get("status", response, string.Empty)=="success") {
				// Shows the status upper-cased, "SUCCESS", as the confirmation.
				_GLOBAL.message.printSuccess(json.get("status", response, string.Empty).ToUpper(), 3f);
			}
		}
	}
	
	public void openDeletePanel() {
		deleteScreen.SetActive(true);
		root.SetActive(false);
	}
	
	public void closeDeletePanel() {
		deleteScreen.SetActive(false);
		root.SetActive(true);
	}
	
	public void askDeletePart() {
		// Passes deletePart as the dialog callback, so nothing is sent until the dialog invokes
		// it.
		_GLOBAL.message.printDialogPopup(deletePart, labels.delete_part_button, labels.delete_part_warning, labels.ok);		
	}
	
	/// <summary>
	/// Posts no form data, and reuses the save button and spinner as its busy indicator.
	/// </summary>
	public void deletePart() {
		responseFailed = 0;
		response = _GLOBAL.online("deleteThePartnership", _ENV.URL_LOGISTICS, null, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
		
		saveButton.SetActive(false);
		saveSpinner.SetActive(true);
	}
	
	private void deletePartWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			saveButton.SetActive(true);
			saveSpinner.SetActive(false);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, null, string.Empty);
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
				// After deletion the partnership view returns to its first tab; the try ignores a
				// missing view.
				try {FindObjectOfType<partnership>().openTab1(); } catch { }
			}
		}
	}
}
