/*
 * Switches the dispatcher window between its tabs. Each openTab method sets which tab headers show
 * their active or inactive version and which of the four content panels is visible. It then tells
 * the two truck lists to build or destroy their rows and shows the arrow set that matches the open
 * list. Tab 2 drives the active_trucks list and the free arrows, and tab 3 drives the premium list
 * and the premium arrows. Tab 4 only hands off to the map through first, and tab 5 hides all four
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class dispatcher : MonoBehaviour {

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

	public dispatcher_active_trucks active_trucks;
	public dispatcher_premium premium;
	public dispatcher_first first;

	public GameObject freeArrows;
	public GameObject premiumArrows;

	/// <summary>
	/// Opening tab 1 on start clears both lists and rebuilds the first panel, so the window starts
	/// with no list rows.
	/// </summary>
	void Start(){
		openTab1 ();
	}

	public void openTab1(){
		tab1_active.SetActive(true);
		tab2_active.SetActive(false);
		tab3_active.SetActive(false);
		tab4_active.SetActive(false);
		tab5_active.SetActive(false);

		tab1_inactive.SetActive(false);
		tab2_inactive.SetActive(true);
		tab3_inactive.SetActive(true);
		tab4_inactive.SetActive(true);
		tab5_inactive.SetActive(false);

		TAB1.SetActive (true);
		TAB2.SetActive (false);
		TAB3.SetActive (false);
		TAB4.SetActive (false);

		// Both lists are closed before first.Start rebuilds the building panel, so no truck rows
		// stay under the first tab.
		active_trucks.closeTrucksTab ();
		premium.closeTrucksTab ();
		first.Start ();
		freeArrows.SetActive (false);
		premiumArrows.SetActive (false);
	}

	public void openTab2(){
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

		TAB1.SetActive (false);
		TAB2.SetActive (true);
		TAB3.SetActive (false);
		TAB4.SetActive (false);

		// Only the list being shown is rebuilt; the other is closed, so its rows are destroyed
		// rather than left hidden.
		active_trucks.openTrucksTab ();
		premium.closeTrucksTab ();
		freeArrows.SetActive (true);
		premiumArrows.SetActive (false);
	}

	public void openTab3(){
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

		TAB1.SetActive (false);
		TAB2.SetActive (false);
		TAB3.SetActive (true);
		TAB4.SetActive (false);

		active_trucks.closeTrucksTab ();
		premium.openTrucksTab ();
		freeArrows.SetActive (false);
		premiumArrows.SetActive (true);
	}

	public void openTab4(){
		// Tab 4 leaves headers and panels as they are and only asks first to open the map.
		first.openDispatcherMap ();
	}

	public void openTab5(){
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

		TAB1.SetActive (false);
		TAB2.SetActive (false);
		TAB3.SetActive (false);
		TAB4.SetActive (false);
	}
}
