/*
 * Shows a mechanic who can be picked for a job and toggles that pick. Picks are kept as id strings
 * in the static mechanics list, which every row shares. After each toggle,
 * service_trucks.updateMechanicsDetails is called so it can react to the change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each appliable mechanic.
/// </summary>
public class eachWorkingMechanic : MonoBehaviour {
	public Text name;
	public Text wage;
	public Text assignButton;
	public Image photo;
	public Image rating;
	public GameObject selectedBg;
	public static List<string> mechanics = new List<string>();

	public Store.Mechanics mechanic;
	private bool truckAssigned;
	private bool assigned;

	public void assignMechanic(Store.Mechanics mechanic) {
		this.mechanic = mechanic;
		// Each time any row is given a mechanic, this empties the picks of all rows, not just this
		// one.
		mechanics.Clear();

		GetComponent<RectTransform>().localPosition = Vector3.zero;

		updateUI();
	}

	public void updateUI() {
		name.text = mechanic.name;
		wage.text = mechanic.wage + " " + labels.currency + "/" + labels.day;

		if (mechanic.gender.Substring(0, 1).ToLower().Equals("m")) {
			photo.sprite = Sprites.getManDriver(mechanic.photo);
		} else {
			photo.sprite = Sprites.getWomanDriver(mechanic.photo);
		}

		rating.sprite = Sprites.getRating(mechanic.rating);

		if (assigned) {
			assignButton.text = labels.unassign.ToUpper();
		} else {
			assignButton.text = labels.assign.ToUpper();
		}
	}

	public void clickButton() {
		if (!assigned) {
			mechanics.Add(mechanic.id + string.Empty);
			assigned = true;
			selectedBg.SetActive(true);
			assignButton.text = labels.unassign.ToUpper();
		} else {
			// List.Remove drops only the first matching id string.
			mechanics.Remove(mechanic.id + string.Empty);
			assigned = false;
			selectedBg.SetActive(false);
			assignButton.text = labels.assign.ToUpper();
		}

		FindObjectOfType<service_trucks>().updateMechanicsDetails();
	}
}
