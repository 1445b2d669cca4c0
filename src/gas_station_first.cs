/*
 * Shows and drives the upgrade panel for the player's company building of type 6. Start finds that
 * building in User.building, clears every button and indicator with resetAll, then calls
 * configureLevels, which decides what to show from the level, working_level, working_finish and
 * points, and finally writes the stats text. Button handlers send requests through a building
 * component, and the matching callbacks copy the returned values into the shared building record
 * before resetting and reconfiguring. Two repeating invokes keep the view current: checkNewClocks
 * redraws when the player's clock total changes, and cowntdownTime ticks every second while an
 * upgrade is waiting.
 */
using UnityEngine;
using UnityEngine.UI;
using Store;

public class gas_station_first : MonoBehaviour {

    CompanyBuildings building;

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
    /// <summary>
    /// Amount last computed by setMaxMoreClocks, which is also the number shown on the add-more
    /// button; addMoreClocks spends exactly this amount.
    /// </summary>
    int maxClockPoints;
    int nextLevelPoints;
    int workingFinish;
    /// <summary>
    /// Clock total recorded by the last resetAll; checkNewClocks compares against it to spot a
    /// change.
    /// </summary>
    int last_coin_check;
    public GameObject root;
 public GameObject third;


    public void addOneClock()
    {
        FindObjectOfType<building>().useClocks(6, User.location.id, 1);
    }

    public void openBuyClockpoints()
    {
        GameObject.Find("HeaderClocksBG").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    public void addMoreClocks()
    {
        FindObjectOfType<building>().useClocks(6, User.location.id, maxClockPoints);
    }

    public void upgradeBuilding()
    {
        FindObjectOfType<building>().upgradeBuilding(6, User.location.id);
    }

    public void skipTimeAsk()
    {
        // The cost is DIAMONDS_PER_HOUR times the remaining whole hours, rounded up: with 5400
        // seconds left, 5400/3600 = 1.5, which becomes 2 hours. Confirming the dialog calls
        // skipTimeProceed.
        FindObjectOfType<messages>().printDialogPopup(skipTimeProceed, labels.are_you_hurry, labels.pay_diamonds_speed_up_ask.Replace("%vtp%", (_ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt((workingFinish - _GLOBAL.getTime()) / 3600f)).ToString()), labels.ok);
    }

    public void skipTimeProceed()
    {
        FindObjectOfType<building>().skipBuildingTime(6, User.location.id);
    }

    public void addClocksCallback(int clocks)
    {
        // The confirmed point total replaces the local one. resetAll has to run before
        // configureLevels, because configureLevels only switches on the widgets that apply.
        building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    public void upgradeBuildingCallback(WWW response)
    {
        // Starting an upgrade resets points to zero and records the target level and finish time.
        // The level itself stays unchanged until the wait ends or is skipped.
        building.working_level = int.Parse(json.get("data.building.working_level", response));
        building.current_points = 0;
        building.next_level_points = int.Parse(json.get("data.building.next_level_points", response));
        building.working_finish = int.Parse(json.get("data.building.working_finish", response));
        resetAll();
        configureLevels();
    }

    public void skipTimeCallback()
    {
        // Skipping applies the target level at once and clears the finish time, so configureLevels
        // no longer sees a pending wait.
        building.level = building.working_level;
        Start();
        building.working_finish = 0;
        resetAll();
        CancelInvoke("cowntdownTime");
        configureLevels();
    }
    public void hideStation()
    {
        root.SetActive(false);
    }

    public void unhideStation()
    {
        root.SetActive(true);
    }

    void checkWaitingTime()
    {
        // If building is null, this line throws; the catch looks the building up and retries, so
        // this can run before Start has set the field.
        try
        {
            workingFinish = building.working_finish;
        }
        catch (System.Exception)
        {
            building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6);
            workingFinish = building.working_finish;
        }

        // Starts the one-second countdown only while the finish time is in the future and the
        // countdown isn't already running, so repeated resets don't stack invokes.
        if (workingFinish > _GLOBAL.getTime() && !IsInvoking("cowntdownTime"))
        {
            InvokeRepeating("cowntdownTime", 0, 1);
        }
    }

    void cowntdownTime()
    {
        // Once the finish time has passed, the countdown stops and the whole view is rebuilt with
        // the bar back at full.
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

    void Update()
    {
        if (building != null)
        {
            // The target fill is 1 minus the share of points earned, so 4 of 10 points gives 0.6.
            // Lerping from that target toward the current fill with t = 20 * deltaTime (about 0.33
            // at 60 fps) moves the bar about two thirds of the way to the target each frame.
            progressMask.fillAmount = Mathf.Lerp(1f - 1f / nextLevelPoints * building.current_points, progressMask.fillAmount, 20f * UnityEngine.Time.deltaTime);
        }
    }

    public void Start () {

        building = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6);
        resetAll();
        
        configureLevels();
        
        progressMask.fillAmount = 1;

        InvokeRepeating("checkNewClocks", 1, 0.5f);


        // A level 0 building gets no stats; configureLevels has already switched to the lvl0 view.
        if (building.level == 0)
        {
            return;
        }
        
        // The current level's value is read from gas_levels at index level-1. The non-metric
        // branch multiplies it by 0.264 before formatting.
        if (_ENV.metric)
            stats_list.text = _ENV.gas_levels[building.level - 1].ToString("N0") + " " + labels.lUnit + "\n";
        else
            stats_list.text = (_ENV.gas_levels[building.level - 1] * 0.264f).ToString("N0") + " " + labels.lUnit + "\n";

        // The next level's value is at index level. Past the end of gas_levels, the exception is
        // caught and dashes are shown instead.
        try
        {
            if (_ENV.metric)
                stats_list.text += _ENV.gas_levels[building.level].ToString("N0")+" "+labels.lUnit + "\n\n";
            else
                stats_list.text += (_ENV.gas_levels[building.level] * 0.264f).ToString("N0") + " " + labels.lUnit + "\n\n";
        }
        catch (System.Exception) 
        {
            stats_list.text += " - - - \n\n";
        }

        // Counts the trucks in the company's city whose route_destination is 0.
        stats_list.text += User.trucks.FindAll(delegate(UserTruck UserTruck) { return UserTruck.city == User.company.city_id;}).FindAll(delegate (UserTruck UserTruck) { return UserTruck.route_destination == 0; }).Count + " " + labels.trucks + "\n";

        int fuel_amount = 0;
        foreach (UserTruck UserTruck in User.trucks.FindAll(delegate(UserTruck UserTruck) { return UserTruck.city == User.company.city_id;}).FindAll(delegate (UserTruck UserTruck) { return UserTruck.route_destination == 0; }))
        {
            // Adds tank minus fuel_left for each of those trucks, floored per truck: a tank of 40
            // with 12.5 left adds 27.
            fuel_amount += Mathf.FloorToInt(UserTruck.tank - UserTruck.fuel_left);
        }

        if (_ENV.metric)
            stats_list.text += fuel_amount.ToString("N0") + " " + labels.lUnit;
        else
            stats_list.text += (fuel_amount * 0.264f).ToString("N1") + " " + labels.lUnit;
    }

    void checkNewClocks()
    {
        if (last_coin_check != User.me.clock)
        {
            resetAll();
            configureLevels();
        }
    }

    void resetAll()
    {
        // Storing the current total here stops checkNewClocks from redrawing again until the total
        // changes.
        last_coin_check = User.me.clock;
        
        // Buttons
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

        // This also refreshes workingFinish, which configureLevels reads.
        checkWaitingTime();
    }

    void configureLevels()
    {
        // A finished wait is applied locally: with level 2, working_level 3 and a past finish
        // time, level becomes 3.
        if (building.level < building.working_level && building.working_finish < _GLOBAL.getTime() )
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
        // levels images
        for (i = 0; i < building.level; i++)
        {
            levelImg[i].color = Color.green;
        }

        var maxLevel = _ENV.buildings.buildings.Find(delegate(Building Building) { return Building.type == 6;}).upgrades.Count;
        // After the loop, i equals the current level. That next slot turns blue once points have
        // been put toward it, unless the building is already at the top level.
        if (i < maxLevel && building.current_points > 0)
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
            if (building.level == maxLevel)
            {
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
                // The upgrade entry one level above the current one supplies the money cost and
                // any mandatory-building rule.
                BuildingUpgradesLevels next_level = _ENV.buildings.buildings.Find(delegate(Building Building) { return Building.type == 6; }).upgrades.Find(delegate (BuildingUpgradesLevels BuildingUpgradesLevels) { return BuildingUpgradesLevels.level == (building.level + 1); });
                clockPoints.text = building.current_points + " / " + building.next_level_points;
                upgradeCost.text = next_level.money.ToString("N0");
                nextLevelPoints = building.next_level_points;

                // Clock and upgrade buttons are set only when the finish time is strictly in the
                // past; when it equals the current time, none are shown.
                if (workingFinish < _GLOBAL.getTime())
                {
                    setButtons(next_level);
                }
                getMandatoryBuilding(next_level);

                // Shows the share of points as a rounded percentage: 3 of 8 is 37.5, which
                // Mathf.RoundToInt turns into 38.
                percentProgress.text = Mathf.RoundToInt(100f / building.next_level_points * building.current_points) + " %";
            }
        }
    }

