/*
 * Shows short success, info and error popups, plus alert, dialog and waiting popups, from prefab
 * openers. Each short popup type keeps one live instance: a new message reuses it, replaces the
 * text and restarts its close timer. The close method cancels the timer, closes the popup and
 * clears the field, so the next message creates a new one. Dialogs are filled in after opening by
 * finding scene objects by name, so those names must exist in the prefabs.
 */
using Ricimi;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class messages : MonoBehaviour {

	public PopupOpener successPrefab;
	public PopupOpener warningPrefab;
	public PopupOpener infoPrefab;
	public PopupOpener alertPopupPrefab;
	public PopupOpener dialogPopupPrefab;
	public PopupOpener dialogMultiplePopupPrefab;
	public PopupOpener waitingPrefab;
	private GameObject successGO;
	private GameObject warningGO;
	private GameObject infoGO;

	public void printSuccess (string message, float time = 3) {
		if (successGO == null) {
			successGO = successPrefab.GetPopup();
		}
		successGO.transform.Find("Top Bar").Find("Text Headline").GetComponent<Text>().text = message;
		// The old timer is cancelled so a new message gets its full display time; closeSuccess
		// cancels its own repeat, so it fires once.
		if (IsInvoking(nameof (closeSuccess)))
			CancelInvoke(nameof (closeSuccess));
		InvokeRepeating("closeSuccess", time, time);
	}

	public void printInfo (string message, float time = 3) {
		if (infoGO == null) {
			infoGO = infoPrefab.GetPopup();
		}
		infoGO.transform.Find("Top Bar").Find("Text Headline").GetComponent<Text>().text = message;
		if (IsInvoking(nameof (closeInfo)))
			CancelInvoke(nameof (closeInfo));
		InvokeRepeating("closeInfo", time, time);
	}

	public void printError (string message, float time = 3) {
		if (warningGO == null) {
			warningGO = warningPrefab.GetPopup();
		}
		// This exact server text is swapped for the localized label, and only the part before the
		// first '|' is shown.
		if (message == "Unknwon Error") {
			message = labels.unknown_error;
		}
		warningGO.transform.Find("Top Bar").Find("Text Headline").GetComponent<Text>().text = message.Split ('|')[0];
		if (IsInvoking(nameof (closeWarning)))
			CancelInvoke(nameof (closeWarning));
		InvokeRepeating("closeWarning", time, time);
	}

	public void printAlertPopup (string title, string message) {
		alertPopupPrefab.OpenPopup();
		GameObject.Find("infoPopupTitle").GetComponent<Text>().text = title;
		GameObject.Find("infoPopupMessage").GetComponent<Text>().text = message;
	}

	public void printDialogPopup (UnityAction action, string title, string message, string okButton) {
		dialogPopupPrefab.OpenPopup();
		GameObject.Find("DialogPopupTitle").GetComponent<Text>().text = title;
		GameObject.Find("DialogPopupMessage").GetComponent<Text>().text = message;
		GameObject.Find("DialogPopupOkButton").GetComponent<Text>().text = okButton;
		// AddListener adds the action to the found button; this method doesn't remove any
		// listener.
		GameObject.Find("OKGeneralDialogPopup").GetComponent<BasicButton>().onClicked.AddListener(action);
	}

	public void printMultipleDialogPopup (UnityAction action1, UnityAction action2, string title, string message, string btn1, string btn2)
	{
		dialogMultiplePopupPrefab.OpenPopup();
		GameObject.Find("DialogPopupTitle").GetComponent<Text>().text = title;
		GameObject.Find("DialogPopupMessage").GetComponent<Text>().text = message;
		GameObject.Find("DialogPopupButton1").GetComponent<Text>().text = btn1;
		GameObject.Find("GeneralDialogPopupBtn1").GetComponent<BasicButton>().onClicked.AddListener(action1);
		GameObject.Find("DialogPopupButton2").GetComponent<Text>().text = btn2;
		GameObject.Find("GeneralDialogPopupBtn2").GetComponent<BasicButton>().onClicked.AddListener(action2);
	}

	public void startWaiting ()
	{
		waitingPrefab.OpenPopup();
	}

	public void stopWaiting ()
	{
		try {
			// Finds the waiting popup by its clone name; if none is open, the exception is
			// swallowed.
			GameObject.Find("GeneralWaitingPopup(Clone)").GetComponent<Popup>().Close();
		} catch (Exception e) { }
	}

	private void closeSuccess () {
		CancelInvoke(nameof (closeSuccess));
		successGO.GetComponent<Popup>().Close();
		successGO = null;
	}

	private void closeInfo () {
		CancelInvoke(nameof (closeInfo));
		infoGO.GetComponent<Popup>().Close();
		infoGO = null;
	}

	private void closeWarning () {
		CancelInvoke(nameof (closeWarning));
		warningGO.GetComponent<Popup>().Close();
		warningGO = null;
	}
}
