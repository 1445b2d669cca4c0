/*
 * Sets the side menu's six entries from labels in Start, each upper-cased; quit shows
 * labels.exit_game.
 */
using UnityEngine;
using UnityEngine.UI;

public class langSideBar : MonoBehaviour {

	public Text leaderboard, settings, contactus, quit, avatars, achievements;

	void Start () {
		leaderboard.text = labels.leaderboard.ToUpper();;
		settings.text = labels.settings.ToUpper();;
		contactus.text = labels.contact_us.ToUpper();;
		quit.text = labels.exit_game.ToUpper();;
		avatars.text = labels.avatars.ToUpper();;
		achievements.text = labels.achievements.ToUpper();;
	}
}
