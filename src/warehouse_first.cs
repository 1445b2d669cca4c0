/*
 * Runs the upgrade panel for the user's building of type 8. It caches that building's record from
 * User.building, shows or hides panel objects by level, upgrade timer and clock points, and passes
 * button presses to the building component. Each server callback updates the cached record and
 * then calls resetAll followed by configureLevels. resetAll hides the controls and starts a
 * one-second countdown while working_finish is still ahead. Start also polls checkNewClocks every
 * half second, and Update eases the progress mask toward the current share of points.
 */
using System;
using Store;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

public class warehouse_first : MonoBehaviour
{
	/// <summary>
	/// Cached record, found in Start; checkWaitingTime looks it up again if reading it throws.
	/// </summary>
	CompanyBuildings building;
	public Image[]		levelImg;

	public Text		clockPoints;
	public Text		upgradeCost;
	public Text		stats_list;

	public GameObject	inactiveClockBig;
	public GameObject	add1ClockBig;
	public GameObject	add1ClockSmall;
	public GameObject	addMoreClockSmall;
	public GameObject	upgradeButton;
	public GameObject	upgradeProgress;
	public GameObject	upgradeWaiting;
	public GameObject	upgradeFinished;
	public GameObject	nextLevelDetails;
	public Text		warningLevelUpgradeButton;
	public Text		warningLevelUpgradeProgress;

	public Text		percentProgress;

	public Text		addMoreClocksText;
	public Text		upgradeButtonText;
	public Text		waitingTimeText;

	public Image		progressMask;

	public Image		upgradeButtonImg;
	public GameObject	taps;
	public GameObject	stats;
	public GameObject	lvl0;
	public GameObject	root;
	public GameObject	third;

	/// <summary>
	/// Set by setMaxMoreClocks when the add-more label is built; addMoreClocks spends this count.
	/// </summary>
	int			maxClockPoints;
	/// <summary>
	/// Copied in configureLevels when a next level exists and no upgrade is running; Update divides
	/// by it.
	/// </summary>
	int			nextLevelPoints;
	int			workingFinish;
	/// <summary>
	/// Clock count seen at the last resetAll; checkNewClocks compares against it.
	/// </summary>
	int			last_coin_check;

	public void		addOneClock()
	{
		FindObjectOfType<building>().useClocks(8, User.location.id, 1);
	}
	public void		openBuyClockpoints()
	{
		GameObject.Find("HeaderClocksBG").GetComponent<PopupOpener>().OpenPopup();
	}
	public void		addMoreClocks()
	{
		FindObjectOfType<building>().useClocks(8, User.location.id, maxClockPoints);
	}
	public void		upgradeBuilding()
	{
		FindObjectOfType<building>().upgradeBuilding(8, User.location.id);
	}

