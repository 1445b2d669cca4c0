/*
 * Return or keypad Enter submits the form, and login goes first when both references are set.
 */
using UnityEngine;

public class sendEnter : MonoBehaviour {

	public loginLogic login;
	public registerLogic register;

	private void Update () {
		if (Input.GetKeyDown(KeyCode.Return)
			|| Input.GetKeyDown(KeyCode.KeypadEnter)) {
			if (login != null) {
				login.sendLogin();
			} else if (register != null) {
				register.sendRegister();
			}
		}
	}
}
