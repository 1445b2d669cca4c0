/*
 * Fills one row of a conversation list from a private message, showing the other party whichever
 * side sent it, and opens that conversation when the row is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachConversation : MonoBehaviour {

    public Text user;
    public Text message;
    public Text time;
    public Image avatar;
    public GameObject newFrame;

    private int other_id;

    public void updateUI(Store.PM pm){
        // When we sent the message, the row shows the receiver and prefixes our text with the
        // upper-cased "you" label; other_id keeps the other party's id for click.
        if(pm.sender_id == User.me.RUNNING_ID){
            user.text = pm.receiver_name;
            avatar.sprite = Sprites.getAvatar(pm.receiver_avatar);
            other_id = pm.receiver_id;
            message.text = labels.you.ToUpper() + ": " + pm.text;

        }else{
            user.text = pm.sender_name;
            avatar.sprite = Sprites.getAvatar(pm.sender_avatar);
            other_id = pm.sender_id;
            message.text = pm.text;
        }

        //check if conversation is unreaded
        if(pm.readed == 0 && pm.receiver_id == User.me.RUNNING_ID)
        {
            // The flag shows only for unread messages addressed to us, never for ones we sent.
            newFrame.SetActive(true);
        }
        else
        {
            newFrame.SetActive(false);
        }

        time.text = labels.ago_time.Replace("%time%", getTimeAgo(pm.time));
    }//end updateUI


    //identify oldness of post
    public string getTimeAgo(int time)
    {
        string timeText = string.Empty;
        int seconds = _GLOBAL.getTime() - time;

        // The division is done on integers before CeilToInt, so 150 seconds gives 150/60 = 2
        // minutes, 90000 seconds falls in the one day band and 200000 gives 2 days.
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
            timeText = Mathf.CeilToInt(seconds / 3600) + " " + labels.hours;
        }
        else if (seconds < 172800)
        {
            timeText = labels.one_day;
        }
        else
        {
            timeText = Mathf.CeilToInt(seconds / 86400) + " " + labels.days;
        }

        return timeText;
    }
    

    //on PM click -> take us to conversation
    public void click(){
        if (newFrame.activeSelf)
        {
            newFrame.SetActive(false);
        }
        
        // Passes the other party's id, so the same conversation opens whichever side sent the last
        // message.
        FindObjectOfType<PrivateMessages>().getOneConversation(other_id);

    }


}
