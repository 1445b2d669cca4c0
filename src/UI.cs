/*
 * Picks the CanvasScaler reference resolution from the screen's aspect ratio, and offers static
 * helpers that pass header and clock updates to the scene's HeaderUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI : MonoBehaviour {

	public CanvasScaler canvas;

	public void Start () {
		// For example, 1920x1080 (1.78) uses height 1280, 1440x960 (1.5) falls to the last branch,
		// and 1024x768 (1.33) uses 1700. In that last branch the 4:3 cover object is removed and
		// PanAndZoom is fixed in place; missing objects are ignored.
		if (((float)Screen.width / (float)Screen.height) > 1.65f) {
			canvas.referenceResolution = new Vector2(1920, 1280);
		} else if (((float)Screen.width / (float)Screen.height) > 1.5f) {
			canvas.referenceResolution = new Vector2(1920, 1350);
		} else {
			canvas.referenceResolution = new Vector2(1920, 1700);

			try {
				Destroy(GameObject.Find("TopHideFor4x3").gameObject);
			} catch (Exception e) { }
			try {
				FindObjectOfType<PanAndZoom>().transform.localPosition = new Vector2(30,-30);
				FindObjectOfType<PanAndZoom>().enabled = false;
			} catch (Exception e) { }
		}
	}

	/**
	 * updates the header info for: level/money/diamond bars
	 * intented to be called regulary
	 * */
	public static void updateHeader ()
	{
		try {
			FindObjectOfType<HeaderUI>().updateHeader();
		} catch (Exception e) {}
	}

	public static void useClocks (int clocks) {
		FindObjectOfType<HeaderUI>().useClock(clocks);
	}

	public static void addClocks (int clocks) {
		FindObjectOfType<HeaderUI>().addClock(clocks);
	}

	public static void updateClocks (int clocks) {
		FindObjectOfType<HeaderUI>().updateClocks(clocks);
	}

	/// <summary>
	/// The string overloads parse first, and ignore a value that isn't a number or a HeaderUI that
	/// can't be found.
	/// </summary>
	public static void useClocks (string clocks) {
		try {
			useClocks(int.Parse(clocks));
		} catch (Exception e) { }
	}
	
	public static void updateClocks(string clocks) {
		try {
			updateClocks(int.Parse(clocks));
		} catch (Exception e) { }
	}
	
	public static void addClocks (string clocks) {
		try {
			addClocks(int.Parse(clocks));
		} catch (Exception e) { }
	}
}
