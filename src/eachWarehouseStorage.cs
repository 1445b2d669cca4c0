/*
 * Shows one stored cargo lot in the warehouse: company logo, cargo name (translated for Italian),
 * load-type icon, weight, and quantity in the unit of its load type. A click asks
 * warehouse_storage for the company's demand in the player's city, using the stored company, cargo
 * and distance. updateCantity takes a JSON response, rewrites the weight, pallet count and volume,
 * and redraws the row through updateUI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;

public class eachWarehouseStorage : MonoBehaviour {

	private Store.Warehouse demand;

	public Image companyLogo;

	public GameObject tone;
	public GameObject volume;
	public GameObject palet;

	public GameObject transportButton;

	public GameObject fragile;
	public GameObject danger;

	public Text cargo;
	public Text weight;
	public Text supply;
	public Text transportText;

	private WWW response;

	public void click(){
		FindObjectOfType<warehouse_storage> ().getCompanyDemand (User.company.city_id, demand.company_id, demand.cargo_id, demand.distance);
	}

	public void updateUI(Store.Warehouse demand){

		this.demand = demand;
		setTransportMethodIcon ();

		// company_id must be a valid index into the companies sprite array.
		companyLogo.sprite = FindObjectOfType<companiesSprites> ().companies [demand.company_id];

		if (selectLang.selected != "it") {
			cargo.text = demand.cargo_name;
		} else {
			try{
				cargo.text = labels._cargos.Find (dictionary => dictionary.text == demand.cargo_name).trans;
			}catch(Exception e){
				cargo.text = demand.cargo_name;
			}
		}

		transportText.text = labels.transport_to_city.ToUpper ();

		if (_ENV.metric) {
			weight.text = demand.weight.ToString ("N1") + " " + labels.tUnit;
		} else {
			// The non-metric weight is multiplied by 2205 and, unlike the metric branch, is not
			// formatted with N1.
			weight.text = (demand.weight * 2205f) + " " + labels.tUnit;
		}

		// Tonne loads show the weight with no decimals, so 12.6 shows as 13. Pallet and volume
		// loads show whole counts. Any other load type leaves the text unchanged.
		if (demand.load_type == "t") {
			supply.text = demand.weight.ToString ("N0");
		} else if (demand.load_type == "p") {
			supply.text = demand.pal.ToString();
		} else if (demand.load_type == "v") {
			supply.text = demand.volume.ToString();
		}

	}

	public void updateCantity(string response) {
		// The weight is parsed with the invariant culture so that a dot decimal is read the same
		// on any device locale. If an int.Parse below throws, the weight is already overwritten
		// and updateUI is not reached.
		demand.weight = float.Parse(json.get ("data.transport.weight", response), CultureInfo.InvariantCulture);
		demand.pal = int.Parse(json.get ("data.transport.pal", response));
		demand.volume = int.Parse(json.get ("data.transport.volume", response));
		updateUI (demand);
	}

	void setTransportMethodIcon(){
		tone.SetActive (false);
		volume.SetActive (false);
		palet.SetActive (false);
		if (demand.load_type == "t") {
			tone.SetActive (true);
		} else if (demand.load_type == "v") {
			volume.SetActive (true);
		} else if (demand.load_type == "p") {
			palet.SetActive (true);
		}
	}
}
