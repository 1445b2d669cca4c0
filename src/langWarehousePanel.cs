/*
 * Fills the warehouse panel's static texts from labels once, in Start. Each tab has an active and
 * an inactive text, and both get the same upper-cased label, so switching tabs needs no
 * relabelling. Values come from labels at the moment Start runs. A language change made after that
 * does not update this panel unless Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class langWarehousePanel : MonoBehaviour
{
    public Text tab1_inactive;
    public Text tab1_active;
    public Text tab2_inactive;
    public Text tab2_active;
    public Text tab3_inactive;
    public Text tab3_active;
    public Text tab4_inactive;
    public Text tab4_active;

    public Text warehouse_title;
    public Text upgrade;
    public Text level;
    public Text clock_points;
    public Text upgrade_cost;
    public Text stats;
    public Text stats_list;
    public Text working_time;
    public Text finish_now;
    public Text lvl0_warning;
    public Text lvl0_info;
    public Text no_storage_title;
    public Text no_storage_info;
    public Text closest_supplier;
    public Text truck_location;
    public Text beneficiary;
    public Text sendTruck1;
    public Text sendTruck2;
    public Text noCityTrucks;
    public Text noAvaiableDrivers;
    public Text demandInfo;

    public Text supplierTitle;
    public Text sendButton1;
    public Text sendButton2;

    public Text info;
    public Text noTruckTitle;
    public Text noTruckInfo;

    void Start()
    {
        // Chained assignment: the warehouse label goes to both states of the first tab and to the
        // panel title.
        tab1_active.text = tab1_inactive.text = warehouse_title.text = labels.warehouse.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.cargos.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.transports.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.suppliers.ToUpper();

        upgrade.text = labels.upgrade.ToUpper();
        level.text = labels.level.ToUpper();
        clock_points.text = labels.clock_points;
        upgrade_cost.text = labels.upgrade_cost;
        stats.text = labels.details.ToUpper();
        // One multi-line text for the labels column of the stats block. Each group is separated by
        // a blank line, and the truck group headings are upper-cased. The value text next to it
        // has to keep the same line order.
        stats_list.text = labels.deposit_aprox_limit + "\n" + labels.next_level_limit + "\n\n" + labels.city_trucks.ToUpper() + "\n" + labels.in_route + "\n" + labels.stopped_trucks + "\n\n" + labels.long_haul_trucks.ToUpper() + "\n" + labels.to_supplier + "\n" + labels.to_deposit;

        working_time.text = labels.working_time;
        finish_now.text = labels.finish_now;
        lvl0_warning.text = labels.lvl0_warning;
        lvl0_info.text = labels.lvl0_warehouse;

        supplierTitle.text = labels.close_supplier;
        // The supplier tab and the truck-sending view both use the send label for their buttons,
        // so there are four such texts in total.
        sendButton1.text = labels.send;
        sendButton2.text = labels.send;

        info.text = labels.supplier_info;
        noTruckTitle.text = labels.no_trucks_available;
        noTruckInfo.text = labels.no_trucks_available_supplier_info;
        beneficiary.text = labels.beneficiary;
        sendTruck1.text = labels.send;
        sendTruck2.text = labels.send;
        noCityTrucks.text = labels.no_city_trucks_available;
        noAvaiableDrivers.text = labels.no_city_drivers_available;
        demandInfo.text = labels.demand_info;
        no_storage_title.text = labels.no_warehouse_storage_title;
        no_storage_info.text = labels.no_warehouse_storage_info;
        closest_supplier.text = labels.closest_supplier;
        truck_location.text = labels.truck_location;
    }
}
