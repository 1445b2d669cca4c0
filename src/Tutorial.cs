/*
 * Shows tutorial steps as prefab instances under one parent, replacing the previous step each
 * time, and grants a truck bonus through a web call when the sequence reaches a set point. The
 * static lastIndex, shared by getTutorial and tutorialCheck, drives progression, while truckBonus
 * starts the request and truckBonusWait polls the shared response field until it completes.
 */
using System;
using System.Reflection;
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public RectTransform parent;

	public static int lastIndex;

	public static int hiredDrivers;

	public GameObject[] tutorialSteps;

	private WWW response;

	public static void getTutorial(int index){

		// Stored first, so lastIndex already holds index when tutorialCheck later reads it; index
		// must be valid for tutorialSteps.
		lastIndex = index;

		Tutorial tutorial = MonoBehaviour.FindObjectOfType<Tutorial> ();

		// remove old tutorial
		try {
			// The try lets the first step pass when parent has no child yet; Destroy runs at frame
			// end, so old and new steps share parent for that frame.
			Destroy (tutorial.parent.GetChild (0).gameObject);
		}
		catch (Exception) {

		}

		// build the new tutorial step
		GameObject tutorialStep = Instantiate(tutorial.tutorialSteps[index]);
		// Assigning transform.parent keeps the world transform, which is why the local scale is
		// reset to one next.
		tutorialStep.transform.parent = tutorial.parent;

		tutorialStep.transform.localScale = Vector3.one;

		// intro tutorial
		if (index == 0
			|| index == 29) {
			// Steps 0 and 29 get width 2800 and skip the screen ratio check.
			tutorialStep.GetComponent<RectTransform>().sizeDelta = new Vector2(2800f, 0f);
		}
		// other cases
		else {
			// rightBottom, bottomCenter, exit
			if ((float)Screen.width / (float)Screen.height <= 1.5f
				&& (index == 1 || index == 5 || index == 23)) {
				
				// On a 1024x768 screen the ratio is about 1.33, so steps 1, 5 and 23 move left 140
				// and get width 280; at 1920x1080, about 1.78, they take the else branch.
				tutorialStep.transform.localPosition = new Vector3 (-140f, 0f, 0f);
				tutorialStep.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140f, 0f);
				tutorialStep.GetComponent<RectTransform>().sizeDelta = new Vector2(280f, 0f);
			}
			// every step
			else {
				tutorialStep.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
			}
		}

	}

	public void tutorialCheck(){

		if (User.me.tutorial == 0
			&& Tutorial.lastIndex > 0) {

			// getTutorial updates lastIndex, so the check below uses the new index plus one, e.g.
			// from 27 it shows step 28 and then calls truckBonus.
			Tutorial.getTutorial(Tutorial.lastIndex + 1);

			if (Tutorial.lastIndex + 1 == 29) {
				this.truckBonus();
			}
		}
	}

	public void getTruckBonusWithDelay() {
		// Invoke finds the method by name, so renaming truckBonus breaks this six second delay.
		this.Invoke ("truckBonus", 6f);
	}

	public void truckBonus () {
		User.me.bonus_truck = 1;

        // The callback name passed here is truckBonusWait, the same method polled every 0.01
        // seconds below.
        this.response = _GLOBAL.online("truckBonus", _ENV.URL_LOGISTICS, null, MethodInfo.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating("truckBonusWait", .01f, .01f);
	}



	public void truckBonusWait(){

		if (this.response.url == string.Empty) // no web call was made
		{
			CancelInvoke (MethodInfo.GetCurrentMethod().Name);
		} 
		else {
			if (this.response.isDone) {
				// The name given here is truckBonusWait, matching the callback name passed in
				// truckBonus.
				_GLOBAL.removeOnlineBlock(MethodInfo.GetCurrentMethod().Name);
				CancelInvoke (MethodInfo.GetCurrentMethod().Name);
			}

			if (this.response.isDone && this.response.error != null) {
				// print error and return
				_GLOBAL.message.printError (this.response.error, 3f);
			}
			else if (this.response.isDone && this.response.error == null) {
				if (json.get ("status", this.response) == "error") {
					_GLOBAL.message.printError (json.get ("message", this.response), 3f);
				}
				else if (json.get ("status", this.response) == "success") {
					_GLOBAL.message.printInfo(json.get ("message", this.response), 8f);
					User.trucks.Add(Store.UserTruck.storeTruck (this.response, "data.truck"));
				}
			}
		}
	}

	private void Update() {
	}
}
