/*
 * Shows the partnership building (building type 7) and lets the player upgrade it. The player adds
 * clock points until the next level's target is reached. Then an upgrade starts a timed build,
 * which can be sped up with diamonds. Server actions go through the building component; its
 * callbacks write the new values into the shared CompanyBuildings entry. resetAll hides every
 * conditional control and refreshes the finish time, and configureLevels then shows the right
 * ones, so the two always run in that order. A repeating check rebuilds the panel when the
 * player's clock balance changes, and Update eases the progress bar toward the current fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class partnership_first : MonoBehaviour {

    /// <summary>
    /// Points at the entry for building type 7 in User.building, so changes made here are seen
    /// wherever that entry is read.
    /// </summary>
    public Store.CompanyBuildings building;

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
    public GameObject third;

    /// <summary>
    /// maxClockPoints is set by setMaxMoreClocks and later sent by addMoreClocks; nextLevelPoints
    /// feeds the progress bar in Update.
    /// </summary>
    private int maxClockPoints;
    private int nextLevelPoints;

    /// <summary>
    /// workingFinish is the build's end time, copied from the building by checkWaitingTime.
    /// last_coin_check is the clock balance when the panel was last rebuilt.
    /// </summary>
    private int workingFinish;
    private int last_coin_check;

    public void addOneClock()
    {
        // The generic argument names the building component class, not the building field. Type 7
        // and the player's location identify this building to the server.
        GameObject.FindObjectOfType<building>().useClocks(7, User.location.id, 1);
    }

    public void openBuyClockpoints()
    {
        GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    public void addMoreClocks()
    {
        // Sends the amount last worked out by setMaxMoreClocks, so it relies on setButtons having
        // run.
        GameObject.FindObjectOfType<building>().useClocks(7, User.location.id, maxClockPoints);
    }

    public void upgradeBuilding()
    {
        GameObject.FindObjectOfType<building>().upgradeBuilding(7, User.location.id);
    }

    public void skipTimeAsk()
    {
        // The cost is rounded up to whole hours: 5400 seconds left gives ceil(1.5) = 2 hours times
        // DIAMONDS_PER_HOUR. The float cast keeps the division from truncating before the
        // rounding.
        GameObject.FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt(((float)(workingFinish - _GLOBAL.getTime()) / 3600))).ToString()), labels.ok);
    }

    public void skipTimeProceed()
    {
        GameObject.FindObjectOfType<building>().skipBuildingTime(7, User.location.id);
    }

    public void addClocksCallback(int clocks)
    {
        // The server's total replaces the local point count, then the panel is rebuilt.
        building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    public void upgradeBuildingCallback(WWW response)
    {
        // Starting an upgrade clears the points and loads the new target and finish time from the
        // reply.
        building.working_level = int.Parse(json.get("data.building.working_level", response, string.Empty));
        building.current_points = 0;
        building.next_level_points = int.Parse(json.get("data.building.next_level_points", response, string.Empty));
        building.working_finish = int.Parse(json.get("data.building.working_finish", response, string.Empty));
        resetAll();
        configureLevels();
    }

    public void skipTimeCallback()
    {
        // The level is raised before Start rebuilds the stats; the finish time is cleared after.
        building.level = building.working_level;
        this.Start();
        building.working_finish = 0;
        resetAll();
        CancelInvoke("cowntdownTime");
        configureLevels();
        // At level 1 the building has just left level 0, so the whole window is reopened on its
        // first tab to show the tabs and stats.
        if (building.level == 1)
        {
            GetComponent<partnership>().openTab1();
        }
    }

    /*
     * /   /   HIDE   \   \
    */

    public void hideStation()
    {
        this.root.SetActive(false);
    }

    public void unhideStation()
    {
        this.root.SetActive(true);
    }

    private void checkWaitingTime()
    {
        try
        {
            // If reading the building throws, for example when it has not been looked up yet, it
            // is found again by type 7.
            this.workingFinish = building.working_finish;
        }
        catch (Exception)
        {
            this.building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 7);
            this.workingFinish = building.working_finish;
        }

        // The IsInvoking check keeps repeated resetAll calls from stacking more than one
        // countdown.
        if (this.workingFinish > _GLOBAL.getTime() && !IsInvoking("cowntdownTime"))
        {
            InvokeRepeating("cowntdownTime", 0, 1);
        }
    }

    void cowntdownTime()
    {
        // Once the timer has run out the countdown stops and the whole panel rebuilds.
        if (this.workingFinish <= _GLOBAL.getTime())
        {
            CancelInvoke("cowntdownTime");
            Start();
            resetAll();
            configureLevels();
            progressMask.fillAmount = 1;
        }

        // The time text is still written on the final tick, after the panel has been rebuilt.
        Store.Time clock = _GLOBAL.intToTime(this.workingFinish);
        waitingTimeText.text = _GLOBAL.getTimeFormat(clock);
    }

    void Update()
    {
        if (this.building != null)
            progressMask.fillAmount = Mathf.Lerp((1 - (1f / this.nextLevelPoints) * this.building.current_points), progressMask.fillAmount, 20 * Time.deltaTime);
    }

    // Use this for initialization
    public void Start()
    {
        this.building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 7);

        resetAll();
        configureLevels();
        progressMask.fillAmount = 1;

        // Every call of Start adds this poll, which runs every 0.5 s after a one-second delay.
        InvokeRepeating("checkNewClocks", 1, 0.5f);

        // At level 0 there are no stats to show, so the stats text is left as it was.
        if (this.building.level == 0)
        {
            return;
        }

        stats_list.text = _ENV.part_levels[this.building.level - 1].ToString("N0") + "\n";
        try
        {
            // part_levels has no entry past the top level; the lookup throws and the dashes are
            // shown instead.
            stats_list.text = stats_list.text + _ENV.part_levels[this.building.level].ToString("N0") + "\n\n\n";
        }
        catch (Exception)
        {
            stats_list.text = stats_list.text + " - - - \n\n\n";
        }

    }

    private void checkNewClocks()
    {
        // A change in the player's clock balance, from buying or spending clocks, means the add
        // buttons may need to change.
        if (last_coin_check != User.me.clock)
        {
            resetAll();
            configureLevels();
        }
    }

    private void resetAll()
    {
        // Recording the balance here stops checkNewClocks from rebuilding again until it changes.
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

        // configureLevels reads workingFinish, so it has to be refreshed before that runs.
        checkWaitingTime();
    }

    private void configureLevels()
    {
        // A finished build is promoted to its working level locally, without waiting for the
        // server.
        if (building.level < building.working_level && building.working_finish < _GLOBAL.getTime())
            building.level = building.working_level;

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

        int x = 0;

        // After the loop x equals the level. At level 2 with 3 points toward level 3, images 0 and
        // 1 turn green and image 2 blue.
        for (x = 0; x < building.level; x++)
        {
            levelImg[x].color = Color.green;
        }

        // The maximum level is the number of upgrade entries defined for type 7.
        int maxLevel = _ENV.buildings.buildings.Find(Building => Building.type == 7).upgrades.Count;
        if (x < maxLevel && building.current_points > 0) levelImg[x].color = Color.blue;

        if (this.workingFinish > _GLOBAL.getTime())
        {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(false);
            upgradeWaiting.SetActive(true);
        }
        else
        {
            upgradeWaiting.SetActive(false);

            if (building.level == maxLevel)
            {
                // The finished marker needs the finish time to be strictly past; a finish time
                // equal to now shows neither it nor the waiting panel.
                if (this.workingFinish < _GLOBAL.getTime()) upgradeFinished.SetActive(true);
                else upgradeFinished.SetActive(false);
                nextLevelDetails.SetActive(false);
            }
            else
            {
                nextLevelDetails.SetActive(true);

                // Takes the upgrade entry for the next level up, whose money and mandatory rule
                // apply to this step.
                Store.BuildingUpgradesLevels next_upgrade_level = _ENV.buildings.buildings.Find(Building => Building.type == 7).upgrades.Find(BuildingUpgradesLevels => BuildingUpgradesLevels.level == building.level + 1);

                clockPoints.text = building.current_points + " / " + building.next_level_points;
                upgradeCost.text = next_upgrade_level.money.ToString("N0");

                nextLevelPoints = building.next_level_points;

                if (this.workingFinish < _GLOBAL.getTime()) setButtons(next_upgrade_level);

                // The return value is not used here; the call only shows warnings and greys the
                // upgrade button when another building is too low.
                getMandatoryBuilding(next_upgrade_level);

                // 10 of 40 points gives 100/40·10 = 25, shown as "25 %".
                percentProgress.text = Mathf.RoundToInt((100f / building.next_level_points * building.current_points)) + " %";
            }

        }
    }

    private void setButtons(Store.BuildingUpgradesLevels next_level)
    {
        // With no clocks, or the target already reached, only the inactive clock is shown.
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

            // When one clock is owned or one point is missing, only the single add button appears.
            if (User.me.clock == 1 || ((building.next_level_points - building.current_points) == 1))
            {
                add1ClockBig.SetActive(true);
                add1ClockSmall.SetActive(false);
                addMoreClockSmall.SetActive(false);
            }
            else if (User.me.clock > 1 && (building.next_level_points - building.current_points) > 1)
            {
                add1ClockBig.SetActive(false);
                add1ClockSmall.SetActive(true);
                addMoreClockSmall.SetActive(true);
                // The label shows the smaller of clocks owned and points missing: 8 owned with 5
                // missing shows 5.
                addMoreClocksText.text = setMaxMoreClocks((building.next_level_points - building.current_points)).ToString();
            }
        }

        // The upgrade button replaces the progress view only when points exactly equal the target.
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
        if (next_level.mandatoryLevel == string.Empty) return true;

        // The building id is the text before the first '=' and the level the text after the first
        // '>', so "3=>2" gives building 3, level 2.
        int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split('=')[0]);
        int mandatory_building_level = int.Parse(next_level.mandatoryLevel.Split('>')[1]);

        Store.CompanyBuildings mandatory = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);

        // A mandatory building already at or above the required level leaves the button white and
        // the warnings hidden.
        if (mandatory.level < mandatory_building_level)
        {
            string warning_text = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_level.ToString());

            warningLevelUpgradeButton.text = warning_text;
            warningLevelUpgradeProgress.text = warning_text;
            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);

            upgradeButtonImg.color = Color.grey;
            upgradeButtonText.color = Color.grey;

            return false;
        }

        return true;
    }

    private int setMaxMoreClocks(int diff_clocks)
    {
        this.maxClockPoints = User.me.clock;

        // Caps the amount at the points still missing, so adding more never overshoots the target.
        if (this.maxClockPoints > diff_clocks) this.maxClockPoints = diff_clocks;

        return this.maxClockPoints;
    }
}
