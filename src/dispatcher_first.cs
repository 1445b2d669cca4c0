/*
 * Drives the panel for the building of type 3: its level markers, the clock points put toward the
 * next level, the upgrade and its waiting timer, and a set of truck counts. Start finds the
 * building record, and resetAll followed by configureLevels rebuilds the controls. The callback
 * methods write server results into the same record and repeat that pair. Two repeating invokes
 * run alongside: checkNewClocks refreshes when the user's clock count changes, and countdownTime,
 * started by checkWaitingTime, ticks until the upgrade's finish time passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class dispatcher_first : MonoBehaviour {

	private Store.CompanyBuildings building;

	public Image[] levelImg;
	public Text clockPoints;
	public Text upgradeCost;
	public Text stats_list;

	public GameObject inactiveClockBig;
	public GameObject add1ClockBig;
	public GameObject add1ClockSmall;
	public GameObject addMoreClockSmall;
	public GameObject upgradeButton;
	public GameObject upgradeProgress;
	public GameObject upgradeWaiting;
	public GameObject upgradeFinished;
    public GameObject nextLevelDetails;

	public Text warningLevelUpgradeButton;
	public Text warningLevelUpgradeProgress;
	
	public Text percentProgress;
	public Text addMoreClocksText;
	public Text upgradeButtonText;
	public Text waitingTimeText;
	public Image progressMask;
	public Image upgradeButtonImg;

	public GameObject taps, stats, lvl0;
	public GameObject root;

	public GameObject third;

	public GameObject tab1;
	public GameObject tab2;
	public GameObject tab3;
	public GameObject tab4;

	/// <summary>
	/// Set by setMaxMoreClocks when the buttons are laid out and sent by addMoreClocks, so it holds
	/// the amount last shown on the add-more button.
	/// </summary>
	private int maxClockPoints;
	private int nextLevelPoints;
	/// <summary>
	/// Copy of building.working_finish taken by checkWaitingTime; the countdown, the button layout
	/// and the skip cost all compare it with the current time.
	/// </summary>
	private int workingFinish;
	private int last_coin_check;

	public void addOneClock(){  
		FindObjectOfType<building>().useClocks(3, User.location.id, 1);
	}

	public void checkTutorial(){     
		FindObjectOfType<Tutorial>().tutorialCheck();                                   
	}
	
	public void openBuyClockpoints(){
		GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
	}

	public void addMoreClocks(){
		FindObjectOfType<building>().useClocks(3, User.location.id, maxClockPoints);
	}
	
	public void upgradeBuilding(){
		FindObjectOfType<building>().upgradeBuilding(3, User.location.id);
	}

	public void skipTimeAsk(){
		// The cost is DIAMONDS_PER_HOUR times the remaining hours, rounded up. With 5400 seconds
		// left, that is 1.5 hours, so 2 hours are charged.
		FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime()) / 3600f)).ToString()), labels.ok);
	}
	
	public void skipTimeProceed(){
		FindObjectOfType<building>().skipBuildingTime(3, User.location.id);
	}

	public void addClocksCallback(int clocks){
		building.current_points = clocks;
		resetAll ();
		configureLevels ();
	}

	public void upgradeBuildingCallback(WWW response){
		// The upgrade starts at working_level while level stays put; configureLevels raises level
		// only once working_finish has passed. Points reset to 0 for the new target.
		building.working_level = int.Parse(json.get("data.building.working_level", response, string.Empty, false));
		building.current_points = 0;
		building.next_level_points = int.Parse(json.get("data.building.next_level_points", response, string.Empty, false));
		building.working_finish = int.Parse(json.get("data.building.working_finish", response, string.Empty, false));
		resetAll ();
		configureLevels ();
	}

	public void skipTimeCallback(){
		// The level is raised before Start rebuilds the stats; the finish time is cleared after.
		building.level = building.working_level;
		Start ();
		building.working_finish = 0;
		resetAll ();
		// resetAll has just read the cleared finish time and started no timer, so this stops one
		// that was still ticking.
		CancelInvoke("countdownTime");
		configureLevels ();
	}

	public void hideDispatcher(){
		root.SetActive (false);
	}

	public void unhideDispatcher(){
		root.SetActive (true);
		// "0" marks no pending pick. The ID is first tried as a single active-truck row. If that
		// lookup or refresh throws, the ID is read as a comma-separated list of premium rows.
		if (dispatcher_active_trucks.selectedTruckID != "0") {
			
			try {
				GameObject.Find ("ActiveTruck" + dispatcher_active_trucks.selectedTruckID).GetComponent<eachOwnDispatcher>().updateUI(); 
			} catch (System.Exception){
				try {
					string[] active_trucks = dispatcher_active_trucks.selectedTruckID.Split(',');
					foreach(string active_truck in active_trucks)
						GameObject.Find ("ActiveTruck" + active_truck).GetComponent<eachPremiumDispatcher>().updateUI(); 
				}catch (System.Exception){
				}
			}
			
			dispatcher_active_trucks.selectedTruckID = "0";
		}
	}

	public void openDispatcherMap(){
		FindObjectOfType<dispatcher_map> ().openMap ();
	}

	private void checkWaitingTime(){

		// If building is still null, the read throws and the catch looks up the record before
		// reading again.
		try {
			workingFinish = building.working_finish;
		} catch (System.Exception){
			building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 3);
			workingFinish = building.working_finish;
		}

		// The IsInvoking check keeps repeated resets from stacking a second one-second countdown.
		if(workingFinish > _GLOBAL.getTime() && !IsInvoking ("countdownTime"))
			InvokeRepeating ("countdownTime", 0f, 1f);
	}

	private void countdownTime(){

		// Once the finish time passes, the timer stops and the panel is rebuilt as on start. The
		// label below is still written on that last tick.
		if (workingFinish < _GLOBAL.getTime()) {
			CancelInvoke("countdownTime");
			Start ();
			resetAll();
			configureLevels();
			progressMask.fillAmount = 1f;
		}

		Store.Time endTime = _GLOBAL.intToTime(workingFinish);
		waitingTimeText.text = _GLOBAL.getTimeFormat(endTime);
	}

	void Update(){
		if (building != null)
			progressMask.fillAmount = Mathf.Lerp (1f - 1f / nextLevelPoints * building.current_points, progressMask.fillAmount, 20f * Time.deltaTime);
	}

	public void Start(){

		building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 3);

		resetAll ();
		configureLevels ();
		progressMask.fillAmount = 1f;

		// Polls every half second after a one-second delay; the check keeps a second call to Start
		// from adding another schedule.
		if (!IsInvoking ("checkNewClocks"))
			InvokeRepeating ("checkNewClocks", 1f, .5f);

		tab1.SetActive (true);
		tab2.SetActive (false);
		tab3.SetActive (false);
		tab4.SetActive (false);

		if (building.level == 0)
			return;

		stats_list.text = _ENV.dispatcher_levels [building.level - 1] + "\n";
		stats_list.text += _ENV.dispatcher_levels [building.level] + " \n";
		stats_list.text += "\n\n";
		// The first four counts cover trucks with for_city 0: routed with driving_style above 0,
		// routed with driving_style below 1, with no route, and carrying cargo. The last two split
		// the for_city 1 trucks by whether they have a route.
		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 0).FindAll(UserTruck => UserTruck.route_destination != 0).FindAll(UserTruck => UserTruck.driving_style > 0).Count + "\n";
		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 0).FindAll(UserTruck => UserTruck.route_destination != 0).FindAll(UserTruck => UserTruck.driving_style < 1).Count + "\n";
		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 0).FindAll(UserTruck => UserTruck.route_destination == 0).Count + "\n";
		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 0).FindAll(UserTruck => UserTruck.transport_cargo != string.Empty).Count + "\n";
		stats_list.text += "\n\n";

		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 1).FindAll(UserTruck => UserTruck.route_destination != 0).Count + "\n";
		stats_list.text += User.trucks.FindAll(UserTruck => UserTruck.for_city == 1).FindAll(UserTruck => UserTruck.route_destination == 0).Count + "\n";
	}

	private void checkNewClocks(){
		if (last_coin_check != User.me.clock) {
			resetAll ();
			configureLevels ();
		}
	}
	
	private void resetAll(){
		last_coin_check = User.me.clock;
		add1ClockBig.SetActive (false);
		add1ClockSmall.SetActive (false);
		addMoreClockSmall.SetActive (false);
		warningLevelUpgradeButton.gameObject.SetActive (false);
		warningLevelUpgradeProgress.gameObject.SetActive (false);	
		upgradeButtonImg.color = Color.white;
		upgradeButtonText.color = Color.white;
        upgradeFinished.SetActive(false);
        upgradeButton.SetActive (false);
		upgradeProgress.SetActive (false);
		upgradeWaiting.SetActive (false);
        nextLevelDetails.SetActive(false);
		checkWaitingTime ();
	}

	private void configureLevels(){

		// An upgrade whose finish time has passed is applied here, so the level catches up even
		// without the countdown.
		if (building.level < building.working_level && building.working_finish < _GLOBAL.getTime())
			building.level = building.working_level;

		if (building.level == 0) {
			taps.SetActive(false);
			stats.SetActive(false);
			lvl0.SetActive(true);
			third.SetActive(false);

		} else {
			taps.SetActive(true);
			stats.SetActive(true);
			lvl0.SetActive(false);
			third.SetActive(true);
		}
		
		int i;
		// Levels already reached turn green. The next marker turns blue once points have been
		// added toward it, unless that level would exceed maxLevels.
		for (i=0; i<building.level; i++)
			levelImg[i].color = Color.green;

		int maxLevels = 10;
		try {
			maxLevels = _ENV.buildings.buildings.Find(Building => Building.type == 3).upgrades.Count;
		} catch (System.Exception){
		}

		if(i<maxLevels && building.current_points>0)
			levelImg[i].color = Color.blue;

		// While an upgrade is pending, only the waiting view shows. Otherwise the panel shows
		// either the finished state at the top level or the progress and buttons for level + 1.
		if (workingFinish > _GLOBAL.getTime()) {
			upgradeButton.SetActive (false);
			upgradeProgress.SetActive(false);
			upgradeWaiting.SetActive(true);
		}else{
			upgradeWaiting.SetActive (false);
			if (building.level == maxLevels){
                if (workingFinish < _GLOBAL.getTime())
                {
                    upgradeFinished.SetActive(true);
                }
                else
                {
                    upgradeFinished.SetActive(false);
                }
                nextLevelDetails.SetActive(false);
			}else{
                nextLevelDetails.SetActive(true);
				Store.BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find(Building => Building.type == 3).upgrades.Find(BuildingUpgradesLevels => BuildingUpgradesLevels.level == building.level + 1);
				clockPoints.text = building.current_points + " / " + building.next_level_points;
				upgradeCost.text = next_level.money.ToString ("N0");
				nextLevelPoints = building.next_level_points;
				if(workingFinish < _GLOBAL.getTime()){
					setButtons(next_level);
				}
				getMandatoryBuilding(next_level);
				percentProgress.text = Mathf.RoundToInt(100f/building.next_level_points*building.current_points) + " %";
			}
		}

	}

	private void setButtons(Store.BuildingUpgradesLevels next_level){
		// With no clocks, or with the target already met, only the inactive clock shows. One big
		// add-one button appears when the user has exactly one clock or only one point is missing.
		// With more of both, a small add-one button and an add-more button appear; for example, 7
		// clocks with 4 points missing shows 4.
		if (User.me.clock == 0 || building.next_level_points == building.current_points) {
			inactiveClockBig.SetActive(true);
			add1ClockBig.SetActive(false);
			add1ClockSmall.SetActive(false);
			addMoreClockSmall.SetActive(false);
		} else {
			
			inactiveClockBig.SetActive(false);
			
			if(User.me.clock == 1 || building.next_level_points - building.current_points == 1){
				add1ClockBig.SetActive(true);
				add1ClockSmall.SetActive(false);
				addMoreClockSmall.SetActive(false);
			}else if(User.me.clock > 1 && building.next_level_points - building.current_points > 1){
				add1ClockBig.SetActive(false);
				add1ClockSmall.SetActive(true);
				addMoreClockSmall.SetActive(true);
				addMoreClocksText.text = setMaxMoreClocks(building.next_level_points - building.current_points).ToString();
			}
		}
		
		if (building.next_level_points == building.current_points) {
			upgradeButton.SetActive (true);
			upgradeProgress.SetActive(false);
		}else{
			upgradeButton.SetActive (false);
			upgradeProgress.SetActive(true);
		}
	}

	private bool getMandatoryBuilding(Store.BuildingUpgradesLevels next_level){

		if(next_level.mandatoryLevel == string.Empty)
			return true;

		// The ID is the text before the first '=' and the level is the text after the first '>'.
		// So a value like "2=>4" requires building type 2 at level 4.
		int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split('=')[0]);
		int mandatory_building_level = int.Parse(next_level.mandatoryLevel.Split('>')[1]);
		
		Store.CompanyBuildings mandatory_b = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);

		// When the required building is too low, both warnings get the text and the upgrade button
		// is grayed; resetAll hides them again on the next refresh.
		if(mandatory_b.level < mandatory_building_level){
			string warning = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_level.ToString());
			warningLevelUpgradeProgress.text = warning;
			warningLevelUpgradeButton.text = warning;

			warningLevelUpgradeButton.gameObject.SetActive(true);
			warningLevelUpgradeProgress.gameObject.SetActive(true);
			upgradeButtonImg.color = Color.gray;
			upgradeButtonText.color = Color.gray;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Caps the add-more amount at the points still missing and keeps it in maxClockPoints for
	/// addMoreClocks.
	/// </summary>
	private int setMaxMoreClocks(int diff_clocks){
		maxClockPoints = User.me.clock;

		if(maxClockPoints>diff_clocks){
			maxClockPoints = diff_clocks;
		}
		return maxClockPoints;
	}
}
