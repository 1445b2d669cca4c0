/*
 * Switches the warehouse screen between four tabs. Each openTab method shows its own panel and
 * active header, hides the other panels, and starts or clears the loaders of the matching tabs.
 * Tab 2 loads storage and clears the supplier list, and tab 3 loads companies and clears storage.
 * Tabs 1 and 4 clear both lists, and tab 1 also reruns first.Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class warehouse : MonoBehaviour {

	public GameObject tab1_active;
	public GameObject tab1_inactive;

	public GameObject tab2_active;
	public GameObject tab2_inactive;

	public GameObject tab3_active;
	public GameObject tab3_inactive;

	public GameObject tab4_active;
	public GameObject tab4_inactive;

	public GameObject TAB1;
	public GameObject TAB2;
	public GameObject TAB3;
	public GameObject TAB4;

	public warehouse_first first;
	public warehouse_supplier supplier;
	public warehouse_storage storage;

	/// <summary>
	/// Start sets the panels and then calls openTab1, which repeats the panel toggles and also runs
	/// the first tab's loader.
	/// </summary>
	void Start () {
		TAB1.SetActive (true);
		TAB2.SetActive (false);
		TAB3.SetActive (false);
		TAB4.SetActive (false);
		openTab1 ();
	}

	public void openTab1(){
		tab1_active.SetActive (true);
		tab2_active.SetActive (false);
		tab3_active.SetActive (false);
		tab4_active.SetActive (false);

		tab1_inactive.SetActive (false);
		tab2_inactive.SetActive (true);
		tab3_inactive.SetActive (true);
		// tab4_inactive is set inactive in every openTab method.
		tab4_inactive.SetActive (false);

		TAB1.SetActive (true);
		TAB2.SetActive (false);
		TAB3.SetActive (false);
		TAB4.SetActive (false);
		// first.Start is called directly, so the first tab reloads each time it is opened.
		first.Start ();
		supplier.clearAll ();
		storage.clearAll ();
	}

	public void openTab2(){
		tab1_active.SetActive (false);
		tab2_active.SetActive (true);
		tab3_active.SetActive (false);
		tab4_active.SetActive (false);

		tab1_inactive.SetActive (true);
		tab2_inactive.SetActive (false);
		tab3_inactive.SetActive (true);
		tab4_inactive.SetActive (false);

		TAB1.SetActive (false);
		TAB2.SetActive (true);
		TAB3.SetActive (false);
		TAB4.SetActive (false);
		supplier.clearAll ();
		storage.getWarehouseStorage ();
	}

	public void openTab3(){
		tab1_active.SetActive (false);
		tab2_active.SetActive (false);
		tab3_active.SetActive (true);
		tab4_active.SetActive (false);

		tab1_inactive.SetActive (true);
		tab2_inactive.SetActive (true);
		tab3_inactive.SetActive (false);
		tab4_inactive.SetActive (false);

		TAB1.SetActive (false);
		TAB2.SetActive (false);
		TAB3.SetActive (true);
		TAB4.SetActive (false);
		supplier.getCompanies ();
		storage.clearAll ();
	}

	public void openTab4(){
		tab1_active.SetActive (false);
		tab2_active.SetActive (false);
		tab3_active.SetActive (false);
		tab4_active.SetActive (true);

		tab1_inactive.SetActive (true);
		tab2_inactive.SetActive (true);
		tab3_inactive.SetActive (true);
		tab4_inactive.SetActive (false);

		TAB1.SetActive (false);
		TAB2.SetActive (false);
		TAB3.SetActive (false);
		TAB4.SetActive (true);
		supplier.clearAll ();
		storage.clearAll ();
	}
}
