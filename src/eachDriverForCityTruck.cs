/*
 * Shows one driver for a city truck, scaling and dimming its entry from the shared static
 * selectedDriver in the same way as the truck entries. A click records the driver and passes the
 * id to warehouse_storage. The works indicator compares the driver with the currently selected
 * city truck's rating and with the driver's remaining energy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eachDriverForCityTruck : MonoBehaviour {

	public Image driverImg;
	public Image rating;
	public Image worksIndicator;
	public Transform bgImg;

	public Store.Drivers driver;

	public static int selectedDriver = 0;

	public bool fullVisible;
	public bool indicatorGreen;

	public void assign(Store.Drivers driver){
		this.driver = driver;
		driverImg.sprite = Sprites.getDriver(driver.photo, driver.gender);
		rating.sprite = Sprites.getRating (driver.rating);
		bgImg.localScale = new Vector3 (0.8f, 0.8f, 1f);
		driverImg.color = new Color(0.66f, 0.66f, 0.66f, 0.5f);
	}

	public void click(){
		selectedDriver = driver.id;
		FindObjectOfType<warehouse_storage> ().selectDriver (driver.id);
	}

	void Update(){
		if (driver == null) {
			return;
		}
		if (selectedDriver == driver.id && fullVisible == false) {
			bgImg.localScale = Vector3.one;
			driverImg.color = Color.white;
			fullVisible = true;
		} else if (selectedDriver != driver.id && fullVisible == true) {
			bgImg.localScale = new Vector3 (0.8f, 0.8f, 1f);
			driverImg.color = new Color (0.66f, 0.66f, 0.66f, 0.5f);
			fullVisible = false;
		}
		// The indicator turns red when the selected truck's rating is higher than the driver's,
		// for example 3 against 2, or when energy is below 40. Otherwise it turns green.
		// indicatorGreen ensures the colour is written only when the state changes.
		if (eachDemandCityTruck.selectedRatingTruck > driver.rating || driver.energy_left < 40f) {
			if (indicatorGreen) {
				indicatorGreen = false;
				worksIndicator.color = Color.red;
			}
		} else if (eachDemandCityTruck.selectedRatingTruck <= driver.rating && driver.energy_left >= 40f) {
			if (!indicatorGreen) {
				indicatorGreen = true;
				worksIndicator.color = Color.green;
			}
		}
	}
}
