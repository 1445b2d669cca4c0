/*
 * Fills one money transaction row with its reason, relative age, the balance before and after, and
 * the signed amount, coloured red for losses and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachTransaction : MonoBehaviour {

    public Text reason;
    public Text date;
    public Text before;
    public Text actual;
    public Text after;
    public Image icon;

    #region public methods
    public void updateUI(MoneyTransaction trans)
    {

        reason.text = trans.action;
        date.text = getTimeAgo(trans.date);
        before.text = labels.before + "\n" + trans.before_transaction.ToString("N0") + " " + labels.currency;
        after.text = labels.after + "\n" + trans.after_transaction.ToString("N0") + " " + labels.currency;     
        // N0 keeps the minus sign of negative amounts, so only non-negative amounts get a plus;
        // zero shows as +0.
        actual.text = trans.money_transaction < 0 ? trans.money_transaction.ToString("N0") + " " + labels.currency : "+" + trans.money_transaction.ToString("N0") + " " + labels.currency;
        if (trans.money_transaction < 0)
        {
            // Only negative amounts turn red, so a zero amount is coloured green.
            icon.color = Color.red;
            actual.color = Color.red;
        }
        else
        {
            icon.color = Color.green;
            actual.color = Color.green;
        }
    }
    /// <summary>
    /// Uses the same bands as the notification row plus a days band up to 31 days: 300000 seconds
    /// gives 300000 / 86400 = 3 days after integer division.
    /// </summary>
    public string getTimeAgo(int time)
    {
        string timeAgo = string.Empty;
        // There is no hide marker here, so every timestamp is measured against the current time.
        int seconds = _GLOBAL.getTime() - time;
        if (seconds < 3540)
        {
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
            timeAgo = labels.one_day;
        }
        else if (seconds < 2678400)
        {
            timeAgo = Mathf.CeilToInt(seconds / 86400) + " " + labels.days;
        }
        return timeAgo;
    }                          
    #endregion
}
