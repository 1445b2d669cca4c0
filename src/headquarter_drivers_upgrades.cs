/*
 * Runs the upgrade panel for the driver chosen in headquarter_drivers. It shows progress toward
 * each missing licence and the next rating, and sends requests that move user clocks to the
 * driver, raise the rating or buy a licence. openUpgrades must run first, since it sets driver,
 * which every other method reads. Each request sets block, starts through _GLOBAL.online and is
 * polled by its ...Wait method. On success the handler writes the server's values into the driver
 * and calls updateUI, and the rating and licence handlers also reprint headquarter_drivers'
 * details. Update eases the progress bars toward the driver's clock count each frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class headquarter_drivers_upgrades : MonoBehaviour {

	/// <summary>
	/// updateUI shows one of these button sets, based on how many clocks the driver still needs and
	/// how many the user has.
	/// </summary>
	public GameObject buttOneSmall;
	public GameObject buttOneBig;
	public GameObject buttMore;
	public GameObject buttInactive;

	public GameObject no_upgrades;

	public Text price_fragile;
	public Text price_danger;
	public Text price_oversized;
	public Text price_rating;

	public GameObject tab;
	public GameObject details;
	public GameObject upgrades;

	public GameObject upgrades_fragile;
	public GameObject upgrades_danger;
	public GameObject upgrades_oversized;
	public GameObject upgrades_rating;

	public Image rating_img;

	public Image fragile_progress;
	public Image danger_progress;
	public Image oversized_progress;
	public Image rating_progress;

	public Text fragile_clocks;
	public Text danger_clocks;
	public Text oversized_clocks;
	public Text rating_clocks;

	public Text moreClocksText;

	WWW response;
	Store.Drivers driver;
	/// <summary>
	/// Stops a second add, upgrade or licence request while one is in flight. It is cleared when
	/// the response is done, or when no request went out.
	/// </summary>
	bool block = false;
	/// <summary>
	/// The user's clock count at the last updateUI. checkNewClocks compares against it to notice a
	/// purchase.
	/// </summary>
	int last_coin_check = 0;

	WWWForm postData;
	int responseFailed = 0;


	// open upgrades
	public void openUpgrades(){

		// The driver whose id headquarter_drivers stored when its details were printed.
		driver = User.drivers.Find(x => x.id == headquarter_drivers.driver_id_selected);

		updateUI();

		details.SetActive(false);
		upgrades.SetActive(true);
	}

	// open clockpoints popup
	public void openBuyClockpoints(){

		// The guard keeps one poll running. It starts after 1 s and then checks twice a second
		// while the purchase popup may change the clock count.
		if(!IsInvoking("checkNewClocks")){
			InvokeRepeating("checkNewClocks",1.0f,0.5f);
		}
		
		GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
	}





	public void updateUI(){

		// Any exception, such as a null driver or a rating outside the clock tables, is swallowed.
		// The panel then keeps whatever was set before the throw.
		try{
			
			// Ends up as the largest clock requirement among the pending upgrades, or 0 if none is
			// pending.
			float closest = 0;
			last_coin_check = User.me.clock;

			// fragile
			if(driver.fragile_license == 0){
				upgrades_fragile.SetActive(true);
				fragile_clocks.text = driver.clocks+"/"+_ENV.licenses_clocks[0];
				if(closest < _ENV.licenses_clocks[0]) closest = (float)_ENV.licenses_clocks[0];
				price_fragile.text = _ENV.licenses_price[0].ToString("N0")+" "+labels.currency;
			}else{
				upgrades_fragile.SetActive(false);
			}

			// danger
			if(driver.danger_license == 0){
				upgrades_danger.SetActive(true);
				danger_clocks.text = driver.clocks+"/"+_ENV.licenses_clocks[1];
				if(closest < _ENV.licenses_clocks[1]) closest = (float)_ENV.licenses_clocks[1];
				price_danger.text = _ENV.licenses_price[1].ToString("N0")+" "+labels.currency;
			}else{
				upgrades_danger.SetActive(false);
			}

			// oversized
			if(driver.oversized_license == 0){
				upgrades_oversized.SetActive(true);
				oversized_clocks.text = driver.clocks+"/"+_ENV.licenses_clocks[2];
				if(closest < _ENV.licenses_clocks[2]) closest = (float)_ENV.licenses_clocks[2];
				price_oversized.text = _ENV.licenses_price[2].ToString("N0")+" "+labels.currency;
			}else{
				upgrades_oversized.SetActive(false);
			}

			// rating
			if(driver.rating < 5){
				upgrades_rating.SetActive(true);
				// The next rating uses index rating-1. At rating 3 the cost is rating_clocks[2]
				// and the preview sprite is for rating 4.
				rating_clocks.text = driver.clocks+"/"+_ENV.rating_clocks[driver.rating-1];
				if(closest < _ENV.rating_clocks[driver.rating-1]) closest = (float)_ENV.rating_clocks[driver.rating-1];
				price_rating.text = _ENV.rating_price[driver.rating-1].ToString("N0")+" "+labels.currency;
				rating_img.sprite = Sprites.getRating(driver.rating+1);
			}else{
				upgrades_rating.SetActive(false);
			}

			// No pending licence or rating leaves closest at 0, which shows the no-upgrades
			// notice.
			if(closest == 0){
				no_upgrades.SetActive(true);
			}else{
				no_upgrades.SetActive(false);
			}

			// Now the clocks still missing for the largest requirement. With a need of 60 and 45
			// held, it is 15. A negative result with more than one user clock matches none of the
			// branches below, and the buttons stay as they were.
			closest = closest - driver.clocks;

			// > 1
			if(closest > 1 && User.me.clock > 1){

				buttInactive.SetActive(false);
				buttMore.SetActive(true);
				buttOneBig.SetActive(false);
				buttOneSmall.SetActive(true);

				// The multi-add amount is the smallest of 10, the user's clocks and the missing
				// clocks. With 15 missing and 7 owned, it is 7.
				int num = 10;
				
				if(User.me.clock < num){
					num = User.me.clock;
				}
				if(closest < num){
					num = (int)closest;
				}

				moreClocksText.text = num.ToString();


			// 0
			}else if(closest == 0 || User.me.clock == 0){

				// Nothing is missing, or the user has no clocks, so only the inactive button
				// shows.
				buttInactive.SetActive(true);
				buttMore.SetActive(false);
				buttOneBig.SetActive(false);
				buttOneSmall.SetActive(false);

			// 1
			}else if(closest == 1 || User.me.clock == 1){

				// Exactly one clock is missing or owned, so only the single large add button
				// shows.
				buttInactive.SetActive(false);
				buttMore.SetActive(false);
				buttOneBig.SetActive(true);
				buttOneSmall.SetActive(false);
			}

		}catch(System.Exception){
		}

	}




	/// <summary>
	/// Ignored while another request from this panel is in flight. The button sends the number of
	/// clocks to move.
	/// </summary>
	public void addClocks(int clocks){

		if(block == true){
			return;
		}
		block = true;

		postData = new WWWForm();
		postData.AddField("driver_id", driver.id);
		postData.AddField("clocks", clocks);

		responseFailed = 0;
		response = _GLOBAL.online("addDriverClockPoints",_ENV.URL_LOGISTICS,postData,System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait",0.01f,0.01f);
	}




	/// *******************************************************
	/// Response functions
	/// *******************************************************

	private void addClocksWait(){

		//check for errors
		if(response.url == string.Empty){
			// No request went out, so block is released here or every later add, upgrade or
			// licence call would be ignored.
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			block = false;
			return;
		}else if(response.isDone == true){
			
			// Released as soon as the response is done, before its result is handled.
			block = false;

			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		if(response.isDone == true && response.error != null){ // error

			// HTTPERROR failures are resent with the same form up to HTTPERRORTRIES times. Any
			// other error is shown for 3 s.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){ // retry
				responseFailed ++;
				response = _GLOBAL.online(response.url,postData,string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name,0.1f,0.1f);
				return;
			}

			_GLOBAL.message.printError(response.error,3);

		}else if(response.isDone == true && response.error == null){ // success

			// On success both the user's deduction and the driver's gain use the server's
			// data.clocks, not the amount requested.
			if(json.get("status",response,string.Empty,false) == "error"){
				_GLOBAL.message.printError(json.get("message",response,string.Empty,false),3.0f); // decode json and print output			
			}else if(json.get("status",response,string.Empty,false) == "success"){

				// remove clocks
				UI.useClocks(json.get("data.clocks",response,string.Empty,false));

				// add clocks to driver
				driver.clocks += int.Parse(json.get("data.clocks",response,string.Empty,false));

				updateUI();	


			}
		}
	}






	/// <summary>
	/// Redraws only when the user's clock count differs from the one seen at the last updateUI.
	/// </summary>
	void checkNewClocks(){

		if(last_coin_check != User.me.clock){
			updateUI();
		}
	}





	/// <summary>
	/// Asks the server to raise the selected driver's rating, and is ignored while block is set.
	/// </summary>
	public void upgradeDriver(){

		if(block == true){
			return;
		}
		block = true;

		postData = new WWWForm();
		postData.AddField("driver_id", driver.id);

		responseFailed = 0;
		response = _GLOBAL.online("upgradeDriver",_ENV.URL_LOGISTICS,postData,System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait",0.01f,0.01f);
	}




	/// *******************************************************
	/// Response functions
	/// *******************************************************

	private void upgradeDriverWait(){

		//check for errors
		if(response.url == string.Empty){
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			block = false;
			return;
		}else if(response.isDone == true){
			
			// Released as soon as the response is done, so the panel accepts the next request.
			block = false;

			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		if(response.isDone == true && response.error != null){ // error

			// Same retry rule as addClocksWait.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){ // retry
				responseFailed ++;
				response = _GLOBAL.online(response.url,postData,string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name,0.1f,0.1f);
				return;
			}

			_GLOBAL.message.printError(response.error,3);

		}else if(response.isDone == true && response.error == null){ // success

			// On success the driver's clocks, wage and block come from the server, while the
			// rating is raised by one here.
			if(json.get("status",response,string.Empty,false) == "error"){
				_GLOBAL.message.printError(json.get("message",response,string.Empty,false),3.0f); // decode json and print output			
			}else if(json.get("status",response,string.Empty,false) == "success"){

				// update driver
				driver.clocks = int.Parse(json.get("data.driver-clocks",response,string.Empty,false));
				driver.wage = int.Parse(json.get("data.wage",response,string.Empty,false));
				driver.blocked_finish = int.Parse(json.get("data.blocked_finish",response,string.Empty,false));
				driver.blocked_reason = json.get("data.blocked_reason",response,string.Empty,false);
				driver.rating ++;

				// The details are reprinted last. A block end in the future returned by the server
				// starts the countdown there.
				updateUI();	

				UI.updateHeader();

				// print info
				FindObjectOfType<headquarter_drivers>().printDriverDetails(driver);
			}
		}
	}






	/// <summary>
	/// license is sent as given, and the server's data.license decides which flag is set.
	/// </summary>
	public void licenseDriver(string license){

		if(block == true){
			return;
		}
		block = true;

		postData = new WWWForm();
		postData.AddField("driver_id", driver.id);
		postData.AddField("license", license);

		responseFailed = 0;
		response = _GLOBAL.online("getDriverLicense",_ENV.URL_LOGISTICS,postData,System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait");
		InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name+"Wait",0.01f,0.01f);
	}




	/// *******************************************************
	/// Response functions
	/// *******************************************************

	private void licenseDriverWait(){

		//check for errors
		if(response.url == string.Empty){
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
			block = false;
			return;
		}else if(response.isDone == true){
			
			// Released as soon as the response is done, so the panel accepts the next request.
			block = false;

			_GLOBAL.removeOnlineBlock(System.Reflection.MethodBase.GetCurrentMethod().Name);
			CancelInvoke(System.Reflection.MethodBase.GetCurrentMethod().Name);
		}

		if(response.isDone == true && response.error != null){ // error

			// Same retry rule as addClocksWait.
			if(response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES){ // retry
				responseFailed ++;
				response = _GLOBAL.online(response.url,postData,string.Empty);
				InvokeRepeating(System.Reflection.MethodBase.GetCurrentMethod().Name,0.1f,0.1f);
				return;
			}

			_GLOBAL.message.printError(response.error,3);

		}else if(response.isDone == true && response.error == null){ // success

			if(json.get("status",response,string.Empty,false) == "error"){
				_GLOBAL.message.printError(json.get("message",response,string.Empty,false),3.0f); // decode json and print output			
			}else if(json.get("status",response,string.Empty,false) == "success"){


				// remove used clocks from driver
				driver.clocks -= int.Parse(json.get("data.used-clocks",response,string.Empty,false));
				// The server may also block the driver after a licence, so the block end and
				// reason are replaced.
				driver.blocked_finish = int.Parse(json.get("data.blocked_finish",response,string.Empty,false));
				driver.blocked_reason = json.get("data.blocked_reason",response,string.Empty,false);




				// Only fragile, danger and oversized set a flag. Any other value changes no
				// licence.
				if(json.get("data.license",response,string.Empty,false) == "fragile"){
					driver.fragile_license = 1;
				}else if(json.get("data.license",response,string.Empty,false) == "danger"){
					driver.danger_license = 1;
				}else if(json.get("data.license",response,string.Empty,false) == "oversized"){
					driver.oversized_license = 1;
				}


				// Redraws the panel, the header and the details panel so the new licence icon and
				// any block show at once.
				updateUI();	

				UI.updateHeader();

				// print info
				FindObjectOfType<headquarter_drivers>().printDriverDetails(driver);
			}
		}
	}





	/// *******************************************************
	/// Utils functions
	/// *******************************************************

	void Update(){
		
		// Exceptions, such as a null driver before openUpgrades, are swallowed so a frame never
		// throws.
		try{
			
			// The bars animate only while both the upgrades view and its tab are visible.
			if(upgrades.activeSelf == false || tab.activeSelf == false) return;

			if(driver.fragile_license == 0){
				// The target fill is clocks over the requirement, so 30 of 60 gives 0.5. Lerp with
				// 5 × deltaTime covers about 8% of the remaining gap per frame at 60 fps.
				fragile_progress.fillAmount = Mathf.Lerp(fragile_progress.fillAmount, 1f/(float)_ENV.licenses_clocks[0]*(float)driver.clocks, 5.0f * Time.deltaTime);
			}
			if(driver.danger_license == 0){
				danger_progress.fillAmount = Mathf.Lerp(danger_progress.fillAmount, 1f/(float)_ENV.licenses_clocks[1]*(float)driver.clocks, 5.0f * Time.deltaTime);
			}
				if(driver.oversized_license == 0){
				oversized_progress.fillAmount = Mathf.Lerp(oversized_progress.fillAmount, 1f/(float)_ENV.licenses_clocks[2]*(float)driver.clocks, 5.0f * Time.deltaTime);
			}
			if(driver.rating < 5){
				// Rating uses the same index rating-1 as updateUI, so a rating below 1 throws and
				// is swallowed.
				rating_progress.fillAmount = Mathf.Lerp(rating_progress.fillAmount, 1f/(float)_ENV.rating_clocks[driver.rating-1]*(float)driver.clocks, 5.0f * Time.deltaTime);
			}

		}catch(System.Exception){
		}
	}



	// close driver update
	public void closeUpgrades(){

		// Hiding upgrades also stops Update from animating the bars.
		details.SetActive(true);
		upgrades.SetActive(false);
	}


}
