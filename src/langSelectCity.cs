/*
 * Sets the headquarters city picker's title from labels in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langSelectCity : MonoBehaviour {

	public Text title;

	void Start () {
		title.text = labels.select_city_headqarter;
	}
}
