using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Server requests with their wait-key blocks, the server clock, and the scene's messages.
/// </summary>
public static class _GLOBAL {

	public static messages message { get { return GameObject.FindObjectOfType<messages>(); } }

	// The error a timed-out request gives; callers resend on it up to HTTPERRORTRIES times.
	public static string HTTPERROR = "408 Request Timeout";
	public static int HTTPERRORTRIES = 3;

	static Dictionary<string, WWW> blocks = new Dictionary<string, WWW>();
	static ConditionalWeakTable<WWWForm, WWWForm> signed = new ConditionalWeakTable<WWWForm, WWWForm>();

	public static WWW online(string action, string url, WWWForm form = null, string waitKey = "") {
		return online(url + action, form, waitKey);
	}

	/// <summary>
	/// While a request under the same wait key (with or without "Wait") runs, starts nothing and
	/// returns a WWW with an empty url. The session goes once into each form, so a resend of the
	/// same form does not repeat it.
	/// </summary>
	public static WWW online(string url, WWWForm form = null, string waitKey = "") {
		string key = blockKey(waitKey);
		WWW running;
		if (key != "" && blocks.TryGetValue(key, out running) && !running.isDone)
			return new WWW("");
		if (form == null)
			form = new WWWForm();
		if (User.me != null && !signed.TryGetValue(form, out _)) {
			form.AddField("user_id", User.me.RUNNING_ID);
			form.AddField("token", User.me.RUNNING_TOKEN);
			signed.Add(form, form);
		}
		WWW www = new WWW(url, form);
		if (key != "")
			blocks[key] = www;
		return www;
	}

	public static void removeOnlineBlock(string key) {
		blocks.Remove(blockKey(key));
	}

	static string blockKey(string key) {
		return key != null && key.EndsWith("Wait") ? key.Substring(0, key.Length - 4) : key ?? "";
	}

	public static WWW getNotificationsNr() {
		return online("getNotificationsNr", _ENV.URL_LOGISTICS);
	}

	public static WWW getPMsNr() {
		return online("getPMsNr", _ENV.URL_LOGISTICS);
	}

	public static WWW getLastChatID() {
		return online("getLastChatID", _ENV.URL_LOGISTICS);
	}

	// Server seconds at the last setTime, and the game clock then.
	static int serverTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	static float setAt = 0f;

	public static void setTime(string time) {
		serverTime = int.Parse(time);
		setAt = UnityEngine.Time.time;
	}

	public static int getTime() {
		return serverTime + (int)(UnityEngine.Time.time - setAt);
	}

	/// <summary>
	/// Time left until ts, none once it has passed.
	/// </summary>
	public static Store.Time intToTime(int ts) {
		int left = Mathf.Max(0, ts - getTime());
		return new Store.Time(left / 3600, left / 60 % 60, left % 60);
	}

	public static string getTimeFormat(Store.Time time) {
		return time.hours + ":" + time.minutes + ":" + time.seconds;
	}

	public static string zero(int n) {
		return n.ToString("00");
	}

	public static DateTime toDate(int ts) {
		return DateTimeOffset.FromUnixTimeSeconds(ts).UtcDateTime;
	}
}
