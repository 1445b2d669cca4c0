/*
 * Drives the screen for building type 9, which building.cs routes to this class. It finds that
 * building's record in User.building, shows its level, clock points and upgrade cost, and sends
 * clock, upgrade and skip requests through the scene's building component. Server replies return
 * through addClocksCallback, upgradeBuildingCallback and skipTimeCallback, which write into the
 * shared record and redraw. Every redraw runs resetAll first, which hides the conditional widgets
 * and refreshes workingFinish, and then configureLevels, which reads that cached value.
 * InvokeRepeating polls for changes in the user's clock count and ticks a countdown while an
 * upgrade runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class accountancy_first : MonoBehaviour
{
    /// <summary>
    /// The type-9 record shared with User.building. Start replaces it with the entry found there,
    /// and the callbacks write server values into it.
    /// </summary>
    public Store.CompanyBuildings building;

    public UnityEngine.UI.Image[] levelImg;
    public UnityEngine.UI.Text clockPoints;
    public UnityEngine.UI.Text upgradeCost;
    public UnityEngine.UI.Text stats_list;
    public GameObject inactiveClockBig;
    public GameObject add1ClockBig;
    public GameObject add1ClockSmall;
    public GameObject addMoreClockSmall;
    public GameObject upgradeButton;
    public GameObject upgradeProgress;
    public GameObject upgradeWaiting;
    public GameObject upgradeFinished;
    public GameObject nextLevelDetails;
    public UnityEngine.UI.Text warningLevelUpgradeButton;
    public UnityEngine.UI.Text warningLevelUpgradeProgress;
    public UnityEngine.UI.Text percentProgress;
    public UnityEngine.UI.Text addMoreClocksText;
    public UnityEngine.UI.Text upgradeButtonText;
    public UnityEngine.UI.Text waitingTimeText;
    public UnityEngine.UI.Image progressMask;
    public UnityEngine.UI.Image upgradeButtonImg;
    public GameObject taps;
    public GameObject stats;
    public GameObject lvl0;
    public GameObject root;
    public GameObject third;

    /// <summary>
    /// Clock count that addMoreClocks sends. setMaxMoreClocks sets it to the smaller of the user's
    /// clocks and the points still missing.
    /// </summary>
    private int maxClockPoints;
    /// <summary>
    /// Points needed for the next level, cached for the progress bar in Update.
    /// </summary>
    private int nextLevelPoints;
    /// <summary>
    /// Upgrade finish time cached by checkWaitingTime. It is compared with _GLOBAL.getTime() to
    /// decide whether an upgrade is still running.
    /// </summary>
    private int workingFinish;
    /// <summary>
    /// The User.me.clock value seen at the last resetAll. checkNewClocks redraws when the live
    /// value differs.
    /// </summary>
    private int last_coin_check;

    public void addOneClock()
    {
        // This local shadows the building field and holds the request component in the scene. Its
        // reply comes back through addClocksCallback.
        var building = FindObjectOfType<building>();
        building.useClocks(9, User.location.id, 1);
    }

    public void openBuyClockpoints()
    {
        GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    public void addMoreClocks()
    {
        var building = FindObjectOfType<building>();
        // Sends maxClockPoints, so setButtons must already have run setMaxMoreClocks. For example,
        // with 50 clocks owned and 20 points missing, it sends 20.
        building.useClocks(9, User.location.id, maxClockPoints);
    }

    public void upgradeBuilding()
    {
        var building = FindObjectOfType<building>();
        building.upgradeBuilding(9, User.location.id);
    }

    public void skipTimeAsk()
    {
        // The diamond price rounds the remaining time up to whole hours. With 5400 seconds left,
        // ceil(1.5) = 2, so the dialog shows 2 × DIAMONDS_PER_HOUR; confirming calls
        // skipTimeProceed.
        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((float)(workingFinish - _GLOBAL.getTime()) / 3600)).ToString()), labels.ok);
    }

    public void skipTimeProceed()
    {
        var building = FindObjectOfType<building>();
        building.skipBuildingTime(9, User.location.id);
    }

    public void addClocksCallback(int clocks)
    {
        // Takes the building's point total from the server reply instead of adding to the local
        // value, then redraws in the required order.
        building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    public void upgradeBuildingCallback(WWW response)
    {
        // A missing key falls back to the empty string, which Int32.Parse rejects with a
        // FormatException.
        building.working_level = Int32.Parse(json.get("data.building.working_level", response, string.Empty));
        // Points restart at zero for the level now being built. The level itself stays unchanged
        // until the finish time passes in configureLevels.
        building.current_points = 0;
        building.next_level_points = Int32.Parse(json.get("data.building.next_level_points", response, string.Empty));
        building.working_finish = Int32.Parse(json.get("data.building.working_finish", response, string.Empty));
        resetAll();
        configureLevels();
    }

    /// <summary>
    /// The level is raised before Start rebuilds the stats. The finish time is then forced locally
    /// so the screen shows the upgrade as already done.
    /// </summary>
    public void skipTimeCallback()
    {
        building.level = building.working_level;
        Start();
        building.working_finish = 0;
        resetAll();
        // Stops the countdown that checkWaitingTime started. With working_finish at zero, resetAll
        // does not restart it.
        CancelInvoke("cowntdownTime");
        configureLevels();
    }

    public void hideStation()
    {
        // Hides the whole station view. unhideStation shows it again without redrawing.
        root.SetActive(false);
    }

    public void unhideStation()
    {
        root.SetActive(true);
    }

    private void checkWaitingTime()
    {
        // If building has not been set yet, reading it throws, and the catch looks up the type-9
        // record from User.building before reading again.
        try
        {
            workingFinish = building.working_finish;
        }
        catch (Exception e)
        {
            building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 9);
            workingFinish = building.working_finish;
        }

        if (workingFinish > _GLOBAL.getTime())
        {
            // The IsInvoking check keeps repeated redraws from stacking several countdowns.
            if (!IsInvoking("cowntdownTime"))
                InvokeRepeating("cowntdownTime", 0.0f, 1.0f);
        }
    }

    private void cowntdownTime()
    {
        // Once the finish time passes, the countdown stops and the screen is rebuilt through Start
        // so the new level shows. The fill is reset to 1 before Update animates it again.
        if (workingFinish <= _GLOBAL.getTime())
        {
            CancelInvoke("cowntdownTime");
            Start();
            resetAll();
            configureLevels();
            progressMask.fillAmount = 1;
        }
        // Runs every second, including the final tick, and refreshes the text from workingFinish
        // using the _GLOBAL helpers.
        Store.Time time = _GLOBAL.intToTime(workingFinish);
        waitingTimeText.text = _GLOBAL.getTimeFormat(time);
    }

    void Update()
    {
        // The target fill is 1 − current/next, so the mask shrinks as points grow: 30 of 120
        // points gives 0.75. With the target as the first argument and 20 × deltaTime as the
        // factor, the fill closes about two thirds of the gap each frame at 60 fps.
        if (building != null)
            progressMask.fillAmount = Mathf.Lerp(1f - (1f / nextLevelPoints * building.current_points), progressMask.fillAmount, 20f * Time.deltaTime);
    }

    public void Start()
    {

        // Reloads the record on every run, including runs from skipTimeCallback and cowntdownTime.
        building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 9);
        resetAll();
        configureLevels();
        progressMask.fillAmount = 1f;
        // Polls every half second, after a one-second delay, for changes in the user's clock
        // count.
        InvokeRepeating("checkNewClocks", 1.0f, 0.5f);

        // Level 0 has no stats to show; configureLevels has already switched to the lvl0 panel.
        if (building.level == 0)
            return;

        // accountancy_levels is indexed by level − 1. At level 2, the current value is entry 1 and
        // the next is entry 2; past the last entry the index throws and dashes are shown instead.
        stats_list.text = _ENV.accountancy_levels[building.level - 1].ToString("N0") + "%\n";
        try {
            stats_list.text += _ENV.accountancy_levels[building.level].ToString("N0") + "%\n\n";
        } catch (Exception e) {
            stats_list.text += " - - - \n\n";
        }
        stats_list.text += " - - - \n";
        stats_list.text += " - - -";
    }

    void checkNewClocks() {
        // Compares against the value resetAll stored, so any change to User.me.clock redraws this
        // screen.
        if (last_coin_check != User.me.clock)
        {
            resetAll();
            configureLevels();
        }
    }
    void resetAll()
    {
        // Recording the count here stops checkNewClocks from redrawing again for the same value.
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
        // Refreshes workingFinish, which configureLevels reads, so resetAll must run before it.
        checkWaitingTime();
    }

    void configureLevels()
    {
        // Promotes the level locally once the upgrade's finish time has passed, so the display
        // needs no server round-trip.
        if (
            building.level < building.working_level
            && building.working_finish < _GLOBAL.getTime()
        ) {
            building.level = building.working_level;
        }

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

        // Levels already reached turn green. The next level turns blue when points have started to
        // accumulate and a further level exists: at level 2 with 10 points, images 0 and 1 are
        // green and image 2 is blue.
        int i = 0;
		for (i = 0; i < building.level; i++) {
            levelImg[i].color = Color.green;
        }
        // The number of upgrade entries for type 9 serves as the maximum level.
        int last = _ENV.buildings.buildings.Find(Building => Building.type == 9).upgrades.Count;
        if (i < last && building.current_points > 0) {
            levelImg[i].color = Color.blue;
        }

        // While an upgrade runs, only the waiting panel shows and no clock or upgrade buttons are
        // offered.
        if (workingFinish > _GLOBAL.getTime())
        {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(false);
            upgradeWaiting.SetActive(true);
        }
        else
        {
            upgradeWaiting.SetActive(false);

            if (building.level == last)
            {
                // At the maximum level, the finished badge shows only once workingFinish is
                // strictly in the past.
                if (workingFinish < _GLOBAL.getTime()) {
                    upgradeFinished.SetActive(true);
                } else {
                    upgradeFinished.SetActive(false);
                }

                nextLevelDetails.SetActive(false);
            }
            else
            {
                nextLevelDetails.SetActive(true);
                // The upgrade entry for level + 1 supplies the money cost and any mandatory
                // building requirement.
                Store.BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find(Building => Building.type == 9).upgrades.Find(BuildingUpgradesLevels => BuildingUpgradesLevels.level == building.level + 1);
                clockPoints.text = building.current_points + " / " + building.next_level_points;
                upgradeCost.text = next_level.money.ToString("N0");
                nextLevelPoints = building.next_level_points;
                if (workingFinish < _GLOBAL.getTime())
                {
                    // Buttons are configured only when no upgrade is pending. At the exact finish
                    // second they stay hidden, as resetAll left them.
                    setButtons(next_level);
                }

                // Runs after setButtons, so its gray tint and warnings apply on top of the buttons
                // that setButtons enabled.
                getMandatoryBuilding(next_level);

                // For example, 100 / 120 × 30 = 25, rounded to the nearest whole percent.
                percentProgress.text = Mathf.RoundToInt(100f / building.next_level_points * building.current_points) + " %";
            }
        }
    }

    void setButtons(Store.BuildingUpgradesLevels next_level)
    {
        // With no clocks or a full bar, only the inactive clock shows. Otherwise one large +1
        // shows when only one clock can be used, and the small +1 and +max pair shows when more
        // can be used.
        if (
            User.me.clock == 0 ||
            building.next_level_points == building.current_points
        ) {
            inactiveClockBig.SetActive(true);
            add1ClockBig.SetActive(false);
            add1ClockSmall.SetActive(false);
            addMoreClockSmall.SetActive(false);
        } else {
            inactiveClockBig.SetActive(false);

            if (User.me.clock == 1 || building.next_level_points - building.current_points == 1) {
                add1ClockBig.SetActive(true);
                add1ClockSmall.SetActive(false);
                addMoreClockSmall.SetActive(false);
            } else if (User.me.clock > 1 && building.next_level_points - building.current_points > 1) {
                add1ClockBig.SetActive(false);
                add1ClockSmall.SetActive(true);
                addMoreClockSmall.SetActive(true);
                // The +max label is min(owned clocks, missing points), which is also stored for
                // addMoreClocks.
                addMoreClocksText.text = setMaxMoreClocks(building.next_level_points - building.current_points).ToString();
            }
        }

        // Only a full bar offers the upgrade button; otherwise the progress panel shows.
        if (building.next_level_points == building.current_points) {
            upgradeButton.SetActive(true);
            upgradeProgress.SetActive(false);
        } else {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(true);
        }
    }

    bool getMandatoryBuilding(Store.BuildingUpgradesLevels next_level) {
        // An empty requirement means no other building gates this level.
        if (next_level.mandatoryLevel == String.Empty)
            return true;

        // The building type comes before '=' and the level after '>': "4=>2" gives type 4 and
        // level 2.
        int mandatory_building_id = Int32.Parse(next_level.mandatoryLevel.Split('=')[0]);
        int mandatory_building_level = Int32.Parse(next_level.mandatoryLevel.Split('>')[1]);

        Store.CompanyBuildings mandatory_building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);
        // When the required building is below that level, both warnings get the filled label and
        // the upgrade button turns gray. resetAll restores white on the next redraw.
        if (mandatory_building.level < mandatory_building_level)
        {
            string label = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_level.ToString());
            warningLevelUpgradeProgress.text = label;
            warningLevelUpgradeButton.text = label;
            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);
            upgradeButtonImg.color = Color.gray;
            upgradeButtonText.color = Color.gray;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Caps the amount at what is missing: 50 owned with 20 missing returns 20, and 8 owned with 20
    /// missing returns 8.
    /// </summary>
    int setMaxMoreClocks(int diff_clocks) {
        maxClockPoints = User.me.clock;

        if (maxClockPoints > diff_clocks)
            maxClockPoints = diff_clocks;

        return maxClockPoints;
    }

    
}
