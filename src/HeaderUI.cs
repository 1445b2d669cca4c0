/*
 * Keeps the top bar in sync with the shared User.me and User.company state: level, money,
 * diamonds, level progress and the clock-point bar. Update calls updateHeader on the first frame
 * where User.me exists, or whenever forceHeaderUpdate is set. updateHeader also starts repeating
 * server polls for messages, notifications and the online count. Each poll stores its request in
 * one slot of autoResponse and starts a matching Wait method that re-checks until the request is
 * done, then cancels itself. Clock changes go through addClock, updateClocks or useClock, which
 * set clockSlideTarget and start useClockVisual to animate the bar. A one-second timer counts down
 * nextClockPoint and grants a clock each hour.
 */
using Ricimi;
using System;
using UnityEngine;
using UnityEngine.UI;

public class HeaderUI : MonoBehaviour {

	public Text level;
	public Text money;
	public Text diamonds;
	public Text tooltipTextMoney;
	public Text tooltipTextDiamonds;
	public Text notificationsNr;
	public Text messagesNr;
	public Text onlineNr;
	public Image clockSlide;
	public Image levelSlide;
	public GameObject tooltipMoney;
	public GameObject tooltipDiamonds;
	public GameObject notifsNone;
	public GameObject notifsAlert;
	public GameObject msgNone;
	public GameObject msgAlert;
	public GameObject root;
	public GameObject mapFizic;
	public GameObject askForEmail;
	public static int nextClockPoint;
	public static bool forceHeaderUpdate;
	public CanvasGroup sidebar;
	/// <summary>
	/// Zero means no clock animation is running; updateHeader only sets the clock bar directly in
	/// that state, and useClockVisual resets it to zero when it finishes.
	/// </summary>
	private float clockSlideTarget = 0;
	private WWW response;
	private WWWForm postData;
	private int responseFailed;
	/// <summary>
	/// Slot 0 holds the notification request, slot 1 the private-message request and slot 2 the
	/// online-players request.
	/// </summary>
	private WWW[] autoResponse = new WWW[3];
	/// <summary>
	/// int.MinValue means no earlier value has been seen yet, so the first updateHeader records the
	/// amounts without showing a change tooltip.
	/// </summary>
	private int oldMoney = int.MinValue;
	private int oldDiamonds = int.MinValue;
	private bool openedSideBar;

