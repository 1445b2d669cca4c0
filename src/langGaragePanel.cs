/*
 * Localizes the garage panel when Start runs. This covers its five tabs, the upgrade block,
 * empty-list messages, the truck details view, the buy buttons, and the plate and trailer
 * controls. Each tab caption is written to both its active and inactive Text. Buttons and headings
 * are mostly upper-cased, and one label is reused wherever several controls show the same thing.
 * Every field must be assigned in the inspector, because a missing one throws at its line and
 * leaves the later captions unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class langGaragePanel : MonoBehaviour {
    #region Labels

        public Text
            tab1_inactive,
            tab1_active,
            tab2_inactive,
            tab2_active,
            tab3_inactive,
            tab3_active,
            tab4_inactive,
            tab4_active,
            tab5_inactive,
            tab5_active,
            garage_title,
            upgrade,
            level,
            clock_points,
            upgrade_cost,
            stats,
            stats_list,
            no_trucks_text,
            no_drivers_text,
            no_trailers_text,
            no_trailers_text2,
            working_time,
            finish_now,
            details_info,
            details_waiting_title,
            details_trucks_skip_time,
            details_trucks_sell_truck,
            details_trucks_mechanical,
            details_trucks_register,
            details_trucks_unregister,
            buy_new_city_truck,
            buy_used_city_truck,
            buy_new_long_truck,
            buy_used_long_truck,
            get_random_plate,
            select_driver,
            available_drivers,
            buy_new_trailer_button,
            available_trailers,
            available_trailers_to_select,
            custom_plate_accept,
            custom_plate_cancel;

    #endregion

    void Start()
    {
        tab1_active.text = tab1_inactive.text = garage_title.text = labels.garage.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.trucks.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.trailers.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.care.ToUpper();
        tab5_inactive.text = tab5_active.text = labels.buy.ToUpper();
        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // Only row names are written: the level limit, the long-haul and city truck counts and the
        // next level. A blank line then separates the last advanced truck bought.
        stats_list.text = labels.level_limit +"\n"+
        labels.long_haul_trucks +"\n"+
        labels.city_trucks +"\n"+
        labels.next_level +"\n\n"+
        labels.last_advenced_truck_bought;
        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;
        no_trucks_text.text = labels.no_trucks.ToUpper();
        no_drivers_text.text = labels.no_drivers_same_rating.ToUpper();
        no_trailers_text.text = labels.no_trailers.ToUpper();
        // Both empty-trailer Texts show the same upper-cased message.
        no_trailers_text2.text = labels.no_trailers.ToUpper();
        // Seven detail row names, one per line, run from odometer to the auto refill setting.
        details_info.text = labels.odometer + "\n" +
        labels.consumption + "\n" +
        labels.engine + "\n" +
        labels.capacity + "\n" +
        labels.location + "\n" +
        labels.next_control + "\n" +
        labels.auto_refill;
        // The truck_blocked_for label serves as the heading of the waiting view, which pairs with
        // the skip-time button below.
        details_waiting_title.text = labels.truck_blocked_for;
        details_trucks_skip_time.text = labels.remove_waiting_time.ToUpper();
        details_trucks_sell_truck.text = labels.sell_truck_title.ToUpper();
        details_trucks_mechanical.text = labels.mechanical.ToUpper();
        details_trucks_register.text = labels.register_plate.ToUpper();
        details_trucks_unregister.text = labels.unregister_plate.ToUpper();
        // The city and long-haul buy sections reuse the same new-truck and used-truck labels.
        buy_new_city_truck.text = labels.new_truck.ToUpper();
        buy_used_city_truck.text = labels.used_truck.ToUpper();
        buy_new_long_truck.text = labels.new_truck.ToUpper();
        buy_used_long_truck.text = labels.used_truck.ToUpper();
        get_random_plate.text = labels.get_random_plate;
        select_driver.text = labels.select_driver;
        available_drivers.text = labels.free_drivers;
        buy_new_trailer_button.text = labels.buy_new_trailer.ToUpper();
        available_trailers.text = labels.available_trailers.ToUpper();
        // Both trailer lists carry the same upper-cased heading.
        available_trailers_to_select.text = labels.available_trailers.ToUpper();
        // The custom plate dialog's buttons keep the labels' own case.
        custom_plate_accept.text = labels.ok;
        custom_plate_cancel.text = labels.cancel;
    }
}
