/*
 * Runs the mechanic upgrade panel. It shows how many clock points the selected mechanic still
 * needs to reach the next rating, lets the player spend clocks, and asks the server for a rating
 * upgrade. openUpgrades takes the mechanic chosen in service_mechanics and redraws the buttons.
 * addClocks and upgradeMechanic post a form, then poll the WWW response every 0.01 s through the
 * matching Wait method. The shared block flag stops a new request from starting until that poll
 * ends, and postData is kept so a failed request can be sent again.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;

public class service_mechanics_upgrades : MonoBehaviour {

	public GameObject buttOneSmall;
	public GameObject buttOneBig;
	public GameObject buttMore;
	public GameObject buttInactive;

	public GameObject no_upgrades;

	public Text price_rating;

	public GameObject tab;
	public GameObject details;
	public GameObject upgrades;
	public GameObject upgrades_rating;
	public Image rating_img;
	public Image rating_progress;
	public Text rating_clocks;

	public Text moreClocksText;

	private WWW response;

	private Store.Mechanics mechanic;
	 
	/// <summary>
	/// Set by addClocks and upgradeMechanic and cleared by their Wait methods once the response is
	/// done or its url is empty; while it is set, both entry points return at once.
	/// </summary>
	private bool block = false;

	/// <summary>
	/// The user's clock count at the last updateUI; checkNewClocks compares against it so the panel
	/// redraws only after the count changes, such as after buying clocks.
	/// </summary>
	private int last_coin_check;

	private WWWForm postData;
	/// <summary>
	/// Retry counter for the current request, reset by each entry point and compared with
	/// _GLOBAL.HTTPERRORTRIES.
	/// </summary>
	private int responseFailed = 0;


    public void openUpgrades () {


    	mechanic = service_mechanics.mechanic;

    	updateUI();

    	details.SetActive(false);
		upgrades.SetActive(true);

    }

    public void openBuyClockpoints () {

    	// Polls every 0.5 s after a 1 s delay; the IsInvoking guard keeps a second open from
    	// starting a second repeat.
    	if (!IsInvoking("checkNewClocks")) InvokeRepeating("checkNewClocks", 1, 0.5f);

		GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();    		

    }

	public void updateUI () {

		try {

			// Stays 0 when the rating is 5 or more, which shows no_upgrades and the inactive
			// button.
			float clocks = 0f;	
	    		
			last_coin_check = User.me.clock;

    		if (mechanic.rating < 5) {
    			
    			upgrades_rating.SetActive(true);
    			// The rating tables are indexed by rating-1, so a rating of 1 reads their first
    			// entry.
    			rating_clocks.text = mechanic.clocks + "/" + _ENV.rating_clocks[mechanic.rating-1];

    			if (clocks < _ENV.rating_clocks[mechanic.rating-1]) {
    				clocks = _ENV.rating_clocks[mechanic.rating-1];
    			} 

    			price_rating.text = _ENV.rating_price[mechanic.rating-1].ToString("N0")+" "+labels.currency;
    			rating_img.sprite = Sprites.getRating(mechanic.rating + 1);
    		} else {
    			upgrades_rating.SetActive(false);
    		}    		

    		if (clocks == 0f) {
    			no_upgrades.SetActive(true);
    		} else {
    			no_upgrades.SetActive(false);
    		} 


    		// Turns the requirement into the gap still open; for example, a need of 20 with 15
    		// already added leaves 5.
    		clocks = clocks - mechanic.clocks;

    		if (clocks == 0f || User.me.clock == 0) {
     			buttInactive.SetActive(true);
    			buttMore.SetActive(false);
    			buttOneBig.SetActive(false);
    			buttOneSmall.SetActive(false);    			
    		} else if (clocks == 1f || User.me.clock == 1) {
    			buttInactive.SetActive(false);
    			buttMore.SetActive(false);
    			buttOneBig.SetActive(true);
    			buttOneSmall.SetActive(false); 
    		} else {
    			buttInactive.SetActive(false);
    			buttMore.SetActive(true);
    			buttOneBig.SetActive(false);
    			buttOneSmall.SetActive(true); 

    			// Example: with a gap of 5 and 30 clocks held, tmp goes 10, stays 10, then drops
    			// to 5, so the button offers 5.
    			int tmp = 10; // increase clocks, but max 10
    			if (User.me.clock < tmp) tmp = User.me.clock; // max is count of clocks
    			if (clocks < tmp) tmp = (int) clocks; // max is gap to next level
    			 
				moreClocksText.text = tmp.ToString();

    		}    		

		} catch (System.Exception ex) {}

	}

    public void addClocks (int clocks) {

    	if (block) return;
    	block = true;

    	postData = new WWWForm();
    	postData.AddField("mechanic_id", mechanic.id);
    	postData.AddField("clocks", clocks);
    	responseFailed = 0;

    	// The Wait method name is passed so _GLOBAL can tie its online block to this poll; the
    	// Wait method later clears it under that same name.
    	response = _GLOBAL.online("addMechanicClockPoints", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);

    }

    private void addClocksWait () {

		// An empty url ends polling and clears block.
		if (response.url == string.Empty) {
			block = false;
			CancelInvoke(MethodInfo.GetCurrentMethod().Name);
			return;
		}

		// Unblocks and stops polling before the result is read; the retry branch below starts
		// polling again.
		if (response.isDone) {
			block = false;
			_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
			CancelInvoke(MethodInfo.GetCurrentMethod().Name);			
		}

    	if (response.isDone && response.error != null) {
    		// Only _GLOBAL.HTTPERROR is retried, by resending the kept postData to the same url
    		// and polling every 0.1 s.
    		if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
    			responseFailed++;
    			response = _GLOBAL.online(response.url, postData, string.Empty); 
    			InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
    			return;
    		}
	    	_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
	    	if (json.get("status", response, string.Empty) == "error") {
	    		_GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
	    	} else if (json.get("status", response, string.Empty) == "success") {
    									                                               
	    		// update ui
				UI.useClocks(json.get("data.clocks", response, string.Empty));
				// Adds the count the server returned, which may differ from the count that was
				// requested.
				mechanic.clocks = mechanic.clocks + int.Parse( json.get("data.clocks", response, string.Empty) );
				updateUI();

	    	}
	    }

    }

	private void checkNewClocks () {

		if (last_coin_check != User.me.clock) {
    		updateUI();
		}

	}

    public void upgradeMechanic () {

    	if (block) return;
    	block = true;

    	postData = new WWWForm();
    	postData.AddField("mechanic_id", mechanic.id);
    	responseFailed = 0;

    	response = _GLOBAL.online("upgradeMechanic", _ENV.URL_LOGISTICS, postData, MethodInfo.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(MethodInfo.GetCurrentMethod().Name+"Wait", 0.01f, 0.01f);

    }

    private void upgradeMechanicWait () {

		if (response.url == string.Empty) {
			block = false;
			CancelInvoke(MethodInfo.GetCurrentMethod().Name);
			return;
		}

		if (response.isDone) {
			block = false;
			_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
			CancelInvoke(MethodInfo.GetCurrentMethod().Name);			
		}

    	if (response.isDone && response.error != null) {
    		if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
    			responseFailed++;
    			response = _GLOBAL.online(response.url, postData, string.Empty); 
    			InvokeRepeating(MethodInfo.GetCurrentMethod().Name, 0.1f, 0.1f);
    			return;
    		}
	    	_GLOBAL.message.printError(response.error, 3);
		} else if (response.isDone && response.error == null) {
	    	if (json.get("status", response, string.Empty) == "error") {
	    		_GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
	    	} else if (json.get("status", response, string.Empty) == "success") {
	    									                                               
	    		// The clock count is replaced from the response, while the rating is raised by one
	    		// locally.
	    		mechanic.clocks = int.Parse(json.get("data.mechanic-clocks", response, string.Empty));
	    		mechanic.wage = int.Parse(json.get("data.wage", response, string.Empty));
	    		mechanic.blocked_finish = int.Parse(json.get("data.blocked_finish", response, string.Empty));
	    		mechanic.blocked_reason = json.get("data.blocked_reason", response, string.Empty);
	    		mechanic.rating = mechanic.rating+1;
	    	
	    		updateUI();
	    		UI.updateHeader();

	    		// Redraws the details panel in service_mechanics so it shows the new wage and
	    		// rating.
	    		Object.FindObjectOfType<service_mechanics>().printMechanicDetails(mechanic);

	    	}
	    }

    }

	void Update () {
	
		try {
			
			// Animates only while both the tab and the upgrades panel are visible.
			if (!upgrades.activeSelf || !tab.activeSelf) return;

			if (mechanic.rating < 5) {

				// The target fill is clocks divided by the clocks needed, so 15 of 20 gives 0.75.
				// The Lerp factor of 5*deltaTime eases the bar toward that value over a few
				// frames.
				rating_progress.fillAmount = Mathf.Lerp(rating_progress.fillAmount, (1f / _ENV.rating_clocks[mechanic.rating-1]) * mechanic.clocks, 5*Time.deltaTime); 

			}
			
		} catch (System.Exception ex) {}

	}

    /// <summary>
    /// Undoes openUpgrades by showing details again.
    /// </summary>
    public void closeUpgrades () {

    	details.SetActive(true);
    	upgrades.SetActive(false);

    }	

}
