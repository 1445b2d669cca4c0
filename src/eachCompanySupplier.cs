/*
 * Button for one supplier company; a click asks warehouse_supplier for that company's demands.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eachCompanySupplier : MonoBehaviour {
	
	public Image logo;
	public int company_id;

	public void click(){
		FindObjectOfType<warehouse_supplier> ().getDemands (company_id);
	}
}
