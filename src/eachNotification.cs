/*
 * Fills one notification row with its text and relative age, and tints the background red while
 * the notification is unread.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachNotification : MonoBehaviour {
   
    public Text text;
    public Text date;
    public Image icon;
    public Image background;

    #region public methods    
    public void updateUI(Notification notification)
    {
        text.text = notification.notification;
        date.text = getTimeAgo(notification.last_update);
        if (notification.read == 0)
        {
            background.color = new Color(0.8f, 0f, 0f, 0.6f);
        }
        if (date.text == "hide")
        {
            date.gameObject.SetActive(false);
        }
    }
    public string getTimeAgo(int time)
    {
        string timeAgo = string.Empty;
        // Timestamps below 1000000 return the marker hide, which updateUI uses to hide the date
        // text.
        if (time < 1000000) { return "hide"; }
        int seconds = _GLOBAL.getTime() - time;
        if (seconds < 3540)
        {
            // seconds / 60 is integer division, so 150 seconds gives 2 before CeilToInt and shows
            // 2 followed by the minutes label.
            timeAgo = Mathf.CeilToInt(seconds / 60) + " " + labels.min;
        }
        else if (seconds < 7200)
        {
            timeAgo = labels.one_hour;
        }
        else if (seconds < 86400)
        {
            timeAgo = Mathf.CeilToInt(seconds / 3600) + " " + labels.hours;
        }
        else if (seconds < 172800)
        {
            // Notifications two days old or more match no branch and keep an empty time text.
            timeAgo = labels.one_day;
        }
        return timeAgo;
    }                              
    #endregion
}
