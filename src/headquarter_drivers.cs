/*
 * Shows the player's hired drivers as a paged list of row prefabs and a details panel for one
 * driver, and sends fire and skip-wait requests for that driver. The selected driver's id is kept
 * in the static driver_id_selected, which the details panel, the response handlers and the
 * upgrades component all read. Each request builds a form, starts it through _GLOBAL.online and
 * then polls the matching ...Wait method with InvokeRepeating until the response is done, retrying
 * HTTPERROR failures a limited number of times. While a driver is blocked, countdownClock runs
 * once a second and restores the normal buttons when the block ends.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class headquarter_drivers : MonoBehaviour {

	//prefab
	public RectTransform parent;
	public GameObject eachDriver;

	public Text details_name;
	public Text details_infos;
	public Text details_waiting_time;
	public Text details_block_reason;
	public Image details_fragile, details_danger, details_oversized;
	public Image details_photo;
	public Image details_rating;

	public GameObject details_button_skip_time;
	public GameObject details_button_fire;
	public GameObject details_button_licenses;
	public GameObject details_blocked_reason_rect;
	public GameObject details_male;
	public GameObject details_female;

	public GameObject details_subtab;
	public GameObject list_subtab;

	public GameObject no_drivers;
	public GameObject prevPage;
	public GameObject nextPage;
	public GameObject arrows;

	/// <summary>
	/// Rows created by printList. closeDriversTab destroys and clears them, so prev and next
	/// rebuild the page from an empty list.
	/// </summary>
	List<GameObject> drivers_go = new List<GameObject>();

	/// <summary>
	/// End of the shown driver's block, in the same units as _GLOBAL.getTime(). countdownClock and
	/// skipTimeAsk both compare against it.
	/// </summary>
	private int blocked_time = 0;
	/// <summary>
	/// Static so that headquarter_drivers_upgrades can look up the same driver in openUpgrades.
	/// </summary>
	public static int driver_id_selected = 0;

	/// <summary>
	/// Shared by both requests and kept between polls, so a retry can resend the same form to the
	/// same url.
	/// </summary>
	WWW response;
	int page = 0;
	WWWForm postData;
	/// <summary>
	/// Retries made for the current request. Each new request sets it back to 0.
	/// </summary>
	int responseFailed = 0;



	/// *******************************************************
	/// Functions
	/// *******************************************************

	public void openDriversTab(){

		list_subtab.SetActive(true);
		details_subtab.SetActive(false);

		// The upgrades panel is closed so the tab always opens on the list rather than on a
		// leftover upgrade view.
		GetComponent<headquarter_drivers_upgrades>().closeUpgrades();

		arrows.SetActive(true);

		// reset page
		page = 0;
			
		// The page is reset before printing, so the tab always starts on the first 30 drivers.
		printList();

		if(User.company.drivers_list.Count == 0){
			no_drivers.SetActive(true);
		}else{
			no_drivers.SetActive(false);
		}
	}

	/// <summary>
	/// The page changes first and the old rows are destroyed before printList draws the new ones.
	/// The arrows can't step past either end because printList hides them there.
	/// </summary>
	public void prev(){
		page--;
		closeDriversTab();
		printList();
	}

	public void next(){
		page++;
		closeDriversTab();
		printList();
	}

	void printList(){

		GameObject go;
		// Fixed row height in the scroll content. total_height adds it once per row created.
		int height = 89;
		int total_height = 0;
		
		// Pages hold 30 drivers. With 75 drivers on page 1 the cap is 60, so rows 30 to 59 are
		// drawn and next stays visible. On page 2, 75 is not above 90, so rows 60 to 74 are drawn
		// and next is hidden.
		int count_drivers_tot = User.drivers.Count; // max 30 per page
		if(count_drivers_tot > page*30+30){
			count_drivers_tot = page*30+30;
			nextPage.SetActive(true);
		}else{
			nextPage.SetActive(false);
		}
		if(page == 0){
			prevPage.SetActive(false);
		}else{
			prevPage.SetActive(true);
		}	

		for(int i=30*page; i<count_drivers_tot; i++){
			
			go = Instantiate(eachDriver) as GameObject;

			//assign to the prefab the scroll view parent
			go.transform.parent = parent;
			// closeDetails finds this row again by this exact name, so the prefix and id must stay
			// in step with it.
			go.name = "EachHiredDriver"+User.drivers[i].id;

			go.GetComponent<eachHiredDriver>().assignDriver(User.drivers[i]);
			
			// Reparenting under a scaled canvas can change the scale, so the row is set back to
			// unit scale.
			go.GetComponent<RectTransform>().localScale = Vector3.one;
			total_height += height;

			drivers_go.Add(go);
		}

		// The content is as tall as the rows it holds. A full page is 30 × 89 = 2670.
		parent.sizeDelta = new Vector2(parent.sizeDelta.x,total_height);

		parent.localPosition = new Vector3(230f,-5000f,parent.localScale.z);
	}



	// close drivers tab
	public void closeDriversTab(){

		// The upgrades close and the countdown cancel only happen when rows exist. An empty list
		// skips both.
		if(drivers_go.Count > 0){

			for(int i=0; i<drivers_go.Count; i++){

				Destroy(drivers_go[i]);
			}			
			drivers_go.Clear();

			// close upgrades
			GetComponent<headquarter_drivers_upgrades>().closeUpgrades();

			// stop clock countdown
			CancelInvoke("countdownClock");
		}
	}



	public void printDriverDetails(Store.Drivers driver){

		list_subtab.SetActive(false);
		details_subtab.SetActive(true);

		arrows.SetActive(false);

		// Stored before anything else so the fire, skip and upgrade handlers act on this driver.
		driver_id_selected = driver.id;

		details_name.text = driver.name;

		// Non-metric mode multiplies the stored km by 0.621 before formatting. The unit label
		// comes from labels.dUnit.
		if(_ENV.metric == true){
			details_infos.text = driver.name+"\n"+driver.km.ToString("N0")+" "+labels.dUnit+"\n"+driver.wage+" "+labels.currency+"/"+labels.day+"\n";
		}else{
			details_infos.text = driver.name+"\n"+((float)driver.km*0.621f).ToString("N0")+" "+labels.dUnit+"\n"+driver.wage+" "+labels.currency+"/"+labels.day+"\n";
		}

		// Each licence icon keeps its colour. It drops to alpha 60 (dimmed) when the licence is
		// missing and stays at full alpha 255 when it is held.
		if(driver.fragile_license == 0){
			details_fragile.color = new Color32(139,161,184,60);
		}else{
			details_fragile.color = new Color32(139,161,184,255);
		}

		if(driver.danger_license == 0){
			details_danger.color = new Color32(156,38,67,60);
		}else{
			details_danger.color = new Color32(156,38,67,255);
		}

		if(driver.oversized_license == 0){
			details_oversized.color = new Color32(222,156,0,60);
		}else{
			details_oversized.color = new Color32(222,156,0,255);
		}
		
		


		// Only the first letter of gender is checked, in either case. Any value not starting with
		// m gets the woman photo and the female marker.
		if(driver.gender.Substring(0,1).ToLower().Equals("m")){
			details_photo.sprite = Sprites.getManDriver(driver.photo);

			details_male.SetActive(true);
			details_female.SetActive(false);
		}else{
			details_photo.sprite = Sprites.getWomanDriver(driver.photo);

			details_male.SetActive(false);
			details_female.SetActive(true);
		}
		details_rating.sprite = Sprites.getRating(driver.rating);


		// chek if driver is blocked
		blocked_time = driver.blocked_finish;
		// A block ending later than now shows the reason, the live countdown and the skip button,
		// and hides fire and licences.
		if(blocked_time > _GLOBAL.getTime()){

			// The guard stops a second repeating countdown from starting when details are
			// reprinted for a blocked driver.
			if(!IsInvoking("countdownClock")){
				InvokeRepeating("countdownClock",0.0f,1.0f);
			}

			details_block_reason.text = driver.blocked_reason;
			details_blocked_reason_rect.SetActive(true);

			details_button_skip_time.SetActive(true);
			details_waiting_time.gameObject.SetActive(true);
			details_button_fire.SetActive(false);
			details_button_licenses.SetActive(false);

		}else{
			
			
			details_blocked_reason_rect.SetActive(false);

			details_button_skip_time.SetActive(false);
			details_waiting_time.gameObject.SetActive(false);
			details_button_fire.SetActive(true);
			details_button_licenses.SetActive(true);
		}

	}
	



	/// <summary>
	/// Stops the countdown and goes back to the list. It then refreshes the list row named after
	/// driver_id_selected, which has to exist on the current page.
	/// </summary>
	public void closeDetails(){

		CancelInvoke("countdownClock");

		list_subtab.SetActive(true);
		details_subtab.SetActive(false);

		arrows.SetActive(true);

		// perform also update UI
		GameObject.Find("EachHiredDriver"+driver_id_selected).GetComponent<eachHiredDriver>().updateUI();
	}

	/// <summary>
	/// Called every second. It shows the time left until blocked_time and, once that time has
	/// passed, stops itself and swaps in the same button set as an unblocked driver.
	/// </summary>
	public void countdownClock(){

		if(blocked_time > _GLOBAL.getTime()){

			details_waiting_time.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(blocked_time));

		}else{
			CancelInvoke("countdownClock");
			details_blocked_reason_rect.SetActive(false);

			details_button_skip_time.SetActive(false);
			details_waiting_time.gameObject.SetActive(false);
			details_button_fire.SetActive(true);
			details_button_licenses.SetActive(true);
		}
	}



	public void fireAsk(){

		// fireProceed runs only if the player confirms the dialog.
		FindObjectOfType<messages>().printDialogPopup(fireProceed,labels.fire_driver_title,labels.fire_driver_ask,labels.ok);
	}

	public void fireProceed(){

		postData = new WWWForm();
		postData.AddField("driver_id", driver_id_selected);

		responseFailed = 0;
		// The wait handler is named from this method's name plus "Wait", so renaming fireProceed
		// without fireProceedWait breaks the polling.
		response = _GLOBAL.online("fireDriver",_ENV.URL_LOGISTICS,postData,System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait");
		// Polls the response every 0.01 s until fireProceedWait cancels itself.
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait",0.01f,0.01f);
	}





	public void skipTimeAsk(){
		
		// The price counts started hours. With 5400 s left, 5400 / 3600 = 1.5 rounds up to 2, so
		// the %vtp% placeholder shows 2 × DIAMONDS_PER_HOUR.
		FindObjectOfType<messages>().printDialogPopup(skipTimeProceed,labels.are_you_hurry,labels.pay_diamonds_speed_up_ask.Replace("%vtp%",(_ENV.DIAMONDS_PER_HOUR*(Mathf.CeilToInt((blocked_time-_GLOBAL.getTime())/3600.0f))).ToString()),labels.ok);
	}

	public void skipTimeProceed(){

		postData = new WWWForm();
		postData.AddField("driver_id", driver_id_selected);

		responseFailed = 0;
		response = _GLOBAL.online("skipDriverTime",_ENV.URL_LOGISTICS,postData,System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait",0.01f,0.01f);
	}





	/// *******************************************************
	/// Response functions
	/// *******************************************************


	private void skipTimeProceedWait(){

		//check for errors
		if(response.url == string.Empty){
			// An empty url means no request went out, so polling just stops.
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}else if(response.isDone == true){
			
			// Once done, the online block and the polling both end before the result is handled. A
			// retry below starts its own polling again.
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		if(response.isDone == true && response.error != null){ // error

			// Transport errors equal to HTTPERROR are resent with the same form, at most
			// HTTPERRORTRIES times, polled every 0.1 s. Any other error, or one after the retries
			// run out, is shown for 3 s.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){ // retry
				responseFailed ++;				
				response = _GLOBAL.online(response.url,postData,string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name,0.1f,0.1f);
				return;
			}

			_GLOBAL.message.printError(response.error,3);

		}else if(response.isDone == true && response.error == null){ // success

			// On success the driver's block is cleared (set to 0). The diamonds the server reports
			// are subtracted, and the details are reprinted, so they now take the unblocked branch
			// and stop the countdown.
			if(json.get("status",response,string.Empty,false) == "error"){
				_GLOBAL.message.printError(json.get("message",response,string.Empty,false),3.0f); // decode json and print output			
			}else if(json.get("status",response,string.Empty,false) == "success"){

				// reset blocked time
				User.drivers.Find(x => x.id == driver_id_selected).blocked_finish = 0;

				// remove diamonds
				User.me.diamonds -= int.Parse(json.get("data.diamonds_used",response,string.Empty,false));

				// reprint details
				printDriverDetails(User.drivers.Find(x => x.id == driver_id_selected));

				// update header
				UI.updateHeader();
			}
		}
	}


	private void fireProceedWait(){

		//check for errors
		if(response.url == string.Empty){
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			return;
		}else if(response.isDone == true){
			
			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		if(response.isDone == true && response.error != null){ // error

			// Same retry rule as the skip handler.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){ // retry
				responseFailed ++;
				response = _GLOBAL.online(response.url,postData,string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name,0.1f,0.1f);
				return;
			}

			_GLOBAL.message.printError(response.error,3);

		}else if(response.isDone == true && response.error == null){ // success

			// On success the driver is removed from User.drivers and the rows are rebuilt.
			if(json.get("status",response,string.Empty,false) == "error"){
				_GLOBAL.message.printError(json.get("message",response,string.Empty,false),3.0f); // decode json and print output			
			}else if(json.get("status",response,string.Empty,false) == "success"){

				// remove the fired driver
				User.drivers.Remove(User.drivers.Find(x => x.id == driver_id_selected));

				// reprint list
				closeDriversTab();
				// openDriversTab resets to page 0, so after a fire the list returns to its first
				// page.
				openDriversTab();

				// show success message
				_GLOBAL.message.printSuccess(json.get("message",response,string.Empty,false),3.0f);
			}
		}
	}
			
}
