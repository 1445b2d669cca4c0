/*
 * Switches the Image on the same object between two sprites on each SwapSprite call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ricimi
{
    public class SpriteSwapper : MonoBehaviour
    {
        public Sprite enabledSprite;
        public Sprite disabledSprite;

        private Image m_image;
        /// <summary>
        /// Starts true, so the first swap shows disabledSprite. Awake must run before any swap,
        /// because m_image is set there.
        /// </summary>
        private bool m_swapped = true;

        public void Awake()
        {
            m_image = GetComponent<Image>();
        }

        public void SwapSprite()
        {
            if (m_swapped)
            {
                m_swapped = false;
                m_image.sprite = disabledSprite;
            }
            else
            {
                m_swapped = true;
                m_image.sprite = enabledSprite;
            }
        }
    }
}
