/*
 * Sets the settings panel's captions from labels once in Start. Section headings and buttons are
 * upper-cased with the current culture's rules, while the reset prompt, its explanation and the
 * password field keep their own case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langSettingsPanel : MonoBehaviour {

	public Text title, sound, music, notifications, email, current_pass, new_pass, confirm_pass, save, reset_account, reset_account2
	, keep_account, want_reset, want_reset_info, password, reseted_account, exit_game;

	void Start () {
		title.text = labels.settings.ToUpper();;
		sound.text = labels.sounds.ToUpper();;
		music.text = labels.music.ToUpper();;
		notifications.text = labels.notifications.ToUpper();;
		email.text = labels.email.ToUpper();;
		current_pass.text = labels.current_password.ToUpper();;
		new_pass.text = labels.new_password.ToUpper();;
		confirm_pass.text = labels.confirm_password.ToUpper();;
		save.text = labels.save.ToUpper();;
		// Both reset buttons receive the same upper-cased labels.reset_account.
		reset_account.text = labels.reset_account.ToUpper();;
		reset_account2.text = labels.reset_account.ToUpper();;
		keep_account.text = labels.keep_account.ToUpper();;
		want_reset.text = labels.reset_account_title;
		want_reset_info.text = labels.reset_account_info;
		password.text = labels.password;
		reseted_account.text = labels.reseted_account;
		exit_game.text = labels.exit_game;
	}
}
