/*
 * Shows a countdown, refreshed every 0.1 s, to the end of the current six-hour block of the local
 * day (06:00, 12:00, 18:00 or midnight), based on server time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class timeToRedeem : MonoBehaviour {
    
	public Text label;
	private int diference;
    private int newH;
    private int newM;
    private int newS;
	private int wave1 = 21600;
	private int wave2 = 43200;
	private int wave3 = 64800;
	private int wave4 = 86400;
    
	private void Start()
    {
        InvokeRepeating("updateLabel", 0, 0.1f);
    }
	
	private void updateLabel()
    {
		DateTime time = UnixTimeStampToDateTime(_GLOBAL.getTime());
		// Gives the seconds left until that block ends; for example, 13:20:05 is 48005 s into the
		// day, so 64800 - 48005 = 16795, shown as 04:39:55.
		if (time.Hour >= 0 && time.Hour < 6) {
		    diference = wave1 - ((time.Hour * 3600)+(time.Minute*60+time.Second));
		}
		if (time.Hour >= 6 && time.Hour < 12) {
		    diference = wave2 - ((time.Hour * 3600)+(time.Minute*60+time.Second));
		}
		if (time.Hour >= 12 && time.Hour < 18) {
		    diference = wave3 - ((time.Hour * 3600)+(time.Minute*60+time.Second));
		}
		if (time.Hour >= 18 && time.Hour < 24) {
		    diference = wave4 - ((time.Hour * 3600)+(time.Minute*60+time.Second));
		}
		
        newH = Mathf.FloorToInt(diference / 3600f);
        diference -= newH * 3600;
        newM = Mathf.FloorToInt(diference / 60f);
        newS = diference - newM * 60;
        label.text = labels.more_available_after + zero(newH) + ":" + zero(newM) + ":" + zero(newS);
    }

	private DateTime UnixTimeStampToDateTime( double unixTimeStamp )
{
    // Unix timestamp is seconds past epoch
    DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0, System.DateTimeKind.Utc);
    // Server time is treated as Unix seconds and converted to local time, so the blocks follow the
    // device's time zone.
    dtDateTime = dtDateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
    return dtDateTime;
}

	
	/// <summary>
	/// Pads single digits, so 7 becomes "07".
	/// </summary>
	private string zero (int z) {
		if (z < 10)
			return "0" + z;
		return z.ToString();
	}
}
