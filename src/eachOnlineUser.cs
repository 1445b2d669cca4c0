/*
 * Lets an online-user row open that user's profile popup, doing nothing while its position text is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachOnlineUser : MonoBehaviour {

    public Text pos;

    public Text username;
    public Image avatar;

    public int user_id;


	public void openProfile(){
		if(pos.text == string.Empty){
			return;
		}

		Profile.openProfileID = user_id;
		GameObject.Find ("OpenProfile").GetComponent<Ricimi.PopupOpener> ().OpenPopup ();
	}


}
