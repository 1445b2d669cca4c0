/*
 * Drives the coffee house upgrade panel for the user's building of type CoffeHouse, which is
 * looked up in User.building. Start picks the building, and every refresh runs resetAll first,
 * which hides each conditional view and re-reads the finish time, then configureLevels, which
 * turns the right views back on from the level, points and finish time. Button handlers pass work
 * to the scene's building component, and the callbacks write the server's answer into the shared
 * building record before repeating that refresh pair. Two repeating invokes keep the panel
 * current: checkNewClocks reacts to a changed clock balance, and cowntdownTime ticks the upgrade
 * wait each second.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using Store;

public class coffee_shop_first : MonoBehaviour 
{
    /// <summary>
    /// Record of the coffee house being shown. Start and checkWaitingTime look it up again from
    /// User.building, and the callbacks write server values into it.
    /// </summary>
    public CompanyBuildings building;

    /// <summary>
    /// Place UI elements here
    /// </summary>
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

    public Text waitingTimeText;             /// Text for the next upgrade complete time
    public Image progressMask;              /// Fill from 0 to 1 when levels values current_points / next_level_points
    public Image upgradeButtonImg;

    // position of active levels:
    public GameObject taps;
    public GameObject stats;
    public GameObject lvl0;
    public GameObject root;
    public GameObject third;

    // variables
    int maxClockPoints;
    /// <summary>
    /// Copy of next_level_points, taken in configureLevels only when a next level exists. Update
    /// divides by it for the progress fill.
    /// </summary>
    int nextLevelPoints;
    /// <summary>
    /// Upgrade finish time copied from the building by checkWaitingTime. It is compared with
    /// _GLOBAL.getTime() to choose between the waiting view and the upgrade views.
    /// </summary>
    int workingFinish;
    /// <summary>
    /// Clock balance seen at the last resetAll. checkNewClocks refreshes the view only when
    /// User.me.clock differs from it.
    /// </summary>
    int last_coin_check;

    public void addOneClock()
    {
        // Spends a single clock point on this coffee house at the user's current location.
        FindObjectOfType<building>().useClocks(Store.BuildingType.CoffeHouse, User.location.id, 1);
    }

    public void openBuyClockpoints ()
    {
        GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    public void addMoreClocks()
    {
        // Spends maxClockPoints at once. That is the amount last shown on the add-more button by
        // setMaxMoreClocks, so it is capped by both the balance and the points still missing.
        FindObjectOfType<building>().useClocks(Store.BuildingType.CoffeHouse, User.location.id, maxClockPoints);
    }

    // level up
    public void upgradeBuilding()
    {
        FindObjectOfType<building>().upgradeBuilding(Store.BuildingType.CoffeHouse, User.location.id);
    }

    public void skipTimeAsk()
    {
        // This local named building is the messages component, not the field of the same name.
        messages building = FindObjectOfType<messages>();
        // Diamonds are charged per started hour of remaining wait. With 5,000 seconds left, 5000 /
        // 3600 rounds up to 2, so the dialog shows twice DIAMONDS_PER_HOUR in place of %vtp%.
        // Confirming calls skipTimeProceed.
        building.printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", 
            (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime()) / 3600.0f)).ToString()), labels.ok);
    }

    public void skipTimeProceed ()
    {
        FindObjectOfType<building>().skipBuildingTime(Store.BuildingType.CoffeHouse, User.location.id);
    }

    public void addClocksCallback(int clocks)
    {
        // The count replaces current_points rather than adding to it. resetAll must run before
        // configureLevels so every view starts from off and workingFinish is fresh.
        building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    public void upgradeBuildingCallback(WWW response)
    {
        // store information
        building.working_level = int.Parse(json.get("data.building.working_level", response, string.Empty, false));
        // Points restart at zero for the new level. working_level and working_finish mark the
        // pending upgrade, which configureLevels promotes to level once the finish time passes.
        building.current_points = 0;
        building.next_level_points = int.Parse(json.get("data.building.next_level_points", response, string.Empty, false));
        building.working_finish = int.Parse(json.get("data.building.working_finish", response, string.Empty, false));
        // reset estate
        resetAll();
        // try to visualize new estate
        configureLevels();
    }

    public void skipTimeCallback ()
    {
        // The working level becomes the shown level before the refresh rebuilds the stats.
        building.level = building.working_level;
        // refresh, since user and next stage might be outdated.
        Start();

        // A finish time of zero counts as already passed, so the waiting view turns off.
        building.working_finish = 0;
        // working_finish is zeroed after Start so the record Start looked up carries it. resetAll
        // then copies that zero into workingFinish.
        resetAll();
        // Stops the per-second countdown, which would otherwise keep ticking until its own finish
        // check fires.
        CancelInvoke("cowntdownTime");
        configureLevels();
    }

    public void hideStation ()
    {
        root.SetActive(false);
    }

    public void unhideStation ()
    {
        root.SetActive(true);
    }

    void checkWaitingTime()
    {
        try
        {
            // If building is still null, reading it throws. The catch looks the coffee house up in
            // User.building and reads the finish time again.
            workingFinish = building.working_finish;
        }
        catch (Exception)
        {
            building = User.building.Find(delegate (CompanyBuildings CompanyBuildings)
            {
                return CompanyBuildings.building_type == Store.BuildingType.CoffeHouse;
            });
            workingFinish = building.working_finish;
        }

        // co-routine for counting down waiting out:
        if (workingFinish > _GLOBAL.getTime()
                     && !IsInvoking("cowntdownTime"))
        {
            // Starts the countdown at once and then every second. The IsInvoking check keeps
            // repeated refreshes from stacking several countdowns.
            InvokeRepeating("cowntdownTime", 0.0f, 1.0f);
        }
    }

    void cowntdownTime ()
    {
        // if all time passed
        if (workingFinish <= _GLOBAL.getTime())
        {
            // Once the finish time is reached, the countdown stops, Start re-reads the building
            // and rebuilds the view, and the fill is reset to full.
            CancelInvoke("cowntdownTime");

            // refresh, since user and next stage might be outdated.
            Start();

            // update view with new data:
            resetAll();
            configureLevels();
            progressMask.fillAmount = 1.0f;
        }

        // update stage:
        Store.Time ticket = _GLOBAL.intToTime(workingFinish);
        // Runs on every tick, including the final one, and shows workingFinish formatted by
        // _GLOBAL.getTimeFormat.
        waitingTimeText.text = _GLOBAL.getTimeFormat(ticket);
    }

    void Update ()
    {
        if (building != null)
        {
            // The target fill is 1 minus the share of points, so it empties as points grow: 4 of
            // 10 points gives 0.6. Lerp from the target toward the current fill with t = 20 ×
            // deltaTime leaves only about a third of the gap each frame at 60 fps.
            progressMask.fillAmount = Mathf.Lerp(1.0f - (1.0f / nextLevelPoints * building.current_points), progressMask.fillAmount, 20.0f * UnityEngine.Time.deltaTime);
        }
    }

    public void Start()
    {
        // get viewing building:
        building = User.building.Find(delegate (CompanyBuildings CompanyBuildings)
        {
            return CompanyBuildings.building_type == Store.BuildingType.CoffeHouse;
        });

        // setup view
        resetAll();
        configureLevels();
        // The fill starts full, meaning zero progress, and Update eases it toward the real share.
        progressMask.fillAmount = 1.0f;
        // constant check for older / new clock
        InvokeRepeating("checkNewClocks", 1.0f, 0.5f);

        // off if level is zero
        if (building.level == 0)
        {
            // A level 0 building gets no stats rows, because the tables are read at index level -
            // 1.
            return;
        }

        // add stats:
        stats_list.text = _ENV.coffee_levels[building.level - 1].ToString("N0") + "\n";
        stats_list.text += _ENV.coffee_friends_levels[building.level - 1].ToString("N0") + "\n\n";
        // Current-level values come from index level - 1 and the next level's from index level. At
        // the top level that index runs past the tables, and the catch shows dashes instead.
        try
        {
            stats_list.text += _ENV.coffee_levels[building.level].ToString("N0") + "\n";
            stats_list.text += _ENV.coffee_friends_levels[building.level].ToString("N0") + "\n\n";
        }
        catch (Exception)
        {
            stats_list.text += " - - - \n";
            stats_list.text += " - - - \n\n";
        }
    }

    void checkNewClocks ()
    {
        // refresh properties
        if (last_coin_check != User.me.clock)
        {
            // Rebuilds only when the clock balance changed since the last resetAll. resetAll also
            // re-arms this check by storing the new balance.
            resetAll();
            configureLevels();
        }
    }

    void resetAll()
    {
        last_coin_check = User.me.clock;

        // turn off other views
        add1ClockBig.SetActive(false);
        add1ClockSmall.SetActive(false);
        addMoreClockSmall.SetActive(false);
        warningLevelUpgradeButton.gameObject.SetActive(false);
        warningLevelUpgradeProgress.gameObject.SetActive(false);
        // Colours are restored here because getMandatoryBuilding greys them and only this reset
        // turns them back to white.
        upgradeButtonImg.color = Color.white;
        upgradeButtonText.color = Color.white;
        upgradeFinished.SetActive(false);
        upgradeButton.SetActive(false);
        upgradeProgress.SetActive(false);
        upgradeWaiting.SetActive(false);
        nextLevelDetails.SetActive(false);

        // checkWaitingTime also finds the building if it is null and starts the countdown when an
        // upgrade is pending, so workingFinish is current before configureLevels reads it.
        checkWaitingTime();
    }

    void configureLevels()
    {
        // for safety, check against auto completed upgrades.
        if (building.level < building.working_level
                     && building.working_finish < _GLOBAL.getTime())
        {
            // An upgrade whose finish time has already passed counts as done even without a
            // callback, so the shown level catches up with working_level.
            building.level = building.working_level;
        }

        // disable start level
        if (building.level == 0)
        {
            // Level 0 shows only the lvl0 view. Any other level shows taps, stats and third.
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

        // paint level
        int level = 0;
        for (level = 0; level < building.level; level++)
        {
            // After this loop, level equals building.level, which the blue painting below uses as
            // the next slot. At level 2, images 0 and 1 turn green. levelImg needs one entry per
            // upgrade.
            levelImg[level].color = Color.green;
        }

        // get building:
        int max_level = _ENV.buildings.buildings.Find(delegate (Building Building)
        {
            // max_level is the number of upgrade entries for the coffee house in _ENV.buildings.
            return Building.type == Store.BuildingType.CoffeHouse;
        }).upgrades.Count;

        // paint next upgrade:
        if (level < max_level
                     && building.current_points > 0)
        {
            // The next slot turns blue only if some points are already in it. For example, level
            // 2, max 5 and 3 points paints image 2 blue.
            levelImg[level].color = Color.blue;
        }

        // if user is upgrading, show waiting based on level!
        if (workingFinish > _GLOBAL.getTime())
        {
            // While an upgrade is pending, the waiting view is the only upgrade view shown.
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(false);
            upgradeWaiting.SetActive(true);
        }
        else
        {
            upgradeWaiting.SetActive(false);

            // is building at max level?
            if (building.level == max_level)
            {
                if (workingFinish < _GLOBAL.getTime()) {
                    // A finish time strictly before now shows the finished view. A finish time
                    // equal to now leaves it off.
                    upgradeFinished.SetActive(true);
                } else {
                    upgradeFinished.SetActive(false);
                }

                nextLevelDetails.SetActive(false);
            }
            // there is a next level
            else
            {
                nextLevelDetails.SetActive(true);

                // get the correct next level from datamatrix:
                BuildingUpgradesLevels next_level = _ENV.buildings.buildings
                                                                            .Find(delegate (Building Building)
                                                                            {
                                                                                    return Building.type == Store.BuildingType.CoffeHouse;
                                                                            }).upgrades
                                                                            .Find(delegate (BuildingUpgradesLevels BuildingUpgradesLevels)
                                                                            {
                                                                                // The entry whose level is one above the current
                                                                                // level.
                                                                                return BuildingUpgradesLevels.level == building.level + 1;
                                                                            });


                // setup clock points:
                clockPoints.text = building.current_points + " / " + building.next_level_points;

                // clear texts
                upgradeCost.text = next_level.money.ToString("N0");
                // Below, the buttons are set only when the finish time is strictly past.
                // getMandatoryBuilding runs for its warnings and greyed colours, and its result is
                // not used here. The percentage is rounded: 3 of 10 points gives 30 %.
                nextLevelPoints = building.next_level_points;

                // decide which clock button to view
                if (workingFinish < _GLOBAL.getTime())
                    setButtons(next_level);

                // check previous levels
                getMandatoryBuilding(next_level);

                // setup progress
                percentProgress.text = Mathf.RoundToInt((100.0f / building.next_level_points) * building.current_points) + " %";
            }
        }
    }

    void setButtons(BuildingUpgradesLevels next_level)
    {
        // With no clocks, or with the level already full, only the inactive big clock shows.
        if (User.me.clock == 0
                    || building.next_level_points == building.current_points)
        {
            inactiveClockBig.SetActive(true);
            add1ClockBig.SetActive(false);
            add1ClockSmall.SetActive(false);
            addMoreClockSmall.SetActive(false);
        }
        else
        {
            inactiveClockBig.SetActive(false);
            // A balance of exactly one clock, or exactly one point missing, offers only the big
            // add-one button.
            if (User.me.clock == 1
                        || (building.next_level_points - building.current_points) == 1)
            {
                add1ClockBig.SetActive(true);
                add1ClockSmall.SetActive(false);
                addMoreClockSmall.SetActive(false);
            }
            else if (User.me.clock > 1
                        && building.next_level_points - building.current_points > 1)
            {
                add1ClockBig.SetActive(false);
                add1ClockSmall.SetActive(true);
                addMoreClockSmall.SetActive(true);
                // Otherwise both add-one and add-more show. Add-more spends min(balance, missing
                // points), so 7 clocks with 4 missing shows 4.
                addMoreClocksText.text = setMaxMoreClocks(building.next_level_points - building.current_points).ToString();
            }
        }

        if (building.next_level_points == building.current_points)
        {
            // Full points swap the progress view for the upgrade button.
            upgradeButton.SetActive(true);
            upgradeProgress.SetActive(false);
        }
        else
        {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(true);
        }
    }

    bool getMandatoryBuilding(BuildingUpgradesLevels next_level)
    {
        // this building has no mandatory building building at all
        if (next_level.mandatoryLevel == string.Empty) {
            // An empty mandatoryLevel means no other building is required.
            return true;
        }

        // check mandatory building credentials against user's current building status
        int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split('=')[0]);
        // The building type is the text before the first '=' and the minimum level is the text
        // after the first '>'. For example, "3=>2" means type 3 at level 2 or higher.
        int mandatory_min_building_level = int.Parse(next_level.mandatoryLevel.Split('>')[1]);
        CompanyBuildings user_mandatory_building = User.building
                                                        .Find(delegate (CompanyBuildings CompanyBuildings)
                                                        {
                                                            return CompanyBuildings.building_type == mandatory_building_id;
                                                        });

        // user didn't build the mandatory building yet.
        if (user_mandatory_building.level < mandatory_min_building_level)
        {
            // set ui text warnings:
            warningLevelUpgradeProgress.text =
            warningLevelUpgradeButton.text = labels.upgrade_building_mandatory.Replace(
                                                        "%building%", labels.building_array[mandatory_building_id]).Replace(
                                                        "%level%", mandatory_min_building_level.ToString());

            // turn on warning fields
            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);

            // adjust colors
            upgradeButtonImg.color = Color.gray;
            upgradeButtonText.color = Color.gray;

            // Returns false after putting the warning text on both views and greying the button.
            // resetAll undoes both on the next refresh.
            return false;
        }

        return true;
    }

    int setMaxMoreClocks (int diff_clocks)
    {
        // Returns the smaller of the clock balance and the missing points, and keeps it in
        // maxClockPoints for addMoreClocks.
        maxClockPoints = User.me.clock;

        // if user has more balance than needed clock points
        if (maxClockPoints > diff_clocks) {
            maxClockPoints = diff_clocks;
        }

        return maxClockPoints;
    }
}
