/*
 * Fills one row for a company's cargo demand: logo, cargo name, supply count and fill bar,
 * handling icons, whether a supplier search is offered, and a price per unit. updateUI stores the
 * demand that click and getDemands read later, so it must run before either of them. click passes
 * the city, company, cargo and price to warehouse_supplier.getClosestSupply. getDemands instead
 * posts the same keys to the logistics server and then polls for the reply through getDemandsWait.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Reflection;

public class eachCompanyDepositTransport : MonoBehaviour {

	private Store.CompanyDemand demand;

	public Image companyLogo;

	public RectTransform progressBar;

	public GameObject tone;
	public GameObject volume;
	public GameObject palet;

	public GameObject findSupplier;
	public GameObject cannotLoad;

	public GameObject fragile;
	public GameObject danger;

	public Text cargo;
	public Text price;
	public Text supply;
	public Text findSupplierText;
	public Text notNeededText;

	private WWW response;
	private WWWForm postData;
	private int responseFailed;

	public void click(){
		FindObjectOfType<warehouse_supplier> ().getClosestSupply (demand.city, demand.company_id, demand.cargo_id, demand.price);
	}

	public void updateUI(Store.CompanyDemand demand){

			this.demand = demand;
			setTransportMethodIcon ();

			// companies is indexed by company_id, so each id must be a valid index into that
			// sprite array.
			companyLogo.sprite = FindObjectOfType<companiesSprites> ().companies [demand.company_id];

			if (selectLang.selected != "it") {
				cargo.text = demand.cargo_name;
			} else {
				// Only Italian looks the name up in labels._cargos; if the lookup throws for any
				// reason, the raw cargo name is shown instead.
				try{
					cargo.text = labels._cargos.Find (dictionary => dictionary.text == demand.cargo_name).trans;
				}catch(Exception e){
					cargo.text = demand.cargo_name;
				}
			}

			supply.text = demand.available + " / " + demand.max;

			findSupplierText.text = labels.find_supplier.ToUpper ();
			notNeededText.text = labels.not_needed.ToUpper ();

			// The bar width is available out of max, scaled to 346 units; for example, 50 of 200
			// gives 86.5.
			progressBar.sizeDelta = new Vector2(((346f/demand.max)*demand.available), 12f);

			if (demand.fragile == 1) {
				fragile.SetActive (true);
			} else {
				fragile.SetActive (false);
			}

			if (demand.danger == 1) {
				danger.SetActive (true);
			} else {
				danger.SetActive (false);
			}

			// With fewer than 3 free units the supplier button is hidden and cannotLoad is shown.
			// For example, max 20 and available 18 leaves 2.
			if (demand.max - demand.available < 3f) {
				findSupplier.SetActive (false);
				cannotLoad.SetActive (true);
			} else {
				findSupplier.SetActive (true);
				cannotLoad.SetActive (false);
		}

		if (_ENV.metric) {
			price.text = demand.price.ToString("N2") + " " + labels.currency.ToUpper () + "/100" + labels.dUnit + "/" + labels.unit;
		} else {
			// The non-metric price is divided by 62 and then multiplied by 100, so a price of 31
			// shows as 50.00.
			price.text = ((demand.price / 62f) * 100f).ToString("N2") + " " + labels.currency.ToUpper () + "/100" + labels.dUnit + "/" + labels.unit;
		}

	}

	public void getDemands() {
		postData = new WWWForm ();
		postData.AddField ("city", this.demand.city);
		postData.AddField ("company_id", this.demand.company_id);
		postData.AddField ("cargo_id", this.demand.cargo_id);

		responseFailed = 0;
		// The callback name and the polled method name are both built from this method's name plus
		// "Wait", so getDemandsWait must keep exactly that name. Polling runs every 0.1 s.
		response = _GLOBAL.online ("getCloseSupplier", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod ().Name + "Wait");
		InvokeRepeating (MethodBase.GetCurrentMethod ().Name + "Wait", 0.1f, 0.1f);
		_GLOBAL.message.startWaiting ();
	}
	void getDemandsWait() {
		// An empty url only stops the polling and returns.
		if (response.url == string.Empty) {
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			return;
		}

		if (response.isDone) {
			_GLOBAL.removeOnlineBlock (MethodBase.GetCurrentMethod ().Name);
			CancelInvoke (MethodBase.GetCurrentMethod ().Name);
			_GLOBAL.message.stopWaiting ();
		}

		// An HTTPERROR re-posts the same form and restarts polling, up to HTTPERRORTRIES retries
		// counted in responseFailed. Any other error, or an HTTPERROR once the retries run out, is
		// printed.
		if (response.isDone && response.error != null) {
			if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES) {
				responseFailed+=1;
				response = _GLOBAL.online (response.url, postData, string.Empty);
				InvokeRepeating (MethodBase.GetCurrentMethod ().Name, 0.1f, 0.1f);
				return;
			}
			_GLOBAL.message.printError (response.error);
		} else if (response.isDone && response.error == null) {
			// A reply with no HTTP error can still carry status "error", and its message is then
			// printed.
			if (json.get ("status", response) == "error") {
				_GLOBAL.message.printError (json.get ("message", response));
			} else if(json.get ("status", response) == "success") {
			}
		}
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
