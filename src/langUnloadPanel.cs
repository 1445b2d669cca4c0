/*
 * Labels the unloading summary's six figures and its unload button with strings from labels in
 * Start, keeping their case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langUnloadPanel : MonoBehaviour {

	public Text driving_time, total_time, average_speed, damage_cargo, money_received, experience_share, unload;

	void Start () {
		driving_time.text = labels.driving_time;
		total_time.text = labels.total_time;
		average_speed.text = labels.average_speed;
		damage_cargo.text = labels.damage_cargo;
		money_received.text = labels.money_received;
		experience_share.text = labels.experience_share;
		this.unload.text = labels.unload;
	}
}
