/*
 * On Tab, moves keyboard focus to the selectable below the current one, as set by its navigation.
 * If that target is an InputField, a simulated click puts it into edit mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldHandler : MonoBehaviour {

	private EventSystem system;
	
	private void Start () {
		system = EventSystem.current;
	}

	private void Update () {
		if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null) {
			// Needs something selected; with no current selection Tab does nothing.
			Selectable current = system.currentSelectedGameObject.GetComponent<Selectable>();
			Selectable next = current != null ? current.FindSelectableOnDown() : null;
			
			if (next != null) {
				InputField inputfield = next.GetComponent<InputField>();
				if (inputfield != null) inputfield.OnPointerClick(new PointerEventData(system));

				system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
			}
		}
	}
}
