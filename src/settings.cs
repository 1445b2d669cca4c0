/*
 * Runs the settings screen: sound and notification choices kept in PlayerPrefs, email and password
 * changes sent to _ENV.URL_AUTH, and a password-confirmed account reset sent to
 * _ENV.URL_LOGISTICS. Each request stores its form in postData, starts polling a matching Wait
 * method through the shared response field, and retries only the _GLOBAL.HTTPERROR error, up to
 * _GLOBAL.HTTPERRORTRIES times. Panels are switched with SetActive among settingsPanel, resetPanel
 * and resetedPanel.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class settings : MonoBehaviour {

	public Slider sound;
	public Slider notifications;

	public InputField email;
	public InputField pass1;
	public InputField pass2;
	public InputField pass3;

	public InputField reset_account_password;

	public GameObject saveButton;
	public GameObject saveSpinner;

	public GameObject settingsPanel;
	public GameObject resetPanel;
	public GameObject resetedPanel;

	private WWW response;
	private WWWForm postData;
	private int responseFailed;

	// Use this for initialization
	public void Start () {

		// set settings UI
		this.sound.value = PlayerPrefs.GetInt("soundVolume", 1);
		// Both sliders default to 1 when nothing was saved yet.
		this.notifications.value = PlayerPrefs.GetInt("notifications", 1);
		// saveSettings compares this field against User.me.email to detect a change.
		this.email.text = User.me.email;

		this.saveButton.SetActive (true);
		this.saveSpinner.SetActive (false);

        settingsPanel.SetActive(true);
		
		this.resetPanel.SetActive (false);
		this.resetedPanel.SetActive (false);
	}

	// save new parameters
	public void saveSettings(){

		// set local settings
		PlayerPrefs.SetInt ("soundVolume", (int)this.sound.value);				
		// Slider values are cast to int, which truncates, e.g. 0.7 is saved as 0.
		PlayerPrefs.SetInt ("notifications", (int)this.notifications.value);

		// set game sound
		AudioListener.volume = PlayerPrefs.GetInt("soundVolume", (int)this.sound.value);
		
		// change server settings
		if (this.email.text != User.me.email 
			|| this.pass1.text != string.Empty 
			|| this.pass2.text != string.Empty
			|| this.pass3.text != string.Empty) {

			// if password is changed
			if (this.pass1.text.Length > 0 
				|| this.pass2.text.Length > 0 
				|| this.pass3.text.Length > 0) {
				
				// check password
				if (this.pass1.text != User.me.RUNNING_PASS) {
						// The local prefs are already saved, so these early returns only skip the
						// server request.
						_GLOBAL.message.printError(labels.wrong_password, 3f);
						return;
					}

				// check password 3 
				if (this.pass2.text != this.pass3.text) {
						// Mismatch is reported before length, so "abcd" in both fields passes here
						// and fails the 5-character check below.
						_GLOBAL.message.printError(labels.new_passwords_are_different, 3f);
						return;
					}

				// check password length
				if (this.pass2.text.Length < 5
					|| this.pass3.text.Length < 5) {
						_GLOBAL.message.printError(labels.new_passwords_too_short, 3f);
						return;
					}

				}
				

			this.postData = new WWWForm ();
			this.postData.AddField ("email", this.email.text);
			// email is always sent; each password field is added only when filled in.
			if (this.pass1.text != string.Empty) this.postData.AddField ("current_pass", this.pass1.text);
			if (this.pass2.text != string.Empty) this.postData.AddField ("new_pass", this.pass2.text);
			if (this.pass3.text != string.Empty) this.postData.AddField ("new_pass2", this.pass3.text);

            this.responseFailed = 0;

            // The callback name becomes saveSettingsWait, the same method polled every 0.01
            // seconds below.
            this.response = _GLOBAL.online("changeSettings", _ENV.URL_AUTH, this.postData, MethodInfo.GetCurrentMethod().Name + "Wait");
            this.InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", .01f, .01f);

            this.saveButton.SetActive(false);
            this.saveSpinner.SetActive(true);
        }
        else {
			// send successful message
			_GLOBAL.message.printSuccess("SUCCESS", 3f);
		}
	}

	private void saveSettingsWait(){
		
		if (this.response.url == string.Empty) // no web call was made
		{
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		} 
		else {
			// On completion the button comes back and polling stops before the result is examined.
			if (this.response.isDone) {
				_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
				CancelInvoke (MethodInfo.GetCurrentMethod().Name);
				this.saveButton.SetActive (true);
				this.saveSpinner.SetActive (false);
			}
			
			if (this.response.isDone && this.response.error != null) {
			
				if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
					// A retry resends postData to the same url and restarts polling at 0.1
					// seconds.
					this.responseFailed++;
					this.response = _GLOBAL.online (this.response.url, this.postData);
					this.InvokeRepeating (MethodInfo.GetCurrentMethod().Name, .1f, .1f);
				}
				else {
					// print error and return
					_GLOBAL.message.printError (this.response.error, 3f);
				}
			}
			else if (this.response.isDone && this.response.error == null) {

				if (json.get ("status", this.response) == "error") {
					_GLOBAL.message.printError (json.get ("message", this.response), 3f);
				}
				else if (json.get ("status", this.response) == "success") {
					// send successful message
					_GLOBAL.message.printSuccess("SUCCESS", 3f);
					// save user new data
					User.me.email = this.email.text;
					// Input fields are read when the reply arrives; the new password goes into
					// RUNNING_PASS only when all three were filled, and then they are cleared.
					if (this.pass1.text.Length > 0
						&& this.pass2.text.Length > 0 
						&& this.pass3.text.Length > 0) {
						User.me.RUNNING_PASS = this.pass2.text;
						this.pass1.text = string.Empty;
						this.pass2.text = string.Empty;
						this.pass3.text = string.Empty;
					}
					
				}
			}
		}
	}

	// clear account
	public void resetAccount() {

		// check password
		if (reset_account_password.text != User.me.RUNNING_PASS) {
			// The password is checked locally against RUNNING_PASS before any request is made.
			_GLOBAL.message.printError(labels.wrong_password, 3f);
			return;
		}

		this.postData = new WWWForm ();
		this.postData.AddField ("reset_pass", this.reset_account_password.text);

        this.responseFailed = 0;

        this.response = _GLOBAL.online("resetAccount", _ENV.URL_LOGISTICS, this.postData, MethodInfo.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", .01f, .01f);
		// The waiting dialog stays up until resetAccountWait sees the request finish.
		_GLOBAL.message.startWaiting ();

	}

	private void resetAccountWait(){

		if (this.response.url == string.Empty) // no web call was made
		{
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		} 
		else {
			if (this.response.isDone) {
				_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
				CancelInvoke (MethodInfo.GetCurrentMethod().Name);
				// Closes the dialog opened by resetAccount, whatever the outcome.
				_GLOBAL.message.stopWaiting(); // stop waiting dialog
			}

			if (this.response.isDone && this.response.error != null) {

				if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES) {
					this.responseFailed++;
					this.response = _GLOBAL.online (this.response.url, this.postData);
					this.InvokeRepeating (MethodInfo.GetCurrentMethod().Name, .1f, .1f);
				}
				else {
					// print error and return
					_GLOBAL.message.printError (this.response.error, 3f);
				}
			}
			else if (this.response.isDone && this.response.error == null) {

				if (json.get ("status", this.response) == "error") {
					_GLOBAL.message.printError (json.get ("message", this.response), 3f);
				}
				else if (json.get ("status", this.response) == "success") {
					// show reseted panel
					this.resetedPanel.SetActive(true);
				}
			}
		}

	}

	public void quitTheGame(){
		// Application.Quit is ignored when running inside the Unity editor.
		Application.Quit();
	}

	public void openResetAccount(){
		// Clearing the field first means a password typed earlier is not reused.
		this.reset_account_password.text = string.Empty;
		this.settingsPanel.SetActive(false);
		this.resetPanel.SetActive(true);
	}

	public void cancelResetAccount(){
		this.settingsPanel.SetActive(true);
		this.resetPanel.SetActive(false);
	}

}
