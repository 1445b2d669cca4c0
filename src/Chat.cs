using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using System;

/// <summary>
/// Chat window: loads the latest 30 messages of the stored channel, then polls for newer ones every
/// 5 seconds. Every request shares the single response field and is polled with InvokeRepeating.
/// </summary>
public class Chat : MonoBehaviour {

    //sizes
    private int scroll_rect_size_pm = 0;
    /// <summary>
    /// Vertical space each message adds to the scroll content, so the content height is this times
    /// the number of messages shown.
    /// </summary>
    private int distance_each_pm = 140;

	private WWWForm postData;
	private int responseFailed;
	private WWW response;
	private WWW autoRefresh;

	//loader
	public GameObject spinner;
	public Dropdown dropdown;

    //Chat window
    public GameObject messagePrefab;
    public GameObject messageReversePrefab;
    public RectTransform parent;
    public InputField message_replay;
    public GameObject replaySpinner;
    public GameObject replayButton;

    //last chat id
    public static int lastChatID = 0;

    //avoid dropdown to refresh chat
    private bool blockChangeChannel;

	//newly created object
	private GameObject temp;

    private List<GameObject> messages_go = new List<GameObject>();

	//Get the latest messages
	public void getChat(){
		//change channel
		int channel = 0;
		// Channels are offered only when the auth URL differs from this one. Otherwise the channel
		// stays 0 and the dropdown is hidden.
		if(_ENV.URL_AUTH != "https://ro.gameserver.example/auth/1.0/public"){
			//no need to load an ajax request for channel, just for last chat received
			channel = PlayerPrefs.GetInt ("chatChannel", 0);
			dropdown.gameObject.SetActive (true);
		}else{
			dropdown.gameObject.SetActive (false);
		}


		// Setting dropdown.value fires its change event, which would run changeChannel and reopen
		// the chat. The flag makes changeChannel skip that one call, and it is raised only when
		// the value really changes.
		if(dropdown.value != channel){
			blockChangeChannel = true;
		}
		dropdown.value = channel;

		//load animation screen
		spinner.SetActive (true);

		//add post data
		postData = new WWWForm ();
		postData.AddField ("limit", 30);
		postData.AddField ("channel", channel);

		//set response
		responseFailed = 0;
		// The callback name must match the polled method, because removeOnlineBlock later releases
		// the block under that same name.
		response = _GLOBAL.online ("getChat", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name+ "Wait", 0.01f, 0.01f);
	}

	//what to do after response from request (Checking the query for the responses)
	void getChatWait()
	{
		// An empty URL means no request was started, so polling stops.
		if (response.url == string.Empty)
		{
			CancelInvoke(MethodBase.GetCurrentMethod().Name);
			return;
		}

		//response done
		if(response.isDone){

            //done checking response, end here
            CancelInvoke(MethodBase.GetCurrentMethod().Name);

			//loader
			spinner.SetActive (false);

			//all done - free our query for other uses
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);
		}

