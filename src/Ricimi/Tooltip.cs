/*
 * Fades a tooltip's CanvasGroup when the pointer enters or leaves, using Utils coroutines that run
 * over fadeTime seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ricimi
{
    public class Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public GameObject tooltip;
        public float fadeTime = 0.1f;

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            // Events whose button is not Left are ignored. Both handlers are virtual, so a
            // subclass can override this check.
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (tooltip != null)
            {
                // The target value passed to the fade is 1.0 here and 0.0 in the exit handler.
                StartCoroutine(Utils.FadeIn(tooltip.GetComponent<CanvasGroup>(), 1.0f, fadeTime));
            }
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (tooltip != null)
            {
                StartCoroutine(Utils.FadeOut(tooltip.GetComponent<CanvasGroup>(), 0.0f, fadeTime));
            }
        }
    }
}
