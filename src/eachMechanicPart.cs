/*
 * Colours one part row from a "key=level" string and lets its service button open the repair panel
 * for that key.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each mechanic part.
/// </summary>
public class eachMechanicPart : MonoBehaviour {
	public Text condition;
	public Image background;
	public GameObject serviceButton;

	private string mechanic;

	/// <summary>
	/// For "x=2" the key is "x", the label is mechanic_condition[2], the background is orange and
	/// the button is visible. Levels 1 to 3 show the button, and 0, 4 and 5 hide it. Any other
	/// level leaves the colour and the button unchanged.
	/// </summary>
	public void assign(string part) {
		string[] partSplit = part.Split('=');
		mechanic = partSplit[0];
		condition.text = labels.mechanic_condition[int.Parse(partSplit[1].ToString())];

		if (partSplit[1].Equals("0")) {
			background.color = Color.gray;
			serviceButton.SetActive(false);
		} else if (partSplit[1].Equals("1")) {
			background.color = Color.red;
			serviceButton.SetActive(true);
		} else if (partSplit[1].Equals("2")) {
			background.color = new Color(1f, 0.35f, 0f);
			serviceButton.SetActive(true);
		} else if (partSplit[1].Equals("3")) {
			background.color = new Color(0.95f, 0.7f, 0f);
			serviceButton.SetActive(true);
		} else if (partSplit[1].Equals("4")) {
			background.color = new Color(0.51f, 0.9f, 0f);
			serviceButton.SetActive(false);
		} else if (partSplit[1].Equals("5")) {
			background.color = Color.green;
			serviceButton.SetActive(false);
		}
	}

	public void repairPart() {
		FindObjectOfType<service_trucks>().openRepairPanel(mechanic, false);
	}
}
