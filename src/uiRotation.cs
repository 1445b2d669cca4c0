/*
 * Spins the object around the z-axis at speed degrees per second, and reverse flips the direction.
 */
using UnityEngine;

public class uiRotation : MonoBehaviour {

	public bool reverse;
	public int speed = 720;

	void Update () {
		if (reverse == true) {
			transform.Rotate(Vector3.back * speed * Time.deltaTime);
		} else {
			transform.Rotate(Vector3.back * -1 * speed * Time.deltaTime);
		}
	}
}
