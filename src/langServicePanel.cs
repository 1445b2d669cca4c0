/*
 * Fills the service panel's captions from labels once when Start runs. The panel has four tabs, an
 * upgrade block, a level-zero notice, truck and mechanic detail views, a repairs area and a
 * revision block, and each Text gets its string here. The repairs area has four rows of price,
 * mechanics-needed and time captions, plus one repair button and three replace buttons. Repeated
 * captions come from one chained assignment, so they stay identical.
 */
using UnityEngine;
using UnityEngine.UI;

public class langServicePanel : MonoBehaviour {

	/// <summary>
	/// These are Inspector references used without null checks; a missing one makes Start throw and
	/// skip the rest.
	/// </summary>
	public Text tab1_inactive, tab1_active, tab2_inactive, tab2_active, tab3_inactive, tab3_active, tab4_inactive, tab4_active, service_title,
	upgrade, level, clock_points, upgrade_cost, stats, stats_list, working_time, finish_now, lvl0_warning,
	lvl0_info, trucks_truck_blocked, trucks_skip_time, trucks_take_revision, drivers_details_list, driver_details_blocked,
	driver_details_fire, driver_details_training, driver_details_skip_time, repairs_repairs, repairs_price1, repairs_mechanics_nr1, repairs_time1,
	repairs_repair_btn, repairs_replace, repairs_price2, repairs_mechanics_nr2, repairs_time2, repairs_replace_btn1, repairs_price3,
	repairs_mechanics_nr3, repairs_time3, repairs_replace_btn2, repairs_price4, repairs_mechanics_nr4, repairs_time4, repairs_replace_btn3,
	repairs_cannot_repair, no_trucks, no_mechanics, no_service_mechanics,
	mechanics_no_upgrades, revision, start_revision, revision_mechanics_nr, revision_time, last_revision_raport;

	void Start () {
		tab1_inactive.text = tab1_active.text = service_title.text = labels.service.ToUpper();;
		tab2_inactive.text = tab2_active.text = labels.trucks.ToUpper();;
		tab3_inactive.text = tab3_active.text = labels.mechanics.ToUpper();;
		tab4_inactive.text = tab4_active.text = labels.jobs.ToUpper();;
		upgrade.text = labels.upgrade.ToUpper();;
		level.text = labels.level.ToUpper();
		clock_points.text = labels.clock_points;
		upgrade_cost.text = labels.upgrade_cost;
		stats.text = labels.details.ToUpper();;
		// Two lines on execution time, an empty line, three lines on mechanics and trucks, another
		// empty line, then the last label: eight lines in all.
		stats_list.text = labels.actual_level_execution_time + "\n" + labels.next_level_execution_time
		+ "\n\n" + labels.hired_mechanics + "\n" + labels.busy_mechanics + "\n" + labels.trucks_in_garage + "\n\n" + labels.last_advenced_mechanic_bought;
        working_time.text = labels.working_time;
		finish_now.text = labels.finish_now;
		lvl0_warning.text = labels.lvl0_warning;
		lvl0_info.text = labels.lvl0_service;
		// Name, worked hours and wage go on three lines. In this panel the driver_details_ fields
		// show mechanic wording, such as the mechanic-blocked label.
		drivers_details_list.text = labels.name + "\n" + labels.worked_hours + "\n" + labels.wage;
		driver_details_blocked.text = labels.mechanic_blocked_for;
		driver_details_fire.text = labels.fire_driver;
		driver_details_skip_time.text = labels.finish_now;

		trucks_truck_blocked.text = labels.truck_blocked_for;
		trucks_skip_time.text = labels.remove_waiting_time.ToUpper();;
		trucks_take_revision.text = labels.start_revision.ToUpper();;

		repairs_repairs.text = labels.repairs.ToUpper();;
		repairs_repair_btn.text = labels.repair.ToUpper();;
		// Chained assignment writes one upper-cased string into the price, mechanics-needed and
		// time captions of all four rows.
		repairs_price1.text = repairs_price2.text = repairs_price3.text = repairs_price4.text  = labels.price.ToUpper();;
		repairs_mechanics_nr1.text = repairs_mechanics_nr2.text = repairs_mechanics_nr3.text = repairs_mechanics_nr4.text = labels.mechanics_needed.ToUpper();;
		repairs_time1.text = repairs_time2.text = repairs_time3.text = repairs_time4.text  = labels.time.ToUpper();;
		repairs_replace_btn1.text = repairs_replace_btn2.text = repairs_replace_btn3.text = labels.replace.ToUpper();;
		repairs_replace.text = labels.replace_part.ToUpper();;
		repairs_cannot_repair.text = labels.not_reparable;
		// revision and start_revision both show labels.next_control, upper-cased.
		revision.text = labels.next_control.ToUpper();;
		start_revision.text = labels.next_control.ToUpper();;
		revision_mechanics_nr.text = labels.mechanics_needed.ToUpper();;
		revision_time.text = labels.time.ToUpper();;
		no_trucks.text = labels.no_service_trucks;
		no_mechanics.text = labels.no_mechanics;
		no_service_mechanics.text = labels.no_free_mechanics;
		mechanics_no_upgrades.text = labels.mechanics_no_upgrades;
		last_revision_raport.text = labels.last_revision_raport;
	}
}
