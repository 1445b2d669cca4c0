/*
 * On Start, shows the single tutorial line indexed by the public reply field.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialCustom : MonoBehaviour {

	public Text dialog;	
	public int reply;
	
	public tutorialCustom(){
	}
	
	public void Start () {
		dialog.text = labels.tutorial[reply];
	}

}
