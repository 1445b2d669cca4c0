using UnityEngine;
using UnityEngine.UI;

public class tutorial27 : MonoBehaviour {

	public Text dialog;	
	private int reply = 22;
	
	public tutorial27(){
	}
	
	public void Start () {
		click();
	}
	
	public void click(){
		if(reply == 26){
			Destroy(this.gameObject);
			User.me.tutorial = 1;
		}
		else{
			dialog.text = labels.tutorial[reply++];
		}
	}

}