	public void updateHeader () {
		try {
			// update normal header stats
			level.text = "LV " + User.me.level;
			money.text = shortNr(User.company.money);
			diamonds.text = shortNr(User.me.diamonds);
			// Skipped while an animation is running, so a header refresh doesn't jump the bar
			// ahead of useClockVisual.
			if (clockSlideTarget == 0) {
				clockSlide.fillAmount = getClockLength(User.me.clock);
			}
			// This gives current_score / next_level; for example, a score of 30 toward 120 fills a
			// quarter of the bar.
			levelSlide.fillAmount = ((float)1 / (float)User.me.next_level) * (float)User.me.current_score;

			// update money (performs tooltip when money has changed)
			if (oldMoney != User.company.money && oldMoney > int.MinValue) {
				// Shows the change since the last refresh; for example, 1200 to 1500 shows "+300"
				// in green, and a drop shows the negative number in red.
				int value = User.company.money - oldMoney;
				if (value > 0) {
					tooltipTextMoney.text = "+" + value.ToString("N0");
					tooltipTextMoney.color = Color.green;
				} else {
					tooltipTextMoney.text = value.ToString("N0");
					tooltipTextMoney.color = Color.red;
				}
				tooltipMoney.gameObject.SetActive(true);
				StartCoroutine(Utils.FadeIn (tooltipMoney.GetComponent<CanvasGroup>(), 1.0f, 0.2f));
				// After two seconds closeMoneyTooltip fades the tooltip out, and then it is
				// disabled 0.2 seconds later.
				Invoke("closeMoneyTooltip", 2);
			}
			oldMoney = User.company.money;
			// update diamonds (performs tooltip when diamonds have changed)
			if (oldDiamonds != User.me.diamonds && oldDiamonds > int.MinValue) {
				int value = User.me.diamonds - oldDiamonds;
				if (value > 0) {
					tooltipTextDiamonds.text = "+" + value.ToString("N0");
					tooltipTextDiamonds.color = Color.green;
				} else {
					tooltipTextDiamonds.text = value.ToString("N0");
					tooltipTextDiamonds.color = Color.red;
				}
				tooltipDiamonds.gameObject.SetActive(true);
				StartCoroutine(Utils.FadeIn (tooltipDiamonds.GetComponent<CanvasGroup>(), 1.0f, 0.2f));
				Invoke("closeDiamondsTooltip", 2);
			}
			oldDiamonds = User.me.diamonds;
			
			// start online checking with intervals
			if (!IsInvoking("checkNewPMs")) {
				// The IsInvoking guards keep repeated updateHeader calls from stacking duplicate
				// polls; messages are polled every 20 s, notifications every 18 s and online users
				// every 70 s.
				InvokeRepeating("checkNewPMs", 0.1f, 20);
			}
			if (!IsInvoking("checkNewNotifications")) {
				InvokeRepeating("checkNewNotifications", 0.25f, 18);
			}
			if (!IsInvoking("checkOnlineUsers")) {
				InvokeRepeating("checkOnlineUsers", 1f, 70);
			}
			// The preference defaults to 1, so chat runs unless it was turned off.
			if (PlayerPrefs.GetInt ("activeChat", 1) == 1) {
				FindObjectOfType<smallChat>().startChat();
			} else {
				FindObjectOfType<smallChat>().stopChat();
			}
			
			// check last update
			if (loginLogic.shouldUpdate == true) {
				loginLogic.shouldUpdate = false;
				_GLOBAL.message.printDialogPopup(loginLogic.goToStore, labels.too_old_version, labels.you_should_upgrade, "OK");
			}
			
			// Users without an "@" in their email are prompted 30 s later, but only once they have
			// scored; the guard stops multiple prompts from queuing.
			if (!User.me.email.Contains("@") && !IsInvoking("printAskForEmail") && User.me.current_score > 0) {
				Invoke("printAskForEmail", 30);
			}
			
			// check the last tutorial index to see if user passed the money point
			if (User.me.tutorial == 0 && Tutorial.lastIndex == 0 && User.company.company_name != null && User.company.money > 50000) {
				Tutorial.getTutorial(0);
			}

			// The header is shown again only when the map view isn't active.
			if (!root.activeSelf && !mapFizic.activeSelf) {
				root.SetActive(true);
			}
		} catch (Exception e) {
			// Any failure while reading user data hides the whole header instead of leaving
			// partial values on screen.
			root.SetActive(false);
		}
	}

	private void printAskForEmail () {
		if (!User.me.email.Contains("@")) {
			GameObject go = Instantiate (askForEmail) as GameObject;
			// The prompt is placed under the scene's NewPanel, with its scale reset and a width of
			// 2800.
			go.transform.parent = GameObject.Find("NewPanel").GetComponent<RectTransform>();
			go.GetComponent<RectTransform>().localScale = Vector3.one;
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(2800, 0);
		}
	}

	public void addClock (int nr) {
		// The total may go past 10, but the bar is capped at full by getClockLength.
		User.me.clock += nr;
		clockSlideTarget = getClockLength(User.me.clock);
		try {
			// At 10 or more clocks, any open clock-purchase panel is closed; if no panel is open,
			// the exception is swallowed.
			if (User.me.clock >= 10) {
				FindObjectOfType<ClockPointsPanel>().GetComponent<Popup>().Close();
			}
		} catch (Exception e) { }
		if (!IsInvoking("useClockVisual")) {
			InvokeRepeating("useClockVisual", 0.01f, 0.01f);
		}
	}

	public void updateClocks (int nr) {
		User.me.clock = nr;
		clockSlideTarget = getClockLength(User.me.clock);
		if (!IsInvoking("useClockVisual")) {
			InvokeRepeating("useClockVisual", 0.01f, 0.01f);
		}
	}

	/// <summary>
	/// Returns false and changes nothing when the user has fewer clocks than requested.
	/// </summary>
	public bool useClock (int nr) {
		if (User.me.clock >= nr) {
			User.me.clock -= nr;
			clockSlideTarget = getClockLength(User.me.clock);
			if (!IsInvoking("useClockVisual")) {
				InvokeRepeating("useClockVisual", 0.01f, 0.01f);
			}
			return true;
		} else {
			return false;
		}
	}

	public void buyClockPoints (int clocks) {
		postData = new WWWForm();
		postData.AddField("clocks", clocks);
		// Resets the retry counter that buyClockPointsWait checks, then polls every 0.01 s while
		// the waiting popup is shown.
		responseFailed = 0;
		response = _GLOBAL.online("buyClockPoints", _ENV.URL_LOGISTICS, postData, nameof (buyClockPointsWait));
		InvokeRepeating(nameof (buyClockPointsWait), 0.01f, 0.01f);
		_GLOBAL.message.startWaiting();
	}

