/*
 * Switches among five panels, TAB1 to TAB5. Each openTab method shows one panel, hides the other
 * four and swaps the matching tab's active and inactive header images. Opening tab 1 or tab 2 also
 * refreshes that panel's controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class coffee_shop : MonoBehaviour {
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

    public GameObject TAB1;
    public GameObject TAB2;
    public GameObject TAB3;
    public GameObject TAB4;
    public GameObject TAB5;
    /// <summary>
    /// Controllers refreshed when their tabs open: table loads through getFriends, and first is
    /// restarted.
    /// </summary>
    public coffee_shop_table table;
    public coffee_shop_first first;

    void Start() {
        // All panels start hidden, so openTab1 leaves exactly one visible.
        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);
        openTab1();
    }

    public void openTab1() {
        // Switches only the first three tab headers; the headers for tabs 4 and 5 change only in
        // openTab4 and openTab5.
        tab1_active.SetActive(true);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);

        tab1_inactive.SetActive(false);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);

        TAB1.SetActive(true);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);

        // Calls first.Start every time tab 1 opens, including the opening from Start.
        first.Start();
    }

    public void openTab2() {
        tab1_active.SetActive(false);
        tab2_active.SetActive(true);
        tab3_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(false);
        tab3_inactive.SetActive(true);

        TAB1.SetActive(false);
        TAB2.SetActive(true);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);

        // Every opening of tab 2 calls table.getFriends again.
        table.getFriends();
    }

    public void openTab3() {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(true);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(false);

        // Tab 3 shows its panel without calling any controller.
        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(true);
        TAB4.SetActive(false);
        TAB5.SetActive(false);
    }

    public void openTab4() {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        // Tabs 4 and 5 switch their own headers as well as the first three.
        tab4_active.SetActive(true);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(true);
        TAB5.SetActive(false);
    }

    public void openTab5() {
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
        TAB5.SetActive(true);
    }
}