		//we have a response and it had an error
		if (response.isDone && response.error != null) {
			//frustration, one more try
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				// A retry reuses the same URL and form. Returning here keeps the error from
				// printing until the tries run out.
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3);
		}


		//we have a response and no errors - success
		if (response.isDone && response.error == null) {

			//server returned back the error for whatever reason - print it
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError (json.get ("message", response), 3);
			}

			//server returned back the success for whatever reason -  and print it
			if(json.get("status", response) == "success"){
                Store.chatCollectionStore chatCollection = Store.ChatMsg.storeJson(response);

                //order pm
                chatCollection.chat.Sort(delegate (Store.ChatMsg d1, Store.ChatMsg d2) {
                    // Ascending id order adds the oldest message first. storePM sets
                    // Chat.lastChatID for each message, so the last one added leaves the highest
                    // id.
                    return d1.id.CompareTo(d2.id);
                });

                //show messages
                foreach (Store.ChatMsg cm in chatCollection.chat)
                {
                    storePM(cm);
                    scroll_rect_size_pm += distance_each_pm;
                }


                // Example: 30 messages give a height of 4200 and y = 4200/2 - 375 = 1725.
                parent.sizeDelta = new Vector2(parent.sizeDelta.x, scroll_rect_size_pm);
                parent.localPosition = new Vector3(-70, (scroll_rect_size_pm/2)-375, parent.localScale.z);

                //check to update in some time
                if (!IsInvoking("checkNewChatMessages"))
                {
                    // Started once. Later fetches of new messages run getChatWait again but do not
                    // add a second loop.
                    InvokeRepeating("checkNewChatMessages", 5.0f, 5.0f);
                }



			}//end if success
		}//end if we have isDone without errors

	}//end getChatWait



	public void checkNewChatMessages(){
		// Asks the server for the newest chat id. The result is read in checkNewChatMessagesWait.
		autoRefresh = _GLOBAL.getLastChatID ();
		InvokeRepeating ("checkNewChatMessagesWait", 0.3f, 0.3f);
	}

	//Check to see if there are any messages at this moment (by the get ID response)
	public void checkNewChatMessagesWait(){

		if (autoRefresh.isDone) {

			try{
                //any new messages
				if(Chat.lastChatID < int.Parse(autoRefresh.text)){
					//call for new chat messages
					getNewMessages();
				}
			}catch(Exception){
			}

			// Polling stops once the id request is done, whether or not it parsed.
			CancelInvoke ("checkNewChatMessagesWait");
		}

	}

    //Request data for new messages
	public void getNewMessages()
	{
        //check data for the channel
        int channel = 0;
        if (_ENV.URL_AUTH != "https://ro.gameserver.example/auth/1.0/public")
        {
            channel = PlayerPrefs.GetInt("chatChannel", 0);
        }

        //another request is still using the shared response, try on the next check
        if (IsInvoking("sendReplayWait") || IsInvoking("getChatWait"))
        {
            return;
        }

        postData = new WWWForm ();
        // Requests only messages newer than the last one shown, with no limit field, unlike
        // getChat.
        postData.AddField ("from_id", Chat.lastChatID);
		postData.AddField ("channel", channel);
        responseFailed = 0;
        response = _GLOBAL.online("getChat", _ENV.URL_LOGISTICS, postData, "getChatWait");
        InvokeRepeating("getChatWait", 0.01f, 0.01f);
	}


	//Functionality for dropdown if it changes value (Reloads the chat when you change channels)
	public void changeChannel(){

		if(blockChangeChannel){
			blockChangeChannel = false;
			return;
		}

		PlayerPrefs.SetInt ("chatChannel", dropdown.value);
		// The chat popup is reopened before this window is destroyed, so the new instance loads
		// the chosen channel in Start.
		GameObject.Find ("ChatLastMessage").GetComponent<Ricimi.PopupOpener> ().OpenPopup ();

		closeChat ();
	}


	public void closeChat(){
		// Releases the block under getChatWait's name so a later instance can request again.
		_GLOBAL.removeOnlineBlock (nameof (getChatWait));
		Destroy (gameObject);
	}



	//Make a submission of a replay message
	public void sendReplay(){
		//check data for the channel
		int channel = 0;
		if(_ENV.URL_AUTH != "https://ro.gameserver.example/auth/1.0/public"){
			channel = PlayerPrefs.GetInt ("chatChannel", 0);
		}

		postData = new WWWForm ();
		postData.AddField ("message", message_replay.text);
		postData.AddField ("channel", channel);

		responseFailed = 0;
		response = _GLOBAL.online ("sendChat", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name+ "Wait", 0.01f, 0.01f);

		//spinner for loading
		replaySpinner.SetActive(true);
		replayButton.SetActive(false);
	}

	void sendReplayWait(){
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}

		//response done
		if(response.isDone){

			//all done - free our query for other uses
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);

			//done checking response, end here
			CancelInvoke(MethodBase.GetCurrentMethod().Name);

			replaySpinner.SetActive(false);
			replayButton.SetActive(true);
		}

		//we have a response and it had an error
		if (response.isDone && response.error != null) {
			//frustration, one more try
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed++;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error, 3f);
		}


		//we have a response and no errors - success
		if (response.isDone && response.error == null) {

			//server returned back the error for whatever reason - print it
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError (json.get ("message", response), 3f);
			}

			//server returned back the success for whatever reason -  and print it
			if (json.get ("status", response) == "success") {
				message_replay.text = string.Empty;

                Store.chatCollectionStore chatCollection = Store.ChatMsg.storeJson(response);

                // The reply's first chat entry is shown as the sent message. storePM sets
                // lastChatID to its id.
                storePM(chatCollection.chat[0]);
                scroll_rect_size_pm += distance_each_pm;

                parent.sizeDelta = new Vector2(parent.sizeDelta.x, scroll_rect_size_pm);
                // Example: a height of 4340 gives y = 2170 - 400 = 1770.
                parent.localPosition = new Vector3(-70, (scroll_rect_size_pm / 2) - 400, parent.localScale.z);

			}
		}

	}//end sendReplayWait


    //store new pm inside our container
    void storePM(Store.ChatMsg msg){
		// The player's own messages use the reversed prefab.
		if (msg.user_id == User.me.RUNNING_ID) {
			temp = Instantiate (messageReversePrefab);
		} else {
			temp = Instantiate (messagePrefab);
		}
		// Assigning transform.parent keeps the world transform, so the scale is reset to one
		// afterwards.
		temp.transform.parent = parent;
		// updateUIChat also sets Chat.lastChatID and the small chat's last-message text.
		temp.GetComponent<eachPM> ().updateUIChat (msg);
		temp.GetComponent<RectTransform> ().localScale = Vector3.one;

        // Kept so clearMessages can destroy the rows.
        messages_go.Add(temp);
    }


    //called from chat window, to hide the small chat flag
	public void deactivateChat(){
		closeChat();

		FindObjectOfType<smallChat>().stopChat();
	}

    public void clearMessages(){
        foreach(GameObject o in messages_go){
            Destroy(o);
        }

        messages_go.Clear();
    }


	// Use this for initialization
	void Start () {
		getChat ();
	}


}
