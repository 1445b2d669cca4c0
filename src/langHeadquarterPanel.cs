/*
 * Fills the headquarters panel's text elements from labels once, when Unity calls Start as the
 * component first becomes active. Each field is a UI Text set in the Inspector. Some pairs share
 * one caption, and two captions are built from several labels joined by line breaks.
 */
using UnityEngine;
using UnityEngine.UI;

public class langHeadquarterPanel : MonoBehaviour {

	/// <summary>
	/// Every one of these must be assigned in the Inspector; a missing one makes Start throw and
	/// leaves the texts after it unset.
	/// </summary>
	public Text tab1_inactive, tab1_active, tab2_inactive, tab2_active, tab3_inactive, tab3_active, headq_title,
	upgrade, level, clock_points, upgrade_cost, stats, stats_list, no_drivers,
	working_time, finish_now, finish_text, license_fragile, license_danger,
	license_oversized, drivers_no_upgrades, drivers_details_list, driver_details_blocked, driver_details_fire,
	driver_details_training, driver_details_skip_time;

	void Start () {
		// Chained assignment runs from the right, so both tab states and the title get the same
		// upper-cased string. ToUpper follows the current culture's casing rules.
		tab1_active.text = tab1_inactive.text = headq_title.text = labels.headquarter.ToUpper();;
		tab2_inactive.text = tab2_active.text = labels.drivers.ToUpper();
		tab3_inactive.text = tab3_active.text = labels.jobs.ToUpper();;
		upgrade.text = labels.upgrade.ToUpper();;
		level.text = labels.level.ToUpper();
		clock_points.text = labels.clock_points;
		upgrade_cost.text = labels.upgrade_cost;
		stats.text = labels.details.ToUpper();;
		// One caption per line: four labels, an empty line from "\n\n", then the fifth label on
		// line six.
		stats_list.text = labels.level_limit + "\n" + labels.drivers_on_trucks + "\n" + labels.free_drivers + "\n" + labels.next_level + "\n\n" + labels.last_advenced_hired_driver;
        working_time.text = labels.working_time;
		finish_now.text = labels.finish_now;
		finish_text.text = labels.finished;
		drivers_details_list.text = labels.name + "\n" + labels.total_distance + "\n" + labels.wage;
		driver_details_blocked.text = labels.driver_blocked_for;
		driver_details_training.text = labels.training;
		driver_details_fire.text = labels.fire_driver;
		driver_details_skip_time.text = labels.finish_now;
		no_drivers.text = labels.no_drivers;
		license_fragile.text = labels.fragile;
		license_danger.text = labels.danger;
		license_oversized.text = labels.oversized;
		drivers_no_upgrades.text = labels.drivers_no_upgrades;
	}
}
