// Stand-in for the Ricimi UI kit's BasicButton: a click on it runs the listeners of onClicked.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Ricimi
{
	public class BasicButton : MonoBehaviour, IPointerClickHandler
	{
		public UnityEvent onClicked = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData) { onClicked.Invoke(); }
	}
}
