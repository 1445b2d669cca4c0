/*
 * Sets the notifications window's title from labels, upper-cased, once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langNotifications : MonoBehaviour {

	public Text title;

	void Start () {
		title.text = labels.notifications.ToUpper();;
	}
}
