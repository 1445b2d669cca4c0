/*
 * Drives the garage building panel: it takes the garage record from User.building and shows the
 * levels reached, the clock points collected toward the next level, the upgrade cost, any level
 * required of another building, and a countdown while an upgrade runs. Its buttons pass clock
 * spending, upgrades and time skips to the building component, whose server callbacks write the
 * returned values into the shared building record and redraw. Each redraw calls resetAll and then
 * configureLevels: resetAll hides every conditional widget and refreshes workingFinish, and
 * configureLevels turns the right ones back on. Start also fills the stats text with truck counts
 * and the time since the last truck.
 */
using UnityEngine;
using Store;
using UnityEngine.UI;
using UnityEngine.Events;

public class garage_first : MonoBehaviour {
	private CompanyBuildings building;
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
	public GameObject taps;
	public GameObject stats;
	public GameObject lvl0;
	public GameObject root;
	public GameObject register_plate_panel;
	public GameObject driversPanel;
	public GameObject third;
	public GameObject tab1;
	public GameObject tab2;
	public GameObject tab3;
	public GameObject tab4;
	public GameObject tab5;

	/// <summary>
	/// Set by setMaxMoreClocks during configureLevels; addMoreClocks spends this many clocks, so it
	/// holds the number last shown on the button.
	/// </summary>
	int maxClockPoints;
	int nextLevelPoints;
	/// <summary>
	/// Copy of building.working_finish, refreshed in checkWaitingTime; the countdown and
	/// configureLevels compare it with _GLOBAL.getTime().
	/// </summary>
	int workingFinish;
	/// <summary>
	/// User.me.clock as it was at the last resetAll; checkNewClocks redraws when the two differ.
	/// </summary>
	int last_coin_check;
	
