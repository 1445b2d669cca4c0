/*
 * Shows one of the user's service trucks. assignTruck marks whether the truck is at home, writes a
 * note about service or the next control, and fills the row. checkWaitingTime reruns updateUI
 * every second while the truck is blocked, but the note is set only on assignment.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// User service truck unity behaviour.
/// </summary>
public class eachOwnServiceTruck : MonoBehaviour {
	public Text name;
	public Text registerPlate;
	public Text mention;
	public Text timeRemaining;
	public Text detailsButton;
	public Image photo;
	public Image rating;
	public GameObject home;

	private Store.UserTruck truck;
	private WWW response;

	public void assignTruck(Store.UserTruck truck, bool serviceNeeded) {
		this.truck = truck;

		// The truck counts as home when it is in the company's city and its route_destination is
		// 0.
		if (truck.city == User.company.city_id && truck.route_destination == 0) {
			home.SetActive(true);
		} else {
			home.SetActive(false);
		}

		if (serviceNeeded) {
			mention.text = labels.service_needed;
		} else if (truck.next_control - _GLOBAL.getTime() > 86400) {
			mention.text = labels.revision_after_days.Replace("%days%", Mathf.CeilToInt((truck.next_control - _GLOBAL.getTime()) / 86400f) + string.Empty);
		} else if (truck.next_control - _GLOBAL.getTime() > 0) {
			mention.text = labels.revision_after_hours.Replace("%hours%", Mathf.CeilToInt((truck.next_control - _GLOBAL.getTime()) / 3600f) + string.Empty);
		} else if (truck.next_control - _GLOBAL.getTime() <= 0) {
			mention.text = labels.revision_expired;
		}

		GetComponent<RectTransform>().localPosition = Vector3.zero;

		updateUI();
	}

	public void updateUI() {
		checkWaitingTime();
		name.text = truck.truck_name;
		photo.sprite = Sprites.getTruck(truck.truck_id);
		registerPlate.text = truck.plate;
		rating.sprite = Sprites.getRating(truck.rating);
		detailsButton.text = labels.details;

	}

	public void clickDetails() {
		FindObjectOfType<service_trucks>().printTruckDetails(truck);
	}

	private void checkWaitingTime() {
		if (truck.blocked_finish > _GLOBAL.getTime()) {
			Invoke("updateUI", 1);
			timeRemaining.gameObject.SetActive(true);
			timeRemaining.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(truck.blocked_finish));
		} else {
			timeRemaining.gameObject.SetActive(false);
		}
	}
}
