/*
 * Sets the direct-hire panel's captions from labels once in Start, upper-casing all but
 * random_name, which keeps its own case.
 */
using UnityEngine;
using UnityEngine.UI;

public class langHireVtpPanel : MonoBehaviour {

	public Text title, male, female, driver, mechanic, name, surname, random_name;

	void Start () {
		title.text = labels.hire_directly.ToUpper();;
		male.text = labels.male.ToUpper();;
		female.text = labels.female.ToUpper();;
		driver.text = labels.driver.ToUpper();;
		mechanic.text = labels.mechanic.ToUpper();;
		name.text = labels.job_name.ToUpper();;
		surname.text = labels.job_surname.ToUpper();;
		random_name.text = labels.random_name_info;
	}
}
