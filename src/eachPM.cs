/*
 * Fills one message bubble from either a private message or a chat message, and opens the sender's
 * profile when pressed. updateUIChat also records the message id in Chat.lastChatID and copies the
 * text into the small chat preview, so each rendered chat message updates shared state.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachPM : MonoBehaviour {

    public Text user;
    public Text message;
    public Text time;
    public Image avatar;
    
    public int user_id;

    public GameObject newFlag;

    public GameObject premium;

    public void updateUI(Store.PM pm){
        user_id = pm.sender_id;
        time.text = labels.ago_time.Replace("%time%", getTimeAgo(pm.time));
        message.text = pm.text;
        
        premium.SetActive(false);

        //if user unread PM
        if(pm.readed == 0 && pm.receiver_id == User.me.RUNNING_ID){
            newFlag.SetActive(true);

            // The name is pushed right by leading spaces only while newFlag is shown.
            user.text = "               "+pm.sender_name;
            avatar.sprite = Sprites.getAvatar(pm.sender_avatar);
        }else{
            newFlag.SetActive(false);

            user.text = pm.sender_name;
            avatar.sprite = Sprites.getAvatar(pm.sender_avatar);
        }
    }


    public void updateUIChat(Store.ChatMsg msg)
    {
        user_id = msg.user_id;
        message.text = msg.message;
        time.text = labels.ago_time.Replace("%time%", getTimeAgo(msg.date));

        user.text = msg.user;
        newFlag.SetActive(false);
        avatar.sprite = Sprites.getAvatar(msg.avatar);


        // Chat sorts messages by ascending id before rendering them, so after a batch this holds
        // the highest id, which the auto-refresh compares with the server's latest id.
        Chat.lastChatID = msg.id;

        premium.SetActive((msg.premium == 1) ? true : false );

        // Needs a smallChat in the scene; the preview ends up showing the most recently rendered
        // message.
        FindObjectOfType<smallChat>().lastMsgText.text = msg.user + ": " + msg.message;
    }


    public void OpenProfile()
    {
        Profile.openProfileID = user_id;
        GameObject.Find("OpenProfile").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }


    //identify oldness of post
    public string getTimeAgo(int time)
    {
        string timeText = string.Empty;
        int seconds = _GLOBAL.getTime() - time;

        // Same bands as the conversation list: 4000 seconds gives one hour, 7300 gives 7300/3600 =
        // 2 hours.
        if (seconds < 80)
        {
            timeText = labels.one_minute;
        }
        else if (seconds < 3540)
        {
            timeText = Mathf.CeilToInt(seconds / 60) + " " + labels.minutes;
        }
        else if (seconds < 7200)
        {
            timeText = labels.one_hour;
        }
        else if (seconds < 86400)
        {
            timeText = Mathf.CeilToInt(seconds / 3600) + " "+labels.hours;
        }
        else if (seconds < 172800)
        {
            timeText = labels.one_day;
        }
        else
        {
            timeText = Mathf.CeilToInt(seconds / 86400) + " "+labels.days;
        }

        return timeText;
    }


}
