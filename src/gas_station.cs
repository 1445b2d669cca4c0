/*
 * Drives a five-tab panel for the gas station screen. Each openTabN method is a button handler: it
 * lights the chosen tab's active graphic, sets the other tabs' inactive graphics, shows at most
 * one of the four content panels TAB1 to TAB4, and then notifies the sibling components. Tab 3
 * opens the trucks view, and every other tab closes it. Tab 1 also reruns first.Start, and tab 2
 * calls tanks.openTab. Start shows TAB1 and then calls openTab1, so the screen starts on the first
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class gas_station : MonoBehaviour {

    // Tabs
    public GameObject tab1_active;
    public GameObject tab1_inactive;
    public GameObject tab2_active;
    public GameObject tab2_inactive;
    public GameObject tab3_active;
    public GameObject tab3_inactive;
    public GameObject tab4_active;
    public GameObject tab4_inactive;
    public GameObject tab5_active;
    public GameObject tab5_inactive;
    /// <summary>
    /// There are only four content panels, so opening tab 5 hides all of them.
    /// </summary>
    public GameObject TAB1;
    public GameObject TAB2;
    public GameObject TAB3;
    public GameObject TAB4;

    /// <summary>
    /// Scene references assigned in the Inspector. Every openTab method calls into trucks, so that
    /// reference has to be set before any tab opens.
    /// </summary>
    public gas_station_tanks tanks;
    public gas_station_trucks trucks;
    public gas_station_first first;

    void Start()
    {
       TAB1.SetActive(true);
       TAB2.SetActive(false);
       TAB3.SetActive(false);
       TAB4.SetActive(false);
        // openTab1 repeats the panel settings above, sets the tab graphics and calls first.Start,
        // so the first screen matches a click on tab 1.
        openTab1();
    }


    public void openTab1()
    {
        tab1_active.SetActive(true);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(false);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(false);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(true);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);

        trucks.closeTrucksTab();
        // Rerunning Start re-reads the building record and redraws levels, buttons and stats, so
        // the tab shows current data each time it opens.
        first.Start();

    }

    public void openTab2()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(true);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(false);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(false);
        tab5_inactive.SetActive(false);
        
        TAB1.SetActive(false);
        TAB2.SetActive(true);
        TAB3.SetActive(false);
        TAB4.SetActive(false);

        // Only tab 2 calls into tanks; the other tabs leave it as it is.
        tanks.openTab();
        trucks.closeTrucksTab();
    }

    public void openTab3()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(true);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(false);
        tab4_inactive.SetActive(false);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(true);
        TAB4.SetActive(false);

        // Only tab 3 opens the trucks view, and each other tab closes it, so the trucks view is
        // hidden when the player moves away from tab 3.
        trucks.openTrucksTab();
    }


    public void openTab4()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(true);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(false);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(true);

        trucks.closeTrucksTab();
    }

    public void openTab5()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(true);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);

        trucks.closeTrucksTab();
    }
}
