/*
 * Shows one of the user's trucks for long haul. A click records its id in a static selection that
 * is separate from the city truck list, and passes the whole truck to warehouse_supplier. On each
 * frame the entry grows and brightens when selected and shrinks and dims otherwise. Here the whole
 * transform is scaled, not only the image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eachDemandLongHaulTruck : MonoBehaviour {

	public Image truckImg;

	public Store.UserTruck truck;

	public static int selectedTruck = 0;

	public bool fullVisible;

	public void assign(Store.UserTruck truck){
		this.truck = truck;
		truckImg.sprite = Sprites.getTruck(truck.truck_id);
		transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		truckImg.color = new Color(0.66f, 0.66f, 0.66f, 0.5f);
	}

	public void click(){
		selectedTruck = truck.id;
		FindObjectOfType<warehouse_supplier> ().selectTruck (truck);
	}

	void Update(){
		if (truck == null) {
			return;
		}
		if (selectedTruck == truck.id && fullVisible == false) {
			transform.localScale = Vector3.one;
			truckImg.color = Color.white;
			fullVisible = true;
		} else if (selectedTruck != truck.id && fullVisible == true) {
			transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			truckImg.color = new Color (0.66f, 0.66f, 0.66f, 0.5f);
			fullVisible = false;
		}
	}
}
