using UnityEngine;


/// <summary>
/// Screen controller for the service building: five header tabs, four content panels, and the
/// per-tab scripts that must be opened or closed on each switch.
/// </summary>
public class service : MonoBehaviour {
    //<uniquename>_active as prefix to the tab button existent within the header menu, representing current game
    //<uniquename>_inactive as prefix to the tab button existent within the header menu, representing available game to navigate to and open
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
    //<uniquename> as prefix to the parent game screen object within the game Area
    public GameObject TAB1;
    public GameObject TAB2;
    public GameObject TAB3;
    public GameObject TAB4;
    //additional scripts per tab/game
    public HireMechanics hireMechanics;
    //additional scripts per tab/game
    public service_first first;
    public service_mechanics mechanics;
    public service_trucks trucks;
    //openTab#number function as prefix to the tab button existent within the header menu relative to its function
    
    void Start() {
       TAB1.SetActive(true);
       TAB2.SetActive(false);
       TAB3.SetActive(false);
       TAB4.SetActive(false);
       // The panel toggles above are repeated inside openTab1, so Start could call it alone;
       // openTab1 also runs first.Start and closes the mechanics and trucks lists.
       openTab1();
    }

    /// <summary>
    /// Each openTabN sets exactly one tab as active and must also close the other tabs' lists, or
    /// instantiated mechanic items would stay alive behind the hidden panel.
    /// </summary>
    public void openTab1() {
    /*
    set the current tab button as active, as also set the others as disabled.
    Enable the main child of the game Area representing the current game, disabling the others.
    Call initalizing preliminar functions per specific game's need.
    */

        tab1_active.SetActive(true);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(false);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        // Tab 5 keeps both its active and inactive buttons hidden here, so it never shows a button
        // while another tab is selected.
        tab5_inactive.SetActive(false);

        TAB1.SetActive(true);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);

        //-TAB(1)------------------------------------------
        first.Start();
        // Every tab except tab 4 clears the downloaded hire list, so it is fetched again each time
        // tab 4 opens.
        hireMechanics.clearMechanicsList(); //HireMechanics.cs
        // closeMechanicsTab destroys the mechanic items; it must run before any later
        // openMechanicsTab or items would be duplicated.
        mechanics.closeMechanicsTab();
        trucks.closeTrucksTab();
        //-------------------------------------------------
    }

     public void openTab2() {
    /*
    set the current tab button as active, as also set the others as disabled.
    Enable the main child of the game Area representing the current game, disabling the others.
    Call initalizing preliminar functions per specific game's need.
    */
        tab1_active.SetActive(false);
        tab2_active.SetActive(true);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(false);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(true);
        TAB3.SetActive(false);
        TAB4.SetActive(false);

        //-TAB(2)------------------------------------------
        hireMechanics.clearMechanicsList(); //HireMechanics.cs
        mechanics.closeMechanicsTab();
        // Tab 2 is the only tab that opens the trucks list; every other tab closes it.
        trucks.openTrucksTab();
        //-------------------------------------------------
    }

    public void openTab3() {
    /*
    set the current tab button as active, as also set the others as disabled.
    Enable the main child of the game Area representing the current game, disabling the others.
    Call initalizing preliminar functions per specific game's need.
    */
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(true);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(false);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(true);
        TAB4.SetActive(false);

        //-TAB(3)------------------------------------------
        hireMechanics.clearMechanicsList(); //HireMechanics.cs
        // The mechanics list is rebuilt from User.mechanics on each opening of tab 3.
        mechanics.openMechanicsTab();
        trucks.closeTrucksTab();
        //-------------------------------------------------
    }

    public void openTab4() {
    /*
    set the current tab button as active, as also set the others as disabled.
    Enable the main child of the game Area representing the current game, disabling the others.
    Call initalizing preliminar functions per specific game's need.
    */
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

        //-TAB(4)------------------------------------------
        hireMechanics.downloadMechanicsList(); //HireMechanics.cs
        mechanics.closeMechanicsTab();
        trucks.closeTrucksTab();
        //-------------------------------------------------
    }

    public void openTab5() {
    /*
    set the current tab button as active, as also set the others as disabled.
    Enable the main child of the game Area representing the current game, disabling the others.
    Call initalizing preliminar functions per specific game's need.
    */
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

        // Tab 5 hides all four content panels, since there is no fifth panel; only the per-tab
        // cleanups below run.
        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        
        //-TAB(5)------------------------------------------
        hireMechanics.clearMechanicsList(); //HireMechanics.cs
        mechanics.closeMechanicsTab();
        trucks.closeTrucksTab();
        //-------------------------------------------------
    }
}