	public void checkOnlineUsers () {
		autoResponse[2] = _GLOBAL.online("getOnlinePlayers", _ENV.URL_LOGISTICS, null, string.Empty);
		// The answer is checked every 0.3 s; checkOnlineUsersWait cancels this once the request is
		// done.
		InvokeRepeating ("checkOnlineUsersWait", 0.3f, 0.3f);
	}

	public void checkOnlineUsersWait () {
		if (autoResponse[2].isDone) {
			try {
				// A count that isn't a number, or that is zero or less, goes to the catch and
				// shows "--- ONLINE".
				int message = int.Parse(autoResponse[2].text);
				if (message > 0) {
					onlineNr.text = autoResponse[2].text + " ONLINE";
				} else {
					throw new Exception();
				}
			} catch (Exception e) {
				onlineNr.text = "--- ONLINE";
			}
			CancelInvoke("checkOnlineUsersWait");
		}
	}

	public void checkNewNotifications () {
		autoResponse[0] = _GLOBAL.getNotificationsNr();
		InvokeRepeating ("checkNewNotificationsWait", 0.4f, 0.4f);
	}

	public void checkNewNotificationsWait () {
		if (autoResponse[0].isDone) {
			try {
				int message = int.Parse(autoResponse[0].text);
				if (message > 0) {
					notifsNone.SetActive(false);
					notifsAlert.SetActive(true);
					notificationsNr.text = autoResponse[0].text;
					// A positive notification count also starts the update dispatcher.
					FindObjectOfType<updateDispatcher>().startUpdate();
				} else {
					throw new Exception();
				}
			} catch (Exception e) {
				notifsNone.SetActive(true);
				notifsAlert.SetActive(false);
			}
			CancelInvoke("checkNewNotificationsWait");
		}
	}

	public void checkNewPMs () {
		autoResponse[1] = _GLOBAL.getPMsNr();
		InvokeRepeating ("checkNewPMsWait", 0.4f, 0.4f);
	}

	public void checkNewPMsWait () {
		if (autoResponse[1].isDone) {
			try {
				int message = int.Parse(autoResponse[1].text);
				if (message > 0) {
					msgNone.SetActive(false);
					msgAlert.SetActive(true);
					messagesNr.text = autoResponse[1].text;
				} else {
					throw new Exception();
				}
			} catch (Exception e) {
				msgNone.SetActive(true);
				msgAlert.SetActive(false);
			}
			CancelInvoke("checkNewPMsWait");
		}
	}

	public void hidePmAlert () {
		msgNone.SetActive(true);
		msgAlert.SetActive(false);
	}

	public void hideNotifAlert () {
		notifsNone.SetActive(true);
		notifsAlert.SetActive(false);
	}

	public void refreshClockTimer () {
		DateTime txtDate = _GLOBAL.toDate (_GLOBAL.getTime ());
		// Gives the seconds until the next full hour; for example, at 14:45:20 it is 3600 - (2700
		// + 20) = 880.
		nextClockPoint = 3600 - (txtDate.Minute*60 + txtDate.Second);
	}

	public void askForTicket () {
		FindObjectOfType<messages>().printDialogPopup(openTicketPage, labels.contact_us, labels.contact_us_text, labels.ok);
	}

	public void openTicketPage () {
		Application.OpenURL("https://helpdesk.example/support/tickets/new");
	}

	public void Quit () {
		Application.Quit();
	}

	public void toggleSideBar () {
		if (openedSideBar == true) {
			Invoke("closeSideBar", 0.2f);
			StartCoroutine(Utils.FadeOut (sidebar.GetComponent<CanvasGroup>(), 0.0f, 0.1f));
		} else {
			sidebar.gameObject.SetActive(true);
			StartCoroutine(Utils.FadeIn (sidebar.GetComponent<CanvasGroup>(), 1.0f, 0.1f));
		}
		// The flag flips at once, while the hide itself waits 0.2 s for the fade.
		openedSideBar = !openedSideBar;
	}

	public void pressCloseSideBar () {
		Invoke("closeSideBar", 0.2f);
		StartCoroutine(Utils.FadeOut (sidebar.GetComponent<CanvasGroup>(), 0.0f, 0.1f));
		openedSideBar = false;
	}

	private void closeSideBar () {
		sidebar.gameObject.SetActive(false);
	}

	private void closeMoneyTooltip () {
		StartCoroutine(Utils.FadeOut (tooltipMoney.GetComponent<CanvasGroup>(), 0.0f, 0.2f));
		Invoke("disableMoneyTooltip", 0.2f);
	}

