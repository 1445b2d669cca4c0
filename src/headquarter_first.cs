/*
 * Runs the panel for the building entry with building_type 1: level markers, clock point progress,
 * upgrade controls, an upgrade countdown and a stats text. Start looks the building up in
 * User.building; then resetAll hides every conditional element and refreshes workingFinish, and
 * configureLevels turns the right ones back on. Every redraw runs that pair in that order. Actions
 * go through the scene's building component, and the three public callbacks write results into the
 * cached building and redraw. checkNewClocks runs every 0.5 s and redraws when the user's clock
 * count changes, while cowntdownTime runs every second during an upgrade.
 */
using UnityEngine;
using Ricimi;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class headquarter_first : MonoBehaviour
{
    /// <summary>
    /// A reference to the entry in User.building, so changes made here also change the shared list
    /// entry.
    /// </summary>
    private Store.CompanyBuildings building;
    public Image[] levelImg;
    public Text clockPoints;
    public Text upgradeCost;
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
    public Text stats_list;
    public Image progressMask;
    public Image upgradeButtonImg;
    /// <summary>
    /// Set by setMaxMoreClocks when the add-more button is shown, and spent by addMoreClocks, so
    /// the button spends the amount it displays.
    /// </summary>
    private int maxClockPoints;
    /// <summary>
    /// Cached for Update's progress mask; it is only set while a next level exists.
    /// </summary>
    private int nextLevelPoints;
    /// <summary>
    /// Copy of building.working_finish on the _GLOBAL.getTime scale, refreshed by checkWaitingTime
    /// on every resetAll.
    /// </summary>
    private int workingFinish;
    /// <summary>
    /// The user's clock count at the last redraw; checkNewClocks compares against it.
    /// </summary>
    private int last_coin_check;

    public GameObject taps;
    public GameObject stats;
    public GameObject lvl0;
    public GameObject third;
    public GameObject tab1;
    public GameObject tab2;
    public GameObject tab3;
    public GameObject tab4;

    public void addOneClock()
    {
        // Arguments are the building type 1, the current location id and the number of clocks to
        // spend.
        FindObjectOfType<building>().useClocks(1, User.location.id, 1);
    }

    public void checkTutorial()
    {
        FindObjectOfType<Tutorial>().tutorialCheck();
    }

    public void openBuyClockpoints()
    {
        GameObject.Find("HeaderClocksBG").GetComponent<PopupOpener>().OpenPopup();
    }

    public void addMoreClocks()
    {
        FindObjectOfType<building>().useClocks(1, User.location.id, maxClockPoints);
    }

    public void upgradeBuilding()
    {
        FindObjectOfType<building>().upgradeBuilding(1, User.location.id);
    }

    public void skipTimeAsk()
    {
        // The price is the remaining time rounded up to whole hours, times DIAMONDS_PER_HOUR: 5400
        // seconds left gives 1.5 hours, which rounds to 2. skipTimeProceed runs only if the dialog
        // is confirmed.
        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime()) / 3600f)).ToString()), labels.ok);
    }

    public void skipTimeProceed()
    {
        FindObjectOfType<building>().skipBuildingTime(1, User.location.id);
    }

    public void addClocksCallback(int clocks)
    {
        // Stores the new point total on the building, then redraws.
        building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    public void upgradeBuildingCallback(WWW response)
    {
        building.working_level = int.Parse(json.get("data.building.working_level", response));
        // A started upgrade begins again at 0 points. The other values are parsed from
        // data.building, and int.Parse throws if a field is missing or not a number.
        building.current_points = 0;
        building.next_level_points = int.Parse(json.get("data.building.next_level_points", response));
        building.working_finish = int.Parse(json.get("data.building.working_finish", response));
        resetAll();
        configureLevels();
    }

    public void skipTimeCallback()
    {
        // The level is raised before Start rebuilds the stats; the finish time is cleared after.
        building.level = building.working_level;
        Start();
        building.working_finish = 0;
        resetAll();
        // resetAll has just set workingFinish to 0 and so starts no timer; this stops any
        // countdown that was already running.
        CancelInvoke("cowntdownTime");
        configureLevels();
    }

    private void checkWaitingTime()
    {
        // If building has not been looked up yet, the member access throws, and the catch looks it
        // up in User.building.
        try
        {
            workingFinish = building.working_finish;
        }
        catch (Exception)
        {
            building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 1);
            workingFinish = building.working_finish;
        }
        // The IsInvoking check keeps at most one countdown timer running, even though resetAll
        // calls this often.
        if (workingFinish > _GLOBAL.getTime() && !IsInvoking("cowntdownTime"))
        {
            InvokeRepeating("cowntdownTime", 0f, 1f);
        }
    }

    private void cowntdownTime()
    {
        // When the finish time has passed, the timer stops, Start rebuilds the panel and stats,
        // and the mask is reset to full. The text below is still written on this last tick.
        if (workingFinish < _GLOBAL.getTime())
        {
            CancelInvoke("cowntdownTime");
            Start();
            resetAll();
            configureLevels();
            progressMask.fillAmount = 1f;
        }
        Store.Time time = _GLOBAL.intToTime(workingFinish);
        waitingTimeText.text = _GLOBAL.getTimeFormat(time);
    }

    void Update()
    {
        // Eases toward the target 1 - current_points / nextLevelPoints, so 30 of 120 points gives
        // 0.75. At 60 fps, t is about 0.33, and each frame lands about two thirds of the way to
        // the target.
        if (building != null)
            progressMask.fillAmount = Mathf.Lerp(1f - (1f / nextLevelPoints) * building.current_points, progressMask.fillAmount, 20 * Time.deltaTime);
    }

    public void Start()
    {
        building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 1);
        resetAll();
        configureLevels();
        progressMask.fillAmount = 1f;
        // Polls for clock count changes made elsewhere, for example a purchase from the popup that
        // openBuyClockpoints opens.
        InvokeRepeating("checkNewClocks", 1f, 0.5f);

        tab1.SetActive(true);
        tab2.SetActive(false);
        tab3.SetActive(false);
        tab4.SetActive(false);

        // headquarter_levels is indexed by level minus one, so level 0 shows a dashed placeholder.
        stats_list.text = (building.level > 0 ? _ENV.headquarter_levels[building.level - 1] + " " + labels.drivers : " - - - ") + "\n";
        stats_list.text += User.drivers.FindAll(Drivers => Drivers.truck != 0).Count + "\n";
        stats_list.text += User.drivers.FindAll(Drivers => Drivers.truck == 0).Count + "\n";
        // At the last level, building.level is past the end of the table, so the catch writes
        // dashes instead.
        try { stats_list.text += _ENV.headquarter_levels[building.level] + "\n\n"; } catch(Exception e) { stats_list.text += " - - - \n\n"; }
        
        // Seconds since the last hire, using integer division: 7200 shows "2 hours", 90000 shows
        // one_day, and 259200 shows "3 days". A last_driver of 0 means no hire is recorded.
        int last_driver = _GLOBAL.getTime() - User.me.last_driver;
        string last_driver_hired = string.Empty;
        if (User.me.last_driver == 0)
            last_driver_hired = "- - -";
        else if (last_driver < 86400)
            last_driver_hired = last_driver / 3600 + " " + labels.hours;
        else if (last_driver < 172800)
        {
            last_driver_hired = labels.one_day;
        }
        else
        {
            last_driver_hired = last_driver / 86400 + " " + labels.days;
        }
        stats_list.text += last_driver_hired;
    }

    private void checkNewClocks()
    {
        if (last_coin_check != User.me.clock)
        {
            resetAll();
            configureLevels();
        }
    }

    private void resetAll()
    {
        // Records the current clock count, so checkNewClocks redraws only once per change.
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

        // Runs last, so configureLevels sees the current finish time.
        checkWaitingTime();
    }

    private void configureLevels()
    {
        // An upgrade whose finish time has passed is promoted locally, without waiting for the
        // server.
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


        int i = 0;
        // Colors markers 0 to level - 1, and i ends at level for the next marker. At level 2,
        // indexes 0 and 1 turn green, and index 2 turns blue if any points are in.
        for (i = 0; i < building.level; i++)
        {
            levelImg[i].color = Color.green;
        }

        // The maximum level is the number of upgrade entries for building type 1.
        int max_level = _ENV.buildings.buildings.Find(Building => Building.type == 1).upgrades.Count;

        if (i < max_level && building.current_points > 0)
        {
            levelImg[i].color = Color.blue;
        }

        if (workingFinish > _GLOBAL.getTime())
        {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(false);
            upgradeWaiting.SetActive(true);
        }
        else
        {
            upgradeWaiting.SetActive(false);
            if (building.level == max_level)
            {
                // In this branch workingFinish is not in the future; the finished badge shows only
                // when it is strictly past.
                if (workingFinish < _GLOBAL.getTime())
                {
                    upgradeFinished.SetActive(true);
                }
                else
                {
                    upgradeFinished.SetActive(false);
                }

                nextLevelDetails.SetActive(false);
            }
            else
            {
                nextLevelDetails.SetActive(true);
                // Finds the upgrade entry whose level is one above the current level.
                Store.BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find(Building => Building.type == 1).upgrades.Find(BuildingUpgradesLevels => BuildingUpgradesLevels.level == building.level + 1);

                clockPoints.text = building.current_points + " / " + building.next_level_points;
                upgradeCost.text = next_level.money.ToString("N0");
                nextLevelPoints = building.next_level_points;

                // Clock and upgrade buttons are configured only when the finish time is strictly
                // past.
                if (workingFinish < _GLOBAL.getTime())
                    setButtons(next_level);

                // Shows the requirement warnings and grays the upgrade button when a prerequisite
                // building is too low; the return value is not read here.
                getMandatoryBuilding(next_level);

                // Example: 45 of 60 points shows "75 %".
                percentProgress.text = Mathf.RoundToInt((100f / building.next_level_points) * building.current_points) + " %";
            }
        }
    }

    private void setButtons(Store.BuildingUpgradesLevels next_level)
    {
        // With no clocks, or with all points already in, only the inactive clock button shows.
        if (User.me.clock == 0 || building.next_level_points == building.current_points)
        {
            inactiveClockBig.SetActive(true);
            add1ClockBig.SetActive(false);
            add1ClockSmall.SetActive(false);
            addMoreClockSmall.SetActive(false);
        }
        else
        {
            inactiveClockBig.SetActive(false);
            // With exactly one clock, or one point missing, a single large add-one button is
            // enough.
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
                // Shows the smaller of clocks held and points missing: 10 clocks with 4 missing
                // shows 4.
                addMoreClocksText.text = setMaxMoreClocks(building.next_level_points - building.current_points).ToString();
            }
        }

        // The upgrade button appears only when the points exactly equal next_level_points;
        // otherwise the progress view shows.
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

    private bool getMandatoryBuilding(Store.BuildingUpgradesLevels next_level)
    {
        // An empty requirement means no prerequisite building.
        if (next_level.mandatoryLevel == string.Empty)
            return true;

        // Takes the id before '=' and the level after '>'; for example, "3=>2" requires building
        // type 3 at level 2.
        int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split(new char[] {'='})[0]);
        int mandatory_building_id_level = int.Parse( next_level.mandatoryLevel.Split(new char[] { '>' })[1]);

        // This local variable hides the building field and refers to the prerequisite building
        // instead.
        Store.CompanyBuildings building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);


        if (building.level < mandatory_building_id_level)
        {
            // Both warning texts get the same message, built from the building's display name and
            // the required level.
            warningLevelUpgradeButton.text = warningLevelUpgradeProgress.text = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_id_level.ToString());

            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);
            upgradeButtonImg.color = Color.gray;
            upgradeButtonText.color = Color.gray;
            return false;
        }
        else
        {
            return true;
        }
    }

    private int setMaxMoreClocks(int diff_clocks)
    {
        // Limits the amount to the clocks the user holds and the points still missing.
        maxClockPoints = User.me.clock;
        if(maxClockPoints > diff_clocks)
        {
            maxClockPoints = diff_clocks;
        }
        return maxClockPoints;
    }
}
