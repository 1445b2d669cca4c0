/*
 * Labels the fields of a partnership's profile view with strings from labels in Start, keeping
 * their case; age shows labels.old.
 */
using UnityEngine;
using UnityEngine.UI;

public class langPartnershipProfilePanel : MonoBehaviour {

	public Text partnership, administrator, current_season, age, wildcards, members;

	void Start () {
		this.partnership.text = labels.partnership;
		administrator.text = labels.administrator;
		current_season.text = labels.current_season;
		age.text = labels.old;
		wildcards.text = labels.wildcards;
		members.text = labels.members;
	}
}