	public void		skipTimeAsk()
	{
		// Price is DIAMONDS_PER_HOUR times the remaining hours rounded up, e.g. 5400 s left gives
		// 1.5, so 2 hours are charged; confirming calls skipTimeProceed.
		FindObjectOfType<messages>().printDialogPopup(new UnityEngine.Events.UnityAction(skipTimeProceed),
			labels.are_you_hurry,
			labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime())/3600f)).ToString()),
			labels.ok
			);
	}
	public void		skipTimeProceed()
	{
		FindObjectOfType<building>().skipBuildingTime(8, User.location.id);
	}

	public void		addClocksCallback(int clocks)
	{
		// The value passed replaces current_points rather than adding to it.
		building.current_points = clocks;
		resetAll();
		configureLevels();
	}
	public void		upgradeBuildingCallback(WWW response)
	{
		building.working_level = int.Parse(json.get("data.building.working_level", response));
		// Points restart at zero for the level now being worked on; resetAll then reads the new
		// working_finish and starts the countdown.
		building.current_points = 0;
		building.next_level_points = int.Parse(json.get("data.building.next_level_points", response));
		building.working_finish = int.Parse(json.get("data.building.working_finish", response));
		resetAll();
		configureLevels();
	}
	public void		skipTimeCallback()
	{
		// The level is raised before Start rebuilds the stats and schedules checkNewClocks again.
		// The finish time is then cleared so the skipped upgrade counts as finished at once.
		building.level = building.working_level;
		Start();
		building.working_finish = 0;
		resetAll();
		// resetAll saw a finish of 0 and started nothing, so this only stops a countdown already
		// running.
		CancelInvoke("cowntdownTime");

		configureLevels();
	}

	/**
	 * hide building station
	 */
	public void		hideStation()
	{
		root.SetActive(false);
	}

	/**
	 * go back to station
	 */
	public void		unhideStation()
	{
		root.SetActive(true);
	}
	/**
	 * measure passing time from getting building waiting time
	 */
	void		checkWaitingTime()
	{
		// If building is null the read throws, and the record is fetched again by type.
		try {	workingFinish = building.working_finish; }
		catch (Exception)
		{
			building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 8);
			workingFinish = building.working_finish;
		}
		// The IsInvoking check keeps repeated resetAll calls from stacking several countdowns.
		if (workingFinish > _GLOBAL.getTime() && !IsInvoking("cowntdownTime"))
		{
			InvokeRepeating("cowntdownTime", 0, 1);
		}
	}
	/**
	 * show connected waiting time
	 */
	void		cowntdownTime()
	{
		// Once the finish time passes, the countdown stops and Start rebuilds the panel; the text
		// below is still written one last time.
		if (workingFinish <= _GLOBAL.getTime())
		{
			CancelInvoke("cowntdownTime");
			Start();
			resetAll();
			configureLevels();
			progressMask.fillAmount = 1;
		}

		Store.Time t = _GLOBAL.intToTime(workingFinish);
		waitingTimeText.text = _GLOBAL.getTimeFormat(t);
    }
	/**
	 * animate the progress mask towards the current points
	 */
	void		Update()
	{
		if (building != null)
		progressMask.fillAmount = Mathf.Lerp(1 - ((1f / nextLevelPoints) * building.current_points), progressMask.fillAmount, 20 * (UnityEngine.Time.deltaTime));
	}

    public void		Start()
	{
		building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 8);
		resetAll();
		configureLevels();
		progressMask.fillAmount = 1;
		// After a 1 s delay, polls for clock changes every 0.5 s.
		InvokeRepeating("checkNewClocks", 1f, 0.5f);
		// Level 0 shows the lvl0 panel only, so no stats are built.
		if (building.level == 0)
			return;

		// The current capacity is at index level-1 and the next at index level; with metric off
		// both are multiplied by 2205.
		if (_ENV.metric)
			stats_list.text = _ENV.warehouse_levels[building.level - 1].ToString("N0") + labels.tUnit + "\n" ;
		else
			stats_list.text = (_ENV.warehouse_levels[building.level - 1] * 2205).ToString("N0") + labels.tUnit + "\n" ;

		try
		{
			if (_ENV.metric)
				stats_list.text += _ENV.warehouse_levels[building.level].ToString("N0") + labels.tUnit + "\n\n\n" ;
			else
				stats_list.text += (_ENV.warehouse_levels[building.level] * 2205).ToString("N0") + labels.tUnit + "\n\n\n" ;
		}
		catch (Exception)
		{
			// At the last level the index level is out of range, and dashes stand in for the next
			// capacity.
			stats_list.text += " - - - \n\n\n";
		}


		// route list
		stats_list.text += (User.trucks.FindAll(UserTruck => UserTruck.city == User.company.city_id)
							.FindAll(UserTruck => UserTruck.for_city == 1)
							.FindAll(UserTruck => UserTruck.route_destination != 0)).Count + "\n" +
							(User.trucks.FindAll(UserTruck => UserTruck.city == User.company.city_id )
							.FindAll(UserTruck => UserTruck.for_city == 1)
							.FindAll(UserTruck => UserTruck.route_destination == 0)).Count + "\n"+
						  " \n\n" +
						  User.trucks.FindAll(UserTruck => UserTruck.action == "LongHaulLoad-ThenReturn").Count + "\n" +
						  User.trucks.FindAll(UserTruck => UserTruck.action == "LongHaulReturnWithCargo").Count;

	}

	/**
	 * refresh the display when the amount of free clocks changes
	 */
	void		checkNewClocks()
	{
		// Rebuilds only when the free clock count changed since the last resetAll.
		if (last_coin_check != User.me.clock)
		{
			resetAll();
			configureLevels();
		}
	}

	/**
	 * update all content
	 */
	void		resetAll()
	{
		// Everything is hidden first; configureLevels and setButtons turn the needed objects back
		// on.
		last_coin_check = User.me.clock;
		add1ClockBig.SetActive(false);
		add1ClockSmall.SetActive(false);
		addMoreClockSmall.SetActive(false);

		warningLevelUpgradeButton.gameObject.SetActive(false);
		warningLevelUpgradeProgress.gameObject.SetActive(false);
		upgradeButtonImg.color = Color.white;
		upgradeButtonText.color = Color.white;
		upgradeFinished.SetActive(false);
		upgradeButton.SetActive(false);
		upgradeProgress.SetActive(false);
		upgradeWaiting.SetActive(false);
		nextLevelDetails.SetActive(false);
		checkWaitingTime();
	}


	/**
	 * display if building station is working or waiting
	 */
	void		configureLevels()
	{
		// If an upgrade's finish time has already passed, the record is promoted here without
		// waiting for a callback.
		if (building.level < building.working_level && building.working_finish < _GLOBAL.getTime())
		{
			building.level = building.working_level;
		}

		if (building.level == 0)
		{
			taps.SetActive(false);
			stats.SetActive(false);
			lvl0.SetActive(true);
			third.SetActive(false);
		}
		else
		{
			taps.SetActive(true);
			stats.SetActive(true);
			lvl0.SetActive(false);
			third.SetActive(true);
		}

		int id;
		// The first level images turn green; id ends at level, so the next image turns blue if
		// points were added, e.g. level 2 colours 0 and 1 green and 2 blue.
		for (id = 0; id < building.level; id++)
			levelImg[id].color = Color.green;

		// The maximum level is the number of upgrade entries for type 8.
		int MAX_LEVEL = _ENV.buildings.buildings.Find(Building => Building.type == 8).upgrades.Count;
		if (id < MAX_LEVEL)
			if (building.current_points > 0)
				levelImg[id].color = Color.blue;

		// This reads the workingFinish field set by checkWaitingTime, so resetAll must run before
		// this method.
		if (workingFinish > _GLOBAL.getTime())
		{
			upgradeButton.SetActive(false);
			upgradeProgress.SetActive(false);
			upgradeWaiting.SetActive(true);
		}
		else
		{
			upgradeWaiting.SetActive(false);

			if (building.level == MAX_LEVEL)
			{
				// Finished is shown only when the finish time is strictly in the past.
				if (workingFinish < _GLOBAL.getTime())
					upgradeFinished.SetActive(true);
				else
					upgradeFinished.SetActive(false);
				nextLevelDetails.SetActive(false);
			}
			else
			{
				nextLevelDetails.SetActive(true);

				// level details
				BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find(Building => Building.type == 8).upgrades.Find(BuildingUpgradesLevels => BuildingUpgradesLevels.level == building.level + 1);
				clockPoints.text = building.current_points + " / " + building.next_level_points;
				upgradeCost.text = next_level.money.ToString("N0");
				nextLevelPoints = building.next_level_points;

				// When the finish time equals the current second, no buttons are set.
				if (workingFinish < _GLOBAL.getTime())
					setButtons(next_level);

				// The return value is ignored; the warnings and grey colouring are the effect.
				getMandatoryBuilding(next_level);
				// For example, 3 of 7 points gives 42.86, shown as 43 %.
				percentProgress.text = Mathf.RoundToInt(100f / building.next_level_points * building.current_points) + " %";
			}
		}
	}
	/**
	 * display correct upgrade buttons depending on next level current free clocks
	 */
	void		setButtons(BuildingUpgradesLevels next_level)
	{

		// No free clocks or full points shows the inactive clock; one clock or one missing point
		// shows the single big button; otherwise add-one and add-more appear.
		if (User.me.clock == 0 || building.next_level_points == building.current_points )
		{
			inactiveClockBig.SetActive(true);
			add1ClockBig.SetActive(false);
			add1ClockSmall.SetActive(false);
			addMoreClockSmall.SetActive(false);
		}
		else
		{
			inactiveClockBig.SetActive(false);
			if (User.me.clock == 1 || building.next_level_points - building.current_points == 1)
			{
				add1ClockBig.SetActive(true);
				add1ClockSmall.SetActive(false);
				addMoreClockSmall.SetActive(false);
			}
			else if (User.me.clock > 1 && building.next_level_points - building.current_points > 1)
			{
				add1ClockBig.SetActive(false);
				add1ClockSmall.SetActive(true);
				addMoreClockSmall.SetActive(true);
				addMoreClocksText.text = setMaxMoreClocks(building.next_level_points - building.current_points).ToString();
			}
		}

		// The upgrade button shows only when points exactly equal the requirement.
		if (building.next_level_points == building.current_points)
		{
			upgradeButton.SetActive(true);
			upgradeProgress.SetActive(false);
		}
		else
		{
			upgradeButton.SetActive(false);
			upgradeProgress.SetActive(true);
		}
	}

	/**
	 * check if mandatory building is upgraded
	 */
	bool		getMandatoryBuilding(BuildingUpgradesLevels next_level)
	{
		if (next_level.mandatoryLevel == String.Empty)
			return true;

		// The id is the text before '=' and the level the text after '>', so "3=>2" requires
		// building 3 at level 2.
		int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split('=')[0]);
		int mandatory_building_level = int.Parse(next_level.mandatoryLevel.Split('>')[1]);
		CompanyBuildings mandatory_building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);

		if (mandatory_building.level < mandatory_building_level)
		{
			warningLevelUpgradeButton.text = warningLevelUpgradeProgress.text = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_level.ToString());
			warningLevelUpgradeButton.gameObject.SetActive(true);
			warningLevelUpgradeProgress.gameObject.SetActive(true);
			upgradeButtonImg.color = Color.gray;
			upgradeButtonText.color = Color.gray;
			return false;
		}
		return true;
	}

	/**
	 * maximum clocks to be added; by amount of free clock amount
	 */
	int 		setMaxMoreClocks(int diff_clocks)
	{
		// Returns the smaller of free clocks and missing points, e.g. 10 free and 4 missing gives
		// 4.
		maxClockPoints = User.me.clock;
		if (maxClockPoints > diff_clocks)
			maxClockPoints = diff_clocks;
		return maxClockPoints;
	}
}
