/*
 * Fills the coffee house panel's fixed captions from labels when Start runs. Each tab caption goes
 * to both its active and inactive Text. A multi-line stats_list holds the names of the detail
 * rows. Headings and buttons are upper-cased, while row names and notices keep the labels' own
 * case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langCofeeShopPanel : MonoBehaviour {
    #region Labels

        public Text
            tab1_inactive, tab1_active,
            tab2_inactive, tab2_active,
            tab3_inactive, tab3_active,
            tab4_inactive, tab4_active,
            tab5_inactive, tab5_active,
            coffee_shop_title,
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
            friends,
            collect;

    #endregion

    void Start()
    {
        // The first tab and the panel title both show the upper-cased coffe_house label.
        tab1_active.text = tab1_inactive.text = coffee_shop_title.text = labels.coffe_house.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.table.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.benefits.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.bank.ToUpper();
        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // Five row names in three groups separated by blank lines: current level seats and
        // friends, next level seats and friends, then sold coffees.
        stats_list.text =  labels.current_level_seats + "\n" +
        labels.current_level_friends + "\n\n" +
        labels.next_level_seats + "\n" +
        labels.next_level_friends + "\n\n" +
        labels.sold_coffees;
        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;
        lvl0_warning.text = labels.lvl0_warning;
        // The level-0 info uses the coffee-house-specific text, while the warning line reuses the
        // same lvl0_warning label as the accountancy and gas station panels.
        lvl0_info.text = labels.lvl0_coffeehouse;
        friends.text = labels.friends.ToUpper();
        collect.text = labels.collect.ToUpper();
    }
}
