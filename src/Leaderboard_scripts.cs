/*
 * Fetches one page of a ranked leaderboard and builds one row per entry under a parent container.
 * askLeaderboard highlights the chosen tab and loads page 1. getLeaderboard clears old rows, posts
 * type, page and entries, and polls getLeaderboardWait every 0.01 seconds until the response is
 * done. The type, page and block fields carry state between calls, so paging reuses the current
 * type and does nothing while a request is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Reflection;

[System.Serializable]
public class leaderboardStore {
	public List<Leaderboards> leaderboard = new List<Leaderboards>();
}
[System.Serializable]
public class Leaderboards {
	public int id;
	public int user_id;
	public string username;
	public string name;
	public string level;
	public string avatar;
	public int current_score;
	public int seassons_score;
	public float next_level;
	public int money;
	public int reputation;

	/// <summary>
	/// Reads the data.leaderboard part of the response through json.get and parses it with
	/// JsonUtility, which fills fields by name, so the text must hold a leaderboard key for the
	/// list to be filled.
	/// </summary>
	public static leaderboardStore storeJson(WWW response) {
		string temp = json.get ("data.leaderboard", response, "leaderboard");
		return JsonUtility.FromJson<leaderboardStore> (temp);
	}
}
public class Leaderboard : MonoBehaviour {
	public GameObject tab1_active, tab1_inactive, tab2_active, tab2_inactive, tab3_active, tab3_inactive, 
	tab4_active, tab4_inactive, tab5_active, tab5_inactive,
	eachLeaderboard, spinner, nextPageBtn, prevPageBtn;

	public RectTransform parent;
	public int entries;

	private string type;
	private int page;
	private WWW response;
	private List<GameObject> leaderboard_go = new List<GameObject>();
	/// <summary>
	/// True from sending a request until its poll ends, so nextPage and prevPage do nothing in
	/// between.
	/// </summary>
	private bool block;
	public Text pageText;

	public void askLeaderboard(string type) {
		setTabs (type);
		getLeaderboard (type, 1);
	}

	public void getLeaderboard(string type, int page) {
		clear ();
		this.type = type;
		this.page = page;
		pageText.text = labels.page + " " + page;
		parent.gameObject.SetActive (false);
		spinner.SetActive (true);
		WWWForm postData = new WWWForm ();
		postData.AddField ("type", type);
		postData.AddField ("page", page);
		postData.AddField ("entries", entries);
		block = true;
		// The callback name is this method's name plus Wait, giving getLeaderboardWait; renaming
		// either method breaks the match and polling never reaches the handler.
		response = _GLOBAL.online ("getLeaderboard", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name + "Wait");
		InvokeRepeating (MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);
	}
	
	private void getLeaderboardWait() {
		// An empty URL ends polling at once and releases the paging block without building rows.
		if (response.url == string.Empty) {CancelInvoke(MethodInfo.GetCurrentMethod().Name);block = false;return;}
		
		// Here GetCurrentMethod names getLeaderboardWait itself, so CancelInvoke stops its own
		// repeating poll; the spinner swap and unblocking happen for failed and successful
		// responses alike.
		if (response.isDone) {_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);CancelInvoke(MethodInfo.GetCurrentMethod().Name);spinner.SetActive (false);parent.gameObject.SetActive (true);block = false;}
		
		if (response.isDone && response.error != null) {
			_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError(json.get ("message", response, string.Empty), 3);
			} else if (json.get ("status", response, string.Empty) == "success") {
				leaderboardStore temp = Leaderboards.storeJson (response);
				GameObject myEachLeaderboard;
				int x = 0;		
				// Rank of the first row comes from the page the server echoes back: page 3 with 10
				// entries gives 1 + 2 * 10 = 21.
				int pos = 1 + ((int.Parse(json.get ("data.page", response, string.Empty)) - 1) * entries);
				foreach (Leaderboards myL in temp.leaderboard) {
					myEachLeaderboard = (GameObject)Instantiate(eachLeaderboard);
					myEachLeaderboard.transform.parent = parent;
					myEachLeaderboard.GetComponent<eachLeaderboard>().updateUI(myL, json.get ("data.type", response, string.Empty), pos++);
					myEachLeaderboard.GetComponent<RectTransform>().localScale = Vector3.one;

					leaderboard_go.Add (myEachLeaderboard);
					x += 1;
				}

				// After the loop pos is the first rank plus the row count, so pos - x is the first
				// rank and equals 1 only on page 1; nextPage requests page - 1, so its button is
				// hidden there.
				if (pos - x == 1) {
					nextPageBtn.SetActive(false);
				} else {
					nextPageBtn.SetActive(true);
				}
				// A full page means more rows may follow, so the button for prevPage, which
				// requests page + 1, shows only then.
				if (x == entries) {
					prevPageBtn.SetActive(true);
				} else {
					prevPageBtn.SetActive(false);
				}
			}
		}	
	}
	
	public void clear() {		
		foreach (GameObject swap in leaderboard_go) {Destroy(swap);}
		leaderboard_go.Clear ();
	}
	
	void Start () {
		askLeaderboard ("level");
	}

	public void nextPage() {
		if (block)
			return;
		getLeaderboard (this.type, this.page - 1);
	}
	public void prevPage() {
		if (block)
			return;
		getLeaderboard (this.type, this.page + 1);
	}

	/// <summary>
	/// Resets all five tabs to inactive, then activates the one matching type; an unrecognised type
	/// leaves every tab inactive.
	/// </summary>
	public void setTabs(string type) {
		tab1_active.SetActive (false);
		tab1_inactive.SetActive (true);
		
		tab2_active.SetActive (false);
		tab2_inactive.SetActive (true);
		
		tab3_active.SetActive (false);
		tab3_inactive.SetActive (true);
		
		tab4_active.SetActive (false);
		tab4_inactive.SetActive (true);

		tab5_active.SetActive (false);
		tab5_inactive.SetActive (true);
		
		if (type == "level") {
			tab1_active.SetActive (true);
			tab1_inactive.SetActive (false);
		} else if (type == "money") {
			tab2_active.SetActive (true);
			tab2_inactive.SetActive (false);
		} else if (type == "reputation") {
			tab3_active.SetActive (true);
			tab3_inactive.SetActive (false);
		} else if (type == "part-current") {
			tab4_active.SetActive (true);
			tab4_inactive.SetActive (false);
		} else if (type == "part-seassons") {
			tab5_active.SetActive (true);
			tab5_inactive.SetActive (false);
		}
	}

}
