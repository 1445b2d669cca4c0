/*
 * Shows a countdown panel until release. openPanel fills the localised labels, stores the
 * remaining seconds and fades the panel in. It also starts countdown every second, with the first
 * tick right away. closePanel stops the countdown and fades out, deactivating the object once the
 * 0.2 s fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Ricimi;

public class releasePanel : MonoBehaviour
{
    public CanvasGroup panel;
    public Text message;     
    public Text time;    
    public Text days;    
    public Text hours;    
    public Text minutes;    
    public Text seconds;    
    public Text back;    
    public Text warning;    

    /// <summary>
    /// Seconds left, decreased by one after each tick has been shown.
    /// </summary>
    int remaining = 0;
    #region public methods
    public void openPanel(int remaining)
    {
        message.text = labels.we_start_in;
        days.text = labels.days.ToLower();
        hours.text = labels.hours.ToLower();
        minutes.text = labels.minutes.ToLower();
        seconds.text = labels.seconds.ToLower();
        back.text = labels.back.ToLower();
        warning.text = labels.active_after_release;

        this.remaining = remaining;
        InvokeRepeating("countdown", 0.0f, 1.0f);
        panel.gameObject.SetActive(true);
        StartCoroutine(Utils.FadeIn(panel.GetComponent<CanvasGroup>(), 1f, 0.2f));
    }
    public void closePanel()
    {
        CancelInvoke("countdown");
        // Deactivation waits the same 0.2 s as the fade so the fade stays visible.
        Invoke("closePanelGO", 0.2f);
        StartCoroutine(Utils.FadeOut(panel.GetComponent<CanvasGroup>(), 0f, 0.2f));

    }
    #endregion

    #region private methods
    void closePanelGO()
    {
        panel.gameObject.SetActive(false);
    }
    void countdown()
    {
        // The local days, hours, minutes and seconds shadow the Text fields of the same names
        // here. For example, 90061 seconds splits into 1 day, 1 hour, 1 minute and 1 second.
        int count = remaining;
        int days = Mathf.FloorToInt(count / 86400.0f);
        count -= days * 86400;
        int hours = Mathf.FloorToInt(count / 3600.0f);
        count -= hours * 3600;
        int minutes = Mathf.FloorToInt(count / 60.0f);
        int seconds = count - minutes * 60;

        time.text = days + " - " + _GLOBAL.zero(hours) + ":" + _GLOBAL.zero(minutes) + " :" +  _GLOBAL.zero(seconds);
        remaining--;
    }                          
    #endregion      
}
