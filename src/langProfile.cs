/*
 * Sets a player profile's captions and friend buttons from labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langProfile : MonoBehaviour {

	public Text level, infolist, send_pm, request_friend, reject_friend, delete_friend, accept_friend, reject_friend2;

	void Start () {
		level.text = labels.level;
		send_pm.text = labels.send_message.ToUpper();;
		// Nine labels, one per line, from age at the top to total distance at the bottom, form the
		// profile's column of field names.
		infolist.text = labels.old + "\n" + labels.city + "\n" + labels.country + "\n" +
		labels.money + "\n" + labels.trucks + "\n" + labels.drivers + "\n" + labels.mechanics + "\n" + labels.trailers + "\n" + labels.total_distance;
		request_friend.text = labels.add_friend;
		reject_friend2.text = reject_friend.text = labels.reject_friend;
		delete_friend.text = labels.delete_friend;
		accept_friend.text = labels.accept_friend;
	}
}
