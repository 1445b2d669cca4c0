/*
 * Sets the private-message captions from labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langPrivateMessages : MonoBehaviour {

	public Text title, no_messages, write_message, send;

	void Start () {
		send.text = labels.send;
		write_message.text = labels.write_message;
		// no_messages and title may be left unassigned; Unity's object checks treat missing ones
		// as null and skip them.
		if(no_messages){
			no_messages.text = labels.no_messages;
		}
		if(title!=null){
			title.text = labels.private_messages.ToUpper();;
		}
	}
}
