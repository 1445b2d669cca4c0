/*
 * Loads the current partnership season and fills the milestone widgets, the time-left text and a
 * ranked leaderboard. getPartMilestones clears old rows, sends the request without a form and
 * polls getPartMilestonesWait every 0.01 s. The Wait method retries the _GLOBAL.HTTPERROR failure
 * up to _GLOBAL.HTTPERRORTRIES times and builds the screen on success. Created rows are kept in go
 * so the next load can destroy them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class partnership_seasson : MonoBehaviour {
	public GameObject root, spinner, eachLeaderboard;
	public RectTransform parent;
	public Text seasson_ending_text;
	/// <summary>
	/// Needs at least 15 entries, one for each milestone.
	/// </summary>
	public eachMilestone[] milestones;
	
	private WWW response;
	private WWWForm postData;
	private int responseFailed;	
	List<GameObject> go = new List<GameObject>(); 
	
	public void getPartMilestones() {
		spinner.SetActive(true);
		root.SetActive(false);
		// Destroys the previous rows before requesting, so reloading never stacks a second
		// leaderboard.
		clearLeadeboard();
		responseFailed = 0;
		response = _GLOBAL.online("getPartnershipMilestones", _ENV.URL_LOGISTICS, null, System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
	}
	
	private void getPartMilestonesWait() {
		if(response.url == string.Empty) {
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}
		
		if(response.isDone) {
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			spinner.SetActive(false);
			root.SetActive(true);
		}
		
		if(response.isDone && response.error != null) {
			if(response.error == _GLOBAL.HTTPERROR && responseFailed<_GLOBAL.HTTPERRORTRIES) {
				responseFailed ++;
				response = _GLOBAL.online(response.url, null, string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			
			_GLOBAL.message.printError(response.error, 3f);
			
			return;
		} 
		else if(response.isDone && response.error == null) {			
			if(json.get("status", response, string.Empty)=="error") {
				_GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);
			}
			else if(json.get("status", response, string.Empty)=="success") {
				print(json.get("data.session_ending", response, string.Empty));
				
				int partnership_score = int.Parse(json.get("data.partnership.current_score", response, string.Empty));
				// member_claims is read one character per milestone, so it must have at least 15
				// characters.
				string member_claims = json.get("data.member.claims", response, string.Empty);
				// Milestone thresholds are read from this object under the keys "1" to "15".
				string milestoneObj = "{"+json.get("data.milestones", response, string.Empty)+"}";
				
				// Seconds until the season ends: the end time minus _GLOBAL.getTime().
				int timeLeft_Sec = int.Parse(json.get("data.session_ending", response, string.Empty)) - _GLOBAL.getTime();
				
				for(int i = 0; i<15; i++) {
					milestones[i].updateUI(i, partnership_score, int.Parse(json.get((i+1).ToString(), milestoneObj, string.Empty)), member_claims[i].ToString());
				}
				
				leaderboardStore eachLeaderboards = Leaderboards.storeJson(response);
				
				float each_height = 90f;
				float showheight = 0;
				int count = 1;
				
				// Over two days shows whole days, e.g. 200000 gives 2. Over one day shows one day.
				// Over an hour shows whole hours, e.g. 7300 gives 2. Anything less, including zero
				// or negative, shows one hour.
				if(timeLeft_Sec>172800) {
					seasson_ending_text.text = labels.seasson_end_in.Replace("%time%", (timeLeft_Sec/86400)+" "+labels.days);
				} else if(timeLeft_Sec >86400) {
					seasson_ending_text.text = labels.seasson_end_in.Replace("%time%", labels.one_day);
				} else if(timeLeft_Sec>3600) {
					seasson_ending_text.text = labels.seasson_end_in.Replace("%time%", (timeLeft_Sec/3600)+" "+labels.hours);
				} else {
					seasson_ending_text.text = labels.seasson_end_in.Replace("%time%", labels.one_hour);
				}
				
				GameObject eachBoard = null;
				foreach(Leaderboards boards in eachLeaderboards.leaderboard) {
					eachBoard = Instantiate(eachLeaderboard) as GameObject;
					eachBoard.transform.parent = parent;
					// Rank follows the order in which the leaderboard entries arrive, starting at
					// 1.
					eachBoard.GetComponent<eachPartLeaderboard>().updateUI(count++, boards.current_score, boards.id, boards.name);
					eachBoard.GetComponent<RectTransform>().localScale = Vector3.one;
					showheight+=each_height;
					go.Add(eachBoard);
				}
				
				// 90 units per row, so 10 rows make a list 900 tall.
				parent.sizeDelta = new Vector2(parent.sizeDelta.x, (int)showheight);
				parent.localPosition = new Vector3(35f, -5000f, parent.localScale.z);
			}
		}
	}
	
	private void clearLeadeboard() {
		foreach (GameObject g in go) 
		{
			Destroy(g);
		}
		
		go.Clear();
	}
}
