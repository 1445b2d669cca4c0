/*
 * Requests recently online players and shows them as a numbered list split under two headings.
 * Start shows a spinner, posts the request and polls printUsersWait every 0.01 seconds. On success
 * that method hides the spinner, adds a first heading, then one row per user, inserting a second
 * heading before the first user last seen more than 15 minutes ago, and finally sizes the parent
 * to fit all headings and rows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Reflection;

public class onlineUsers : MonoBehaviour {
	public GameObject spinner, prefab, prefabTitle, list;
	public RectTransform parent;
	private WWW response;
	
	/// <summary>
	/// Fields match each user's JSON keys; last_online is compared with _GLOBAL.getTime() against a
	/// 15 * 60 threshold.
	/// </summary>
	[System.Serializable]
	public class eachOnline {
        public int last_online;
		public int user_id;
		public string avatar;
		public string username;

		public static eachOnlineStore storeJson(WWW response) {
			string temp = json.get ("data.users", response, "users");
			return JsonUtility.FromJson<eachOnlineStore> (temp);
		}
	}

	[System.Serializable]
	public class eachOnlineStore {
		public List<eachOnline> users = new List<eachOnline>();
	}

	public void Start () {
		spinner.SetActive(true);
		list.gameObject.SetActive (false);

		WWWForm postData = new WWWForm ();
		postData.AddField("print", "1");
		response = _GLOBAL.online ("getOnlinePlayers", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating ("printUsersWait", 0.01f, 0.01f);
	}
	
	void printUsersWait() {
		if (response.url == string.Empty) {CancelInvoke(MethodInfo.GetCurrentMethod().Name);return;}
		
		if (response.isDone) {_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);CancelInvoke(MethodInfo.GetCurrentMethod().Name);}
		
		if (response.isDone && response.error != null) {
			_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
			if (json.get ("status", response, string.Empty) == "error") {
				_GLOBAL.message.printError(json.get ("message", response, string.Empty), 3);
			} else if (json.get ("status", response, string.Empty) == "success") {
				// The spinner is swapped for the list only on a success status; on an error it
				// stays visible.
				spinner.SetActive(false);
				list.gameObject.SetActive (true);

				eachOnlineStore temp = eachOnline.storeJson (response);
				GameObject myEachUser;
				int daRect = 76;
				int x = 0;
				int p = 1;
				// Set once the second heading is added, so that heading appears at most once and
				// every later user sits under it whatever their own time.
				bool old = false;

                myEachUser = (GameObject)Instantiate(prefabTitle);
                myEachUser.transform.parent = parent;
                myEachUser.transform.localScale = Vector3.one;
                myEachUser.GetComponent<eachOnlineUser>().username.text = labels.last_15_mins;
                // Each heading and row adds 76 to the height: two headings and three users give 5
                // * 76 = 380.
                x += daRect;

                foreach (eachOnline myE in temp.users) {

                    if (!old && (_GLOBAL.getTime() - myE.last_online > 15 * 60)) {
                        old = true;
                        myEachUser = (GameObject)Instantiate(prefabTitle);
                        myEachUser.transform.parent = parent;
                        myEachUser.transform.localScale = Vector3.one;
                        myEachUser.GetComponent<eachOnlineUser>().username.text = labels.last_24_hours;
                        x += daRect;
                    }

					myEachUser = (GameObject)Instantiate(prefab);
					myEachUser.transform.parent = parent;
					myEachUser.transform.localScale = Vector3.one;
					// p numbers users from 1 and skips headings.
					myEachUser.GetComponent<eachOnlineUser>().pos.text = (p++).ToString();
					myEachUser.GetComponent<eachOnlineUser>().user_id = myE.user_id;
					myEachUser.GetComponent<eachOnlineUser>().avatar.sprite = Sprites.getAvatar(myE.avatar);
					myEachUser.GetComponent<eachOnlineUser>().username.text = myE.username;
					x += daRect;
				}
				parent.sizeDelta = new Vector2(parent.sizeDelta.x, x);
				parent.localPosition = new Vector3(0, -15000, parent.localScale.z);
			}
		}
	}
}