    void setButtons(BuildingUpgradesLevels next_level)
    {
        // There are three states. With no clocks or a full bar, the disabled big clock shows. With
        // exactly one clock or one point left, the single big add button shows. Otherwise the
        // small add-one and add-more buttons show.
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

        // A full bar replaces the progress display with the upgrade button.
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

    bool getMandatoryBuilding(BuildingUpgradesLevels next_level)
    {
        // An empty rule means no other building is required, so the warnings stay hidden.
        if (next_level.mandatoryLevel == string.Empty)
        {
            return true;
        }

        // The building type is the text before the first '=', and the required level is the text
        // after the first '>'. A rule such as "4=>3" gives type 4 and level 3.
        int mandatory_building_id = int.Parse(next_level.mandatoryLevel.Split('=')[0]);
        int mandatory_building_id_level = int.Parse(next_level.mandatoryLevel.Split('>')[1]);

        CompanyBuildings oldest_brother = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == mandatory_building_id);
        // If that building's level is too low, the warning appears in both places and the upgrade
        // button is greyed.
        if (oldest_brother.level < mandatory_building_id_level)
        {
            string warn = labels.upgrade_building_mandatory.Replace("%building%", labels.building_array[mandatory_building_id]).Replace("%level%", mandatory_building_id_level.ToString());
            warningLevelUpgradeProgress.text = warningLevelUpgradeButton.text = warn;
            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);
            upgradeButtonImg.color = Color.gray;
            upgradeButtonText.color = Color.gray;
            return false;
        }
        return true;
    }

    int setMaxMoreClocks(int diff_clocks)
    {
        // Caps the add-more amount at the lower of what the player holds and what the level still
        // needs: 7 clocks with 5 points left gives 5.
        maxClockPoints = User.me.clock;
        if (maxClockPoints > diff_clocks)
        {
            maxClockPoints = diff_clocks;
        }
        return maxClockPoints;
    }
}
