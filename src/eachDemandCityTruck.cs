/*
 * Shows one of the user's trucks for city transport. A click stores its id and rating in static
 * fields and passes its id and size to warehouse_storage. On each frame, every entry compares its
 * truck with the shared selection: the selected one is enlarged and brightened, and the rest are
 * shrunk and dimmed. fullVisible makes each change happen once per transition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eachDemandCityTruck : MonoBehaviour {

	public Image truckImg;
	public Image rating;

	public Store.UserTruck truck;

	public static int selectedTruck = 0;
	/// <summary>
	/// Driver entries read this to colour their suitability indicator.
	/// </summary>
	public static int selectedRatingTruck = 0;

	public bool fullVisible;

	public void assign(Store.UserTruck truck){
		this.truck = truck;
		truckImg.sprite = Sprites.getTruck(truck.truck_id);
		rating.sprite = Sprites.getRating (truck.rating);
		truckImg.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		truckImg.color = new Color(0.66f, 0.66f, 0.66f, 0.5f);
	}

	public void click(){
		selectedTruck = truck.id;
		selectedRatingTruck = truck.rating;
		FindObjectOfType<warehouse_storage> ().selectTruck (truck.id, truck.size);
	}

	void Update(){
		if (truck == null) {
			return;
		}
		if (selectedTruck == truck.id && fullVisible == false) {
			truckImg.transform.localScale = Vector3.one;
			truckImg.color = Color.white;
			fullVisible = true;
		} else if (selectedTruck != truck.id && fullVisible == true) {
			truckImg.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			truckImg.color = new Color (0.66f, 0.66f, 0.66f, 0.5f);
			fullVisible = false;
		}
	}
}
