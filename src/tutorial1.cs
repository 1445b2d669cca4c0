using UnityEngine;
using UnityEngine.UI;

public class tutorial1 : MonoBehaviour {

	public Text dialog;	
	private int reply = 0;

	public tutorial1(){
	}

	public void Start () {
		click();
	}

	public void click(){
		if(reply == 4){
			Tutorial.getTutorial(1);
		}
		else{
			dialog.text = labels.tutorial[reply++].Replace("%company%", User.company.company_name);
		}
	}

}
