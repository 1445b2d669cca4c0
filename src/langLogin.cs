/*
 * Fills the login screen's texts from labels once in Start; the heading and the submit button both
 * show labels.login in its own case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langLogin : MonoBehaviour {

	public Text login, login_button, username, password, create_new, forgot_password, remind_me;

	void Start () {
		login.text = labels.login;
		login_button.text = labels.login;
		username.text = labels.username;
		password.text = labels.password;
		create_new.text = labels.create_new;
		forgot_password.text = labels.forgot_password;
		remind_me.text = labels.remind_me;
	}
}
