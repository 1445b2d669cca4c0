/*
 * Runs the panel for the company building whose building_type is 5. It caches that building from
 * User.building and shows its level markers, clock-point progress, upgrade cost and a stats list.
 * Clock spending, upgrades and time skips go through the scene's building component. The *Callback
 * methods write the returned values into the cached building, then call resetAll and
 * configureLevels to redraw. resetAll hides the conditional widgets and calls checkWaitingTime, so
 * configureLevels can switch on just the ones that apply. Two repeating invokes keep it current:
 * checkNewClocks redraws when the user's clock count changes, and cowntdownTime ticks while an
 * upgrade runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Store;


public class service_first : MonoBehaviour {
    /// <summary>
    /// Cached entry of User.building with building_type 5; set by Start, or by checkWaitingTime if
    /// still null, and then changed in place by the callbacks.
    /// </summary>
    private CompanyBuildings building;
    /// <summary>
    /// configureLevels colours these by index up to the building's maximum level, so there must be
    /// at least that many entries.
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
    public GameObject upgradeFinished; //when time is up and user didn't collect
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
    /// Points addMoreClocks will spend, the smaller of the user's clocks and the points still
    /// missing; written by setMaxMoreClocks when setButtons shows the add-more button.
    /// </summary>
    private int maxClockPoints;
    /// <summary>
    /// Copy of next_level_points that Update divides by for the progress fill.
    /// </summary>
    private int nextLevelPoints;
    /// <summary>
    /// Upgrade end time copied from the building and compared with _GLOBAL.getTime() to choose
    /// between the waiting view and the upgrade views.
    /// </summary>
    private int workingFinish;
    /// <summary>
    /// The user's clock count at the last redraw, so checkNewClocks can detect a change.
    /// </summary>
    private int last_coin_check;

    public void addOneClock() {
        FindObjectOfType<building>().useClocks(
            5,
            User.location.id,
            1 //points to use
        );
    }

    public void openBuyClockpoints() {
        GameObject.Find("HeaderClocksBG").
        GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    /// <summary>
    /// Spends maxClockPoints at once, so it relies on setButtons having computed that value for the
    /// current building state.
    /// </summary>
    public void addMoreClocks() {
        FindObjectOfType<building>().useClocks(
            5,
            User.location.id,
            maxClockPoints //points to use
        );
    }

    public void upgradeBuilding() {
        FindObjectOfType<building>().upgradeBuilding(
            5,
            User.location.id
        );
    }

    /// <summary>
    /// The price shown is DIAMONDS_PER_HOUR times the remaining hours rounded up: with 5400 seconds
    /// left, 5400/3600 = 1.5 becomes 2 hours.
    /// </summary>
    public void skipTimeAsk() {
        FindObjectOfType<messages>().printDialogPopup(
            skipTimeProceed,
            labels.are_you_hurry,
            labels.pay_diamonds_speed_up_ask.Replace(
                "%vtp%", (
                    _ENV.DIAMONDS_PER_HOUR * Mathf.CeilToInt(
                        (workingFinish - _GLOBAL.getTime())/3600f
                        )
                ).ToString()
            ),
            labels.ok
        );
    }

    public void skipTimeProceed() {
        FindObjectOfType<building>().skipBuildingTime(
            5,
            User.location.id
        );
    }

    /// <summary>
    /// clocks is taken as the building's new point total, not as an amount to add.
    /// </summary>
    public void addClocksCallback(int clocks) {
        this.building.current_points = clocks;
        resetAll();
        configureLevels();
    }

    /// <summary>
    /// Copies the new working level, point target and finish time from the response and zeroes the
    /// points for the next level; int.Parse throws if a field is not an integer string.
    /// </summary>
    public void upgradeBuildingCallback(WWW response) {
        this.building.working_level = int.Parse(json.get("data.building.working_level", response));

        this.building.current_points = 0;
        this.building.next_level_points = int.Parse(json.get("data.building.next_level_points", response)); 
        this.building.working_finish = int.Parse(json.get("data.building.working_finish", response));

        resetAll();
        configureLevels();
    }

    public void skipTimeCallback() {
        // The level is raised before Start rebuilds the stats; the finish time is cleared after.
        this.building.level = this.building.working_level;
        Start();
        this.building.working_finish = 0;
        resetAll();
        // Start's resetAll still saw the old finish time and may have started the countdown, so it
        // is cancelled here after the second resetAll has copied the cleared value.
        CancelInvoke("cowntdownTime");

        configureLevels();
    }

    public void hideService() {
        root.SetActive(false);
    }

    public void unhideService() {
        root.SetActive(true);
    }

    /// <summary>
    /// Reading working_finish on a null building throws, and the catch uses that to look the
    /// building up before copying its finish time. The countdown starts only when the finish lies
    /// in the future and no countdown is already repeating.
    /// </summary>
    private void checkWaitingTime() {
        try {
            workingFinish = this.building.working_finish;
        } catch (System.Exception) {
            this.building = User.building.Find(
                CompanyBuildings =>
                CompanyBuildings.building_type == 5
            );
            workingFinish = this.building.working_finish;
        }
        if (workingFinish > _GLOBAL.getTime() && !IsInvoking("cowntdownTime")) {
                InvokeRepeating(
                    "cowntdownTime",
                    0f,
                    1f
                );
        }
    }

    /// <summary>
    /// Runs every second. Once the finish time has passed it stops itself and rebuilds the panel
    /// through Start, whose configureLevels promotes the level. The waiting text is refreshed on
    /// every call, the final one included.
    /// </summary>
    private void cowntdownTime() {
        if (workingFinish < _GLOBAL.getTime()) {
            CancelInvoke("cowntdownTime");
            Start();
            resetAll();

            configureLevels();
            progressMask.fillAmount = 1f;
        }
        Store.Time time = _GLOBAL.intToTime(workingFinish);

        waitingTimeText.text = _GLOBAL.getTimeFormat(time);

    }

    /// <summary>
    /// Eases the mask toward 1 minus the share of points collected: with 4 of 10 points the target
    /// is 0.6. Lerp starts at the target and blends in the current fill by 20 times deltaTime, so
    /// longer frames keep more of the old value.
    /// </summary>
    void Update() {
        if (this.building != null) {
            progressMask.fillAmount = Mathf.Lerp(
                1f - ((1f/nextLevelPoints) * this.building.current_points),
                progressMask.fillAmount,
                20f * UnityEngine.Time.deltaTime
            );
        }
    }

    /// <summary>
    /// Public so service.openTab1 and the callbacks can rerun it. It finds the building, redraws,
    /// sets the mask fill to 1 and starts the clock poll once; the stats text is skipped at level
    /// 0.
    /// </summary>
    public void Start() {
        this.building = User.building.Find(
            CompanyBuildings =>
            CompanyBuildings.building_type == 5
        );

        resetAll();
        configureLevels();
        progressMask.fillAmount = 1f;
        if (!IsInvoking("checkNewClocks")) {
            InvokeRepeating(
                "checkNewClocks",
                1f,
                .5f
            );
        }

        if (this.building.level == 0) {
            return;
        }

        // The current level's value comes from index level-1 and the next level's from index
        // level; past the end of service_levels the catch prints dashes instead.
        stats_list.text = _ENV.service_levels[this.building.level-1] + "%\n";

        try {
            stats_list.text += _ENV.service_levels[this.building.level] + "%\n\n";
        } catch (System.Exception) {
            stats_list.text += " - - - \n\n";
        }
        // Counts, in order: all hired mechanics, those whose blocked_finish is still in the
        // future, and trucks in the company's city with route_destination 0.
        stats_list.text += User.mechanics.Count + "\n"; //all hired mechanics
        stats_list.text += User.mechanics.FindAll(
            Mechanics =>
            Mechanics.blocked_finish > _GLOBAL.getTime() // blocked by working
        ).Count + "\n";
        stats_list.text += User.trucks.FindAll(
                UserTruck =>
                UserTruck.city == User.company.city_id
            ).FindAll(
                UserTruck =>
                UserTruck.route_destination == 0
            ).Count + "\n\n";

        // Seconds since the last mechanic, where a last_mechanic of 0 means none. Under 86400
        // seconds shows whole hours, under 172800 the one-day label, and anything longer whole
        // days, so 200000 seconds shows 2 days.
        int dif_time = _GLOBAL.getTime() - User.me.last_mechanic;
        string lastMechTime = string.Empty;
        if (User.me.last_mechanic == 0) {
            lastMechTime = "- - -";
        }
        else if (dif_time < 86400) {
            lastMechTime = (dif_time / 3600) + " " + labels.hours;
        } else if (dif_time < 172800) {
            lastMechTime = labels.one_day;
        } else {
            lastMechTime = (dif_time / 86400) + " " + labels.days;
        }
        stats_list.text += lastMechTime;
    }

    /// <summary>
    /// Polled every half second; comparing against last_coin_check, which resetAll updates, makes
    /// the redraw happen once per change in the clock count.
    /// </summary>
    private void checkNewClocks() {
        if (last_coin_check != User.me.clock) {
            resetAll();
            configureLevels();
        }
    }

    private void resetAll() {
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

    /// <summary>
    /// Promotes the level once an upgrade's finish time has passed and toggles the level-0
    /// placeholder. It then colours the markers and picks one of three views: waiting while
    /// workingFinish is ahead, finished at the maximum level, or next-level details.
    /// </summary>
    private void configureLevels() {
        if (this.building.level <  this.building.working_level && this.building.working_finish < _GLOBAL.getTime()) {
            this.building.level = this.building.working_level;
        }
        if (this.building.level == 0) {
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

        // i is kept after the loop as the index of the first level not yet reached.
        int i = 0;
        for (
            i = 0;
            i < this.building.level;
            i++) {
            levelImg[i].color = Color.green;
        }

        // The maximum level is the number of upgrade entries for type 5.
        int next_level = _ENV.buildings.buildings.Find(
            Building =>
            Building.type == 5
        ).upgrades.Count;


        // The next marker turns blue once points are in: at level 2 of 5 with 3 points, markers 0
        // and 1 are green and marker 2 is blue.
        if (i < next_level && this.building.current_points > 0) {
            levelImg[i].color = Color.blue;
        }

        if (workingFinish > _GLOBAL.getTime()) {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(false);
            upgradeWaiting.SetActive(true);
        } else {
            upgradeWaiting.SetActive(false);

            if (this.building.level == next_level) {
                if (workingFinish < _GLOBAL.getTime()) {
                    upgradeFinished.SetActive(true);
                } else {
                    upgradeFinished.SetActive(false);
                }
                nextLevelDetails.SetActive(false);
            } else {
                nextLevelDetails.SetActive(true);

                // Upgrade entry for level + 1, which supplies the money cost and any prerequisite
                // building.
                BuildingUpgradesLevels next_level_details = _ENV.buildings.buildings.Find(
                    Building =>
                    Building.type == 5
                ).upgrades.Find(
                    BuildingUpgradesLevels =>
                    BuildingUpgradesLevels.level == this.building.level + 1
                );
                clockPoints.text = this.building.current_points + " / " + this.building.next_level_points;
                upgradeCost.text = next_level_details.money.ToString("N0");
                nextLevelPoints = this.building.next_level_points;

                if (workingFinish < _GLOBAL.getTime()) {
                    setButtons(next_level_details);
                }

                getMandatoryBuilding(next_level_details);
                // Percent of points collected, rounded: 3 of 10 points gives 30 %.
                percentProgress.text = Mathf.RoundToInt(
                    100f / this.building.next_level_points * this.building.current_points
                    ) + " %";
            }
        }
    }

    /// <summary>
    /// No clock button is usable when the user has no clocks or the points are full. One big
    /// add-one button shows when one clock is left or one point is missing. Otherwise add-one and
    /// add-more show, labelled with the smaller of clocks and missing points. The upgrade button
    /// replaces the progress bar only when the points are full.
    /// </summary>
    private void setButtons(BuildingUpgradesLevels next_level) {
        if (User.me.clock == 0 ||
        (this.building.next_level_points == this.building.current_points)) {
            inactiveClockBig.SetActive(true);
            
            add1ClockBig.SetActive(false);
            add1ClockSmall.SetActive(false);
            addMoreClockSmall.SetActive(false);
        } else {
            inactiveClockBig.SetActive(false);
            if (//there's one left clock to use
                User.me.clock == 1 ||
                //there's more than one clock to use but the building will only need one left clock
                (this.building.next_level_points - this.building.current_points) == 1
            ) {
                add1ClockBig.SetActive(true);
                add1ClockSmall.SetActive(false);
                addMoreClockSmall.SetActive(false);
            //there's more than one clock to use and the building will need more points
            } else {
                if (User.me.clock > 1 &&
                    (this.building.next_level_points - this.building.current_points) > 1
                ) {
                    add1ClockBig.SetActive(false);
                    add1ClockSmall.SetActive(true);
                    addMoreClockSmall.SetActive(true);
                    addMoreClocksText.text = setMaxMoreClocks(this.building.next_level_points - this.building.current_points).ToString();
                }
            }
        }

        if (this.building.next_level_points == this.building.current_points) {
            upgradeButton.SetActive(true);
            upgradeProgress.SetActive(false);
        } else {
            upgradeButton.SetActive(false);
            upgradeProgress.SetActive(true);
        }
    }

    /// <summary>
    /// An empty string means no requirement. Otherwise it reads the building id before '=' and the
    /// level after '&gt;', so "3=&gt;2" requires building type 3 at level 2. If that building is
    /// lower, both warnings show and the upgrade button turns gray.
    /// </summary>
    private bool getMandatoryBuilding(BuildingUpgradesLevels next_level) {
        if (next_level.mandatoryLevel == string.Empty) {
            return true;
        }

        int mandatory_building_id = int.Parse(
                next_level.mandatoryLevel.Split('=')[0]
            );
        int needed_level = int.Parse(
                next_level.mandatoryLevel.Split('>')[1]
            );

        CompanyBuildings mandatory = User.building.Find(
            CompanyBuildings =>
            CompanyBuildings.building_type == mandatory_building_id
        );

        if (mandatory.level < needed_level) {
            string labelWarning = labels.upgrade_building_mandatory.Replace(
            "%building%",
            labels.building_array[mandatory_building_id]
        ).Replace(
            "%level%",
            needed_level.ToString()
        );
            warningLevelUpgradeProgress.text = warningLevelUpgradeButton.text = labelWarning;
            warningLevelUpgradeButton.gameObject.SetActive(true);
            warningLevelUpgradeProgress.gameObject.SetActive(true);

            upgradeButtonImg.color = Color.gray;
            upgradeButtonText.color = Color.gray;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Caps the clocks by the missing points, so 7 clocks and 4 missing gives 4; the result is
    /// stored for addMoreClocks.
    /// </summary>
    private int setMaxMoreClocks(int diff_clocks) {
        maxClockPoints = User.me.clock;
        if (maxClockPoints > diff_clocks) {
            maxClockPoints = diff_clocks;
        }
        return maxClockPoints;
    }
}
