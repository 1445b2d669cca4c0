/*
 * Opens a social page in the browser: the Romanian or Italian page for those languages, and the
 * default page for any other.
 */
using UnityEngine;

public class openFacebook : MonoBehaviour {

	public void goToFacebook () {
		if (selectLang.selected == "ro") {
			Application.OpenURL("https://social.example/haulage-game-ro");
		} else if (selectLang.selected == "it") {
			Application.OpenURL("https://social.example/haulage-game-it");
		} else {
			Application.OpenURL("https://social.example/haulage-game");
		}
	}
}