	private void closeDiamondsTooltip () {
		StartCoroutine(Utils.FadeOut (tooltipDiamonds.GetComponent<CanvasGroup>(), 0.0f, 0.2f));
		Invoke("disableDiamondsTooltip", 0.2f);
	}

	private void disableMoneyTooltip () {
		tooltipMoney.gameObject.SetActive(false);
	}

	private void disableDiamondsTooltip () {
		tooltipDiamonds.gameObject.SetActive(false);
	}

	private void useClockVisual () {
		// Each step moves the bar part of the way toward the target. Within 0.01 of the target it
		// stops, clears the target and refreshes the header, which then sets the exact value.
		clockSlide.fillAmount = Mathf.Lerp(clockSlide.fillAmount, clockSlideTarget, 3 * Time.deltaTime);
		if (Mathf.Abs (clockSlide.fillAmount - clockSlideTarget) < 0.01) {
			CancelInvoke(nameof (useClockVisual));
			clockSlideTarget = 0;
			UI.updateHeader();
		}
	}

	private float getClockLength (int clock) {
		// Each clock is 0.099 of the bar, so 4 clocks give 0.396 and 10 give 0.99; the result is
		// clamped to the range 0 to 1.
		float value = (float)clock * 0.099f;
		if (value > 1)
			value = 1;
		if (value < 0)
			value = 0;
		return value;
	}

	private void buyClockPointsWait () {
		// if the request has no url there is nothing to wait for
		// cancel invoke
		if (response.url == string.Empty) {
			CancelInvoke(nameof (buyClockPointsWait));
			_GLOBAL.message.stopWaiting();
			return;
		}

		// if the response is done then clear blockage data no matter what
		if (response.isDone) {
			_GLOBAL.removeOnlineBlock(nameof (buyClockPointsWait));
			CancelInvoke(nameof (buyClockPointsWait));
			_GLOBAL.message.stopWaiting();
		}

		// on a connection error retry a limited number of times, otherwise output the result here
		if (response.isDone && response.error != null) {
			// HTTPERROR failures are retried until HTTPERRORTRIES is reached, polling every 0.1 s;
			// any other error, or the last failed try, is shown for 3 s.
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, postData, string.Empty);
				InvokeRepeating(nameof (buyClockPointsWait), 0.1f, 0.1f);
			} else {
				_GLOBAL.message.printError(response.error, 3f);
			}
		}
		else if (response.isDone && response.error == null) {
			if (json.get("status", response, string.Empty, false) == "error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty, false));
			} else if (json.get("status", response, string.Empty, false) == "success") {
				// On success, the diamonds spent are taken away and the clocks bought are added;
				// addClock animates the bar, and updateHeader shows the diamond-change tooltip.
				User.me.diamonds -= int.Parse (json.get("data.diamonds_used", response, string.Empty, false));
				addClock (int.Parse (json.get("data.clocks", response, string.Empty, false)));
				updateHeader ();
			}
		}
	}

	private void Start () {
		InvokeRepeating ("analyzeNextPoint", 1, 1);
	}

	private void analyzeNextPoint () {
		// A value below 1 (at startup, or after the hour rolls over) is re-synced from server
		// time; otherwise it counts down one per second.
		if (nextClockPoint < 1) {
			refreshClockTimer ();
		} else {
			nextClockPoint --;
		}
		if (nextClockPoint == 0) {
			nextClockPoint = 3600;
			// The hourly free clock is given only while the user has fewer than 10.
			if (User.me.clock < 10) {
				addClock (1);
			}
		}
	}

	private string shortNr (int nr) {
		string retu;
		// For example, 999 shows as "999", 15400 as "15.4 K" and 2500000 as "2.5 M", with the
		// decimal separator of the current culture.
		if (nr < 1000) {
			retu = nr.ToString();
		} else if (nr < 1000000) {
			// for the thousands
			float a = (float)nr / 1000;
			retu = a.ToString("N1") + " K";
		} else {
			// for the millions
			float a = (float)nr / 1000000;
			retu = a.ToString("N1") + " M";
		}
		return retu;
	}

	private bool firstUpdate;

	void Update () {
		// firstUpdate makes the automatic refresh happen once; other scripts set forceHeaderUpdate
		// to ask for another, and it is cleared here.
		if (forceHeaderUpdate || (!firstUpdate && User.me != null)) {
			firstUpdate = true;
			forceHeaderUpdate = false;
			updateHeader ();
		}
	}
}
