/*
 * Shows one member on a partnership profile; a tap sets Profile.openProfileID and opens the popup
 * on the "OpenProfile" object.
 */
using UnityEngine;
using UnityEngine.UI;
using Ricimi;

public class eachProfileMember : MonoBehaviour {
    public int user_id;
    public Text username;
    public Text nickname;
    public Image avatar;
    public void updateUI(int user_id, string username, string avatar, string nickname)
    {
        this.user_id = user_id;
        this.username.text = username;
        this.nickname.text = nickname;
        this.avatar.sprite = Sprites.getAvatar(avatar);
    }

    public void OpenProfile()
    {
        Profile.openProfileID = user_id;
        GameObject.Find("OpenProfile").GetComponent<PopupOpener>().OpenPopup();
    }
}
