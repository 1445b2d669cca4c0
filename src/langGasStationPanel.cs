/*
 * Fills the gas station panel's captions from labels when Start runs. These cover three tabs, the
 * upgrade block, the level-0 notices, five numbered fuel tank titles, their remaining-fuel
 * captions, the refill button and the empty-list message. Each tab caption is written to both its
 * active and inactive Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class langGasStationPanel : MonoBehaviour {
    #region Labels

        public Text
            tab1_inactive, tab1_active,
            tab2_inactive, tab2_active,
            tab3_inactive, tab3_active,
            gas_station_title,
            upgrade,
            level,
            clock_points,
            upgrade_cost,
            stats,
            stats_list,
            working_time,
            finish_now,
            lvl0_warning,
            lvl0_info,
            tank1_title,
            tank2_title,
            tank3_title,
            tank4_title,
            tank5_title,
            left1,
            left2,
            left3,
            left4,
            left5,
            refill_button,
            no_trucks;

    #endregion

    void Start()
    {
        // The first tab and the panel title share the upper-cased gas_station caption.
        tab1_active.text = tab1_inactive.text = gas_station_title.text = labels.gas_station.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.fuel_tanks.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.available_trucks.ToUpper();
        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // Two level rows, a blank line, then the trucks-in-garage and needed-fuel rows.
        stats_list.text = labels.current_level_fuel + "\n" + labels.next_level_fuel + "\n\n" + labels.trucks_in_garage + "\n" + labels.needed_fuel;
        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;
        lvl0_warning.text = labels.lvl0_warning;
        lvl0_info.text = labels.lvl0_gas_station;

        // Each tank title is the upper-cased fuel_tank label followed by a space and a fixed
        // number, so tank 1 ends in " 1".
        tank1_title.text = labels.fuel_tank.ToUpper()+" 1";
        tank2_title.text = labels.fuel_tank.ToUpper()+" 2";
        tank3_title.text = labels.fuel_tank.ToUpper()+" 3";
        tank4_title.text = labels.fuel_tank.ToUpper()+" 4";
        tank5_title.text = labels.fuel_tank.ToUpper()+" 5";
        // One chained assignment gives all five remaining-fuel captions the same fuel_left label.
        left1.text = left2.text = left3.text = left4.text = left5.text = labels.fuel_left;

        refill_button.text = labels.refill;
        // The empty-list message uses a gas-station-specific label rather than the no_trucks label
        // used by the garage and buy-truck panels.
        no_trucks.text = labels.no_trucks_in_gas_station;
    }
}