	public void addOneClock () {
		FindObjectOfType<building> ().useClocks (Store.BuildingType.Garage, User.location.id, 1);
	}
	public void checkTutorial () {
		FindObjectOfType<Tutorial> ().tutorialCheck ();
	}
	public void openBuyClockpoints () {
		GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
	}
	public void addMoreClocks () {
		// Spends the smaller of clocks owned and points still missing, as computed at the last
		// redraw.
		FindObjectOfType<building> ().useClocks (Store.BuildingType.Garage, User.location.id, maxClockPoints);
	}
	public void upgradeBuilding () {
		FindObjectOfType<building> ().upgradeBuilding (Store.BuildingType.Garage, User.location.id);
	}
	public void skipTimeAsk () {
		//ask for diamonds
		UnityAction callback = skipTimeProceed;
		// Price is DIAMONDS_PER_HOUR times the remaining hours rounded up; for example, 5400
		// seconds left gives 1.5 and then 2, so twice the hourly rate.
		FindObjectOfType<messages> ().printDialogPopup (callback, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace ("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime()) / 3600f)).ToString()), labels.ok);
	}
	public void skipTimeProceed () {
		FindObjectOfType<building> ().skipBuildingTime (Store.BuildingType.Garage, User.location.id);
	}
	//response from server
	public void addClocksCallback (int clocks) {
	   	building.current_points = clocks;
   		resetAll ();
		configureLevels ();
	}
	//response from server
	public void upgradeBuildingCallback (WWW response) {
    	// The server's values replace the working level, target and finish time, and collected
    	// points go back to zero for the new level.
    	building.working_level = int.Parse (json.get ("data.building.working_level", response));
   		building.current_points = 0;
   		building.next_level_points = int.Parse (json.get ("data.building.next_level_points", response));
   	 	building.working_finish = int.Parse (json.get ("data.building.working_finish", response));
   	 	
   	 	resetAll ();
		configureLevels ();
	}
	//response from server
	public void skipTimeCallback () {
		// The upgrade is marked finished locally before Start reloads the building and rebuilds
		// the stats text.
   	 	building.working_finish = 0;
   	 	building.level = building.working_level;
		Start ();

   	 	resetAll ();
   	 	// With working_finish now 0, checkWaitingTime inside resetAll does not start the countdown
   	 	// again, so cancelling here stops it.
   	 	CancelInvoke ("cowntdownTime");
		configureLevels ();
	}
	public void hideGarage () {
		root.SetActive (false);
	}
	public void unhideGarage () {
		root.SetActive(true);
	}
	private void checkWaitingTime () {
		// If building is still null, reading it throws; the garage record is then looked up from
		// User.building before the finish time is read.
		try{
			workingFinish = building.working_finish;
		} catch (System.Exception e) {
			building = User.building.Find (delegate (CompanyBuildings CompanyBuildings) {
				return CompanyBuildings.building_type == Store.BuildingType.Garage;
			});
			workingFinish = building.working_finish;
		}
		if (workingFinish > _GLOBAL.getTime () ) {
			// The IsInvoking guard keeps repeated resetAll calls from stacking several one-second
			// countdowns.
			if (!IsInvoking ("cowntdownTime")) {
				InvokeRepeating ("cowntdownTime", 0.0f, 1.0f);
			}
		}
	}
	private void cowntdownTime () {
		// When the timer runs out the countdown stops and the whole panel is rebuilt.
		if (workingFinish <= _GLOBAL.getTime () ) {
			CancelInvoke ("cowntdownTime");
			// Start reloads the building, and configureLevels then promotes the level because
			// working_finish has passed.
			Start ();
   	 		resetAll ();
			configureLevels ();
			progressMask.fillAmount = 1.0f;
		}
		// The remaining-time text is still written on the tick that stops the countdown.
		Store.Time t =  _GLOBAL.intToTime( workingFinish ) ;
		waitingTimeText.text = _GLOBAL.getTimeFormat( t ) ;
	}
	private void Update () {
		if (building != null) {
			// The target fill is the unfilled share 1 - current/next; for example, 3 of 10 points
			// gives 0.7. With weight 20*deltaTime, the result is blended with the previous fill
			// but leans toward the target.
			progressMask.fillAmount = Mathf.Lerp (1 - (1f / nextLevelPoints) * building.current_points, progressMask.fillAmount, 20 * UnityEngine.Time.deltaTime);
		}
	}
	public void Start () {
		 building = User.building.Find (delegate (CompanyBuildings CompanyBuildings) {
			return CompanyBuildings.building_type == Store.BuildingType.Garage;
		});
		
		resetAll ();
		configureLevels ();
		// The mask starts full, and Update then eases it down to the real progress.
		progressMask.fillAmount = 1.0f;

		InvokeRepeating ("checkNewClocks", 1.0f, 0.5f);
		tab1.SetActive(true);
		tab2.SetActive(false);
		tab3.SetActive(false);
		tab4.SetActive(false);
		tab5.SetActive(false);
		register_plate_panel.SetActive(false);
		driversPanel.SetActive(false);

		// The entry for the current level is at array index level - 1 and is labelled as trucks.
		stats_list.text = _ENV.garage_levels[building.level - 1] + " " + labels.trucks + "\n";
		// The next two lines count trucks with for_city 0 and for_city 1.
		stats_list.text += User.trucks.FindAll (delegate (UserTruck UserTruck) {
			return UserTruck.for_city == 0;
		}).Count + "\n";
		stats_list.text += User.trucks.FindAll (delegate (UserTruck UserTruck) {
			return UserTruck.for_city == 1;
		}).Count + "\n";
		// A last_truck of 0 means no truck yet and shows dashes.
		int last_truck_seconds = _GLOBAL.getTime () - User.me.last_truck;
		string last_truck_ago = string.Empty;
		if (User.me.last_truck == 0) {
			last_truck_ago = "- - -";
		} else if (last_truck_seconds < (1 * 60 * 60 * 24)) {
			last_truck_ago = (last_truck_seconds / (60 * 60)) + " " + labels.hours;
		} else if (last_truck_seconds < (2 * 60 * 60 * 24)) {
			last_truck_ago = labels.one_day;
		} else {
			last_truck_ago = (last_truck_seconds / (60 * 60 * 24)) + " " + labels.days;
		}
		try {
			// This is the next level's entry; past the end of garage_levels the index throws and
			// dashes are shown instead.
			stats_list.text += _ENV.garage_levels[building.level] + " " + labels.trucks + "\n\n";
		} catch (System.Exception e) {
			stats_list.text += " - - - " + "\n\n";
		}
		stats_list.text += last_truck_ago;
	}
	private void checkNewClocks () {
		if (last_coin_check != User.me.clock) {
			resetAll ();
			configureLevels ();
		}
	}
	private void resetAll () {
		// Recording the clock count here stops checkNewClocks from redrawing until the count
		// changes again.
		last_coin_check = User.me.clock;
		add1ClockBig.SetActive (false);
		add1ClockSmall.SetActive (false);
		addMoreClockSmall.SetActive (false);

		warningLevelUpgradeButton.gameObject.SetActive(false);
		warningLevelUpgradeProgress.gameObject.SetActive(false);
		upgradeButtonImg.color = Color.white;
		upgradeButtonText.color = Color.white;

		upgradeFinished.SetActive (false);
		upgradeButton.SetActive (false);
		upgradeProgress.SetActive (false);
		upgradeWaiting.SetActive (false);
		nextLevelDetails.SetActive (false);
		// This refreshes workingFinish, which configureLevels reads right after.
		checkWaitingTime ();
	}

	private void configureLevels () {
		//push normal level if finished upgrading
		if (building.level < building.working_level && building.working_finish < _GLOBAL.getTime ()) {
			building.level = building.working_level;
		}
		//configuring garage sections
		if (building.level == 0) {
			taps.SetActive (false);
			stats.SetActive (false);
			lvl0.SetActive (true);
			third.SetActive (false);
		} else {
			taps.SetActive (true);
			stats.SetActive (true);
			lvl0.SetActive (false);
			third.SetActive (true);
		}
		
		int counter_level_green = 0;
		//set circles green 
		for (counter_level_green = 0; counter_level_green < building.level; counter_level_green++) {
			levelImg [counter_level_green].color = Color.green;
		}
		//set inprogress circle
		int max_level = _ENV.buildings.buildings.Find (delegate (Building Building) {
			return Building.type == Store.BuildingType.Garage;
		}).upgrades.Count;
		// The next circle turns blue only when some points are collected and the garage is below
		// the highest level.
		if (counter_level_green < max_level && building.current_points > 0) {
			levelImg [counter_level_green].color = Color.blue;
		}
		
		if (workingFinish > _GLOBAL.getTime () ) {
				// While the timer runs, only the waiting panel is shown, and the point and cost
				// details stay hidden from resetAll.
				upgradeButton.SetActive (false);
				upgradeProgress.SetActive (false);
				upgradeWaiting.SetActive (true);
		} else {
			upgradeWaiting.SetActive (false);
			if (building.level == max_level) {
				// At the highest level the finished badge shows once the timer has passed; in the
				// exact second of equality neither badge nor details show.
				if ( workingFinish < _GLOBAL.getTime ()) {
					upgradeFinished.SetActive (true);
				} else {
					upgradeFinished.SetActive (false);	
				}
				nextLevelDetails.SetActive (false);
			} else {
				nextLevelDetails.SetActive (true);
				BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find (delegate (Building Building) {
					return Building.type == Store.BuildingType.Garage;
				}).upgrades.Find (delegate (BuildingUpgradesLevels BuildingUpgradesLevels) {
					return BuildingUpgradesLevels.level == (building.level + 1);
				});
				clockPoints.text = building.current_points + " / " + building.next_level_points;
				upgradeCost.text = (next_level.money).ToString("N0");
				nextLevelPoints = building.next_level_points;
				// set upgrade button state, pannello progresso o massimo livello raggiunto
				if (workingFinish < _GLOBAL.getTime ()) {
					setButtons (next_level);
				}
				// The return value is ignored; the call only shows warnings and greys the upgrade
				// button.
				getMandatoryBuilding (next_level);
				
				// The value is computed as 100 / next * current; for example, 7 of 20 points gives
				// 35 %.
				percentProgress.text = Mathf.RoundToInt(100f /  building.next_level_points * building.current_points) + " %";
			}
		}
	}
		
	//set the clocks buttons
	private void setButtons (BuildingUpgradesLevels next_level) {
		// With no clocks owned, or all points collected, only the inactive big clock shows.
		if (User.me.clock == 0 || building.next_level_points == building.current_points) {
			inactiveClockBig.SetActive (true);
			add1ClockBig.SetActive (false);
			add1ClockSmall.SetActive (false);
			addMoreClockSmall.SetActive (false);
		} else {
			inactiveClockBig.SetActive (false);
			// With exactly one clock owned, or one point missing, a single large add-one button
			// shows.
			if (User.me.clock == 1 ||  (building.next_level_points - building.current_points) == 1) {
				 add1ClockBig.SetActive (true);
				 add1ClockSmall.SetActive (false);
				 addMoreClockSmall.SetActive (false);
			} else if (User.me.clock > 1 && (building.next_level_points - building.current_points) > 1) {
				add1ClockBig.SetActive (false);
				add1ClockSmall.SetActive (true);
				addMoreClockSmall.SetActive (true);
				addMoreClocksText.text = setMaxMoreClocks (building.next_level_points - building.current_points).ToString ();
			}
		}
		//set the upgrade button state, pannello progresso o massimo livello raggiunto
		if (building.next_level_points == building.current_points) {
			upgradeButton.SetActive (true);
			upgradeProgress.SetActive (false);
		} else {
			upgradeButton.SetActive (false);
			upgradeProgress.SetActive (true);
		}
	}
	private bool getMandatoryBuilding (BuildingUpgradesLevels next_level) {
		//si può costruire?
		if (next_level.mandatoryLevel == string.Empty) { return true; }
		// The text before the first '=' is the required building type, and the text after the
		// first '>' is its level; for example "2=>3" gives building 2, level 3.
		int mandatory_building_id = int.Parse (next_level.mandatoryLevel.Split ('=')[0]);
		int mandatory_building_level = int.Parse(next_level.mandatoryLevel.Split ('>')[1]);
		
		CompanyBuildings mandatory_building = User.building.Find( delegate (CompanyBuildings CompanyBuildings) {
			return CompanyBuildings.building_type == mandatory_building_id;
		});
		// Warnings show on both panels and the button turns grey; resetAll sets them back to white
		// on the next redraw.
		if (mandatory_building.level < mandatory_building_level) {
			warningLevelUpgradeButton.text = warningLevelUpgradeProgress.text = labels.upgrade_building_mandatory.Replace ("%building%", labels.building_array[mandatory_building_id] ).Replace ("%level%", mandatory_building_level.ToString ());
			warningLevelUpgradeButton.gameObject.SetActive(true);
			warningLevelUpgradeProgress.gameObject.SetActive(true);
			upgradeButtonImg.color = Color.gray;
			upgradeButtonText.color = Color.gray;
			return false;
		}
		return true;
	}
	
	private int setMaxMoreClocks (int diff_clocks) {

		// The count is capped at the points still missing; for example, 12 clocks owned with 5
		// missing gives 5.
		maxClockPoints = User.me.clock;
		
		if (maxClockPoints > diff_clocks) {
			maxClockPoints = diff_clocks;
		}
		return maxClockPoints;
	}
}
