/*
 * Fills the fixed captions of the accountancy panel from the static labels strings once, when
 * Unity calls Start on the component. Each tab caption is written to both its active and inactive
 * Text, so a tab reads the same in either state. Every Text used in Start must be assigned in the
 * inspector; a missing one throws at that line, and the captions after it stay unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class langAccountancyPanel : MonoBehaviour {
    #region Labels

        public Text
            tab1_inactive, tab1_active,
            tab2_inactive, tab2_active,
            tab3_inactive, tab3_active,
            tab4_inactive, tab4_active,
            tab5_inactive, tab5_active,
            accountancy_title,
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
            tax_next_tax,
            tax_tax_value,
            tax_pay,
            tax_postpone,
            days7,
            days15,
            days22,
            days30,
            enter_amount,
            get_loan,
            total_loan,
            daily_rate,
            payOneRate,
            payAllRates;

    #endregion

    void Start ()
    {
        // A chained assignment gives the first tab and the panel title the same upper-cased
        // accountancy caption.
        tab1_active.text = tab1_inactive.text = accountancy_title.text = labels.accountancy.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.tax_duty.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.bank.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.statistics.ToUpper();
        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // Only row names are written here, one per line. The doubled newline leaves a blank line
        // between the two level rows and the two tax rows.
        stats_list.text = labels.tax_current_level + "\n" + labels.tax_next_level + "\n\n" + labels.next_tax + "\n" + labels.all_paid_taxes;

        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;

        lvl0_warning.text = labels.lvl0_warning;
        lvl0_info.text = labels.lvl0_warehouse;

        tax_next_tax.text = labels.next_tax;
        tax_tax_value.text = labels.tax_duty.ToUpper();
        tax_pay.text = labels.pay;
        tax_postpone.text = labels.postpone;

        // Each postpone option puts its fixed day count and a space before the localized word, so
        // the first one reads "7 " followed by the days label.
        days7.text = "7 " + labels.days;
        days15.text = "15 " + labels.days;
        days22.text = "22 " + labels.days;
        days30.text = "30 " + labels.days;

        // The loan captions keep the labels' own case, unlike the tab and heading captions above.
        enter_amount.text = labels.enter_amount;
        get_loan.text = labels.get_loan;
        total_loan.text = labels.total_loan;
        daily_rate.text = labels.daily_rate;
        payOneRate.text = labels.pay_one_rate;
        payAllRates.text = labels.pay_all_rates;
    }
}
