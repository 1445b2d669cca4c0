/*
 * Sets the transports panel's empty-list message from labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langTransportsPanel : MonoBehaviour {

	public Text no_transports;

	void Start () {
		no_transports.text = labels.no_transports_here;
	}
}
