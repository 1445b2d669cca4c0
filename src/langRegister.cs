/*
 * Fills the registration form's texts from labels once in Start; the heading and the submit button
 * both show labels.new_account without upper-casing.
 */
using UnityEngine;
using UnityEngine.UI;

public class langRegister : MonoBehaviour {

	public Text register, register_button, username, email, password, password_confirm, already;

	void Start () {
		register.text = labels.new_account;
		register_button.text = labels.new_account;
		username.text = labels.username;
		password.text = labels.password;
		password_confirm.text = labels.password_confirm;
		email.text = labels.email;
		already.text = labels.already_registered;
	}
}
