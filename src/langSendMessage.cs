/*
 * Sets the send-message dialog's title, username caption and send button from labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langSendMessage : MonoBehaviour {

	public Text title, username, send;

	void Start () {
		send.text = labels.send;
		title.text = labels.send_message.ToUpper();;
		username.text = labels.username;
	}
}
