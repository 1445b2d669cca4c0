/*
 * Builds one row for a hired driver. assignDriver stores the driver, resets the row's position and
 * fills it through updateUI. While the driver is blocked, the row shows a countdown instead of the
 * wage and refreshes itself every second. clickDetails hands the driver to the headquarter_drivers
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachHiredDriver : MonoBehaviour {

	public Text 	name;
	public Text 	wage;
	public Text 	detailsButton;
	public Text 	timeRemaining;
	public Image 	photo;
	public Image 	rating;
	public Image 	truck;
	public Store.Drivers driver;

	WWW			response;
	/// <summary>
	/// Set once the truck sprite is loaded, so the repeated updateUI calls skip the User.trucks
	/// lookup.
	/// </summary>
	bool		truckAssigned;

	public void assignDriver(Store.Drivers driver) {
		this.driver = driver;
		GetComponent<RectTransform>().localPosition = Vector3.zero;
		updateUI();
	}

	public void updateUI() {
		checkWaitingTime();

		name.text = driver.name;
		wage.text = driver.wage + " " + labels.currency + "/" + labels.day;

		// The first letter of gender is compared case-insensitively: "m" picks the man sprite, and
		// anything else picks the woman sprite.
		if (driver.gender.Substring(0, 1).ToLower().Equals("m")) {
			photo.sprite = Sprites.getManDriver(driver.photo);
		} else {
			photo.sprite = Sprites.getWomanDriver(driver.photo);
		}
		rating.sprite = Sprites.getRating(driver.rating);
		detailsButton.text = labels.details;

		// A truck value of 0 means there is no truck, so the image is hidden.
		if (driver.truck == 0) {
			truck.gameObject.SetActive(false);
		} else if (!truckAssigned) {
			truck.sprite = Sprites.getTruck(User.trucks.Find(UserTruck => UserTruck.id == driver.truck).truck_id);
			truckAssigned = true;
		}
	}

	public void clickDetails() {
		FindObjectOfType<headquarter_drivers>().printDriverDetails(driver);
	}

	

	void checkWaitingTime() {
		if (driver.blocked_finish > _GLOBAL.getTime()) {
			// updateUI calls this method again, so the loop runs each second until blocked_finish
			// passes and then stops.
			Invoke("updateUI", 1f);
			wage.gameObject.SetActive(false);
			timeRemaining.gameObject.SetActive(true);
			timeRemaining.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(driver.blocked_finish));
		} else {
			wage.gameObject.SetActive(true);
			timeRemaining.gameObject.SetActive(false);
		}
	}

}
