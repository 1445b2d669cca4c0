/*
 * Shows one hired mechanic as a list row. assignMechanic stores the mechanic, moves the row to its
 * parent's origin and fills it through updateUI. While the mechanic's blocked_finish is later than
 * the game time, checkWaitingTime replaces the wage with a countdown and schedules updateUI again
 * one second later, so the row keeps refreshing itself until the block ends.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each hired mechanic.
/// </summary>
public class eachHiredMechanic : MonoBehaviour {
	public Text name;
	public Text wage;
	public Text detailsButton;
	public Text timeRemaining;
	public Image photo;
	public Image rating;
	public Image truck;

	public Store.Mechanics mechanic;
	private WWW response;
	private bool truckAssigned;

	public void assignMechanic(Store.Mechanics mechanic) {
		this.mechanic = mechanic;

		GetComponent<RectTransform>().localPosition = Vector3.zero;

		updateUI();
	}

	public void updateUI() {
		checkWaitingTime();
		name.text = mechanic.name;
		wage.text = mechanic.wage + " " + labels.currency + "/" + labels.day;

		// Only the first letter counts, in any case: "Male" or "m" pick the man sprite, and any
		// other value picks the woman sprite.
		if (mechanic.gender.Substring(0, 1).ToLower().Equals("m")) {
			photo.sprite = Sprites.getManDriver(mechanic.photo);
		} else {
			photo.sprite = Sprites.getWomanDriver(mechanic.photo);
		}

		rating.sprite = Sprites.getRating(mechanic.rating);
		detailsButton.text = labels.details;
	}

	public void clickDetails() {
		FindObjectOfType<service_mechanics>().printMechanicDetails(mechanic);
	}

	private void checkWaitingTime() {
		if (mechanic.blocked_finish > _GLOBAL.getTime()) {
			Invoke("updateUI", 1);
			wage.gameObject.SetActive(false);
			timeRemaining.gameObject.SetActive(true);
			timeRemaining.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(mechanic.blocked_finish));
			if (mechanic.truck == 0) {
				truck.gameObject.SetActive(false);
			} else if (!truckAssigned) {
				// truckAssigned makes this lookup run once per block. The mechanic's truck field
				// is matched against the user truck id, and the sprite comes from that truck's
				// truck_id.
				truck.sprite = Sprites.getTruck(User.trucks.Find(delegate(Store.UserTruck UserTruck) { return UserTruck.id == mechanic.truck; }).truck_id);
				truckAssigned = true;
			}
		} else {
			wage.gameObject.SetActive(true);
			timeRemaining.gameObject.SetActive(false);
			truck.gameObject.SetActive(false);
			truckAssigned = false;
		}
	}
}
