/*
 * Fills the dispatcher panel's captions from labels when Start runs. These cover the four tabs,
 * the upgrade block, a multi-line statistics key, empty-state messages, the premium table and the
 * driving style choices. Each tab caption is written to both its active and inactive Text.
 * Headings and buttons are upper-cased, while row names and notices keep their case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langDispatcherPanel : MonoBehaviour {
    #region Labels

        public Text
        tab1_inactive, tab1_active,
        tab2_inactive, tab2_active,
        tab3_inactive, tab3_active,
        tab4_inactive, tab4_active,
        dispatcher_title,
        upgrade,
        level,
        clock_points,
        upgrade_cost,
        stats,
        stats_list,
        working_time,
        finish_now,
        no_trucks_list,
        no_trucks_list2,
        no_table_title,
        no_table_info,
        no_table_active,
        table_load,
        table_route,
        table_switch,
        table_unload,
        driving_style1,
        driving_style2,
        driving_style3,
        driving_style4,
        driving_style1_info,
        driving_style3_info,
        driving_style4_info,
        start1,
        start2,
        start3,
        start4;

    #endregion

    void Start ()
    {
        tab1_active.text = tab1_inactive.text = dispatcher_title.text = labels.dispatcher.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.active_trucks.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.premium_table.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.map.ToUpper();

        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // Three groups separated by blank lines: routing limits, then long-haul truck states under
        // an upper-cased heading, then city truck states. in_route and in_city appear in both
        // truck groups.
        stats_list.text = labels.level_limit_routed +"\n" +
        labels.next_level_limit_routed +"\n\n" +
        labels.long_haul_trucks.ToUpper() +"\n" +
        labels.in_route +"\n" +
        labels.stopped_trucks +"\n" +
        labels.in_city +"\n" +
        labels.loaded_trucks +"\n\n" +
        labels.city_trucks.ToUpper() +"\n" +
        labels.in_route +"\n" +
        labels.in_city;


        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;

        // Both empty-list Texts show the same no-registered-trucks message.
        no_trucks_list.text = labels.no_registered_trucks_with_driver;
        no_trucks_list2.text = labels.no_registered_trucks_with_driver;

        table_load.text = labels.load.ToUpper();
        table_route.text = labels.routing.ToUpper();
        table_switch.text = labels.switch_drivers.ToUpper();
        table_unload.text = labels.unload.ToUpper();

        no_table_title.text = labels.no_table_actived;
        // The %price% placeholder in the label is replaced with the diamond cost from _ENV, turned
        // into text with ToString.
        no_table_info.text = labels.buy_premium_table.Replace("%price%", _ENV.DIAMONDS_FOR_PREMIUM_TABLE.ToString());
        no_table_active.text = labels.activate;

        // Indexes 2 to 5 of driving_styles fill the four style captions; indexes 0 and 1 are not
        // read here. The collection must hold at least six entries, or this line throws and the
        // remaining captions stay unset.
        driving_style1.text = labels.driving_styles[2];
        driving_style2.text = labels.driving_styles[3];
        driving_style3.text = labels.driving_styles[4];
        driving_style4.text = labels.driving_styles[5];
        // All four start buttons share one caption.
        start1.text = start2.text = start3.text = start4.text = labels.start_truck;

        // Only styles 1, 3 and 4 receive an info text.
        driving_style1_info.text = labels.driving_style1_info;
        driving_style3_info.text = labels.driving_style3_info;
        driving_style4_info.text = labels.driving_style4_info;
    }
}
