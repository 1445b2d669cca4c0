using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Ricimi
{
	/// <summary>
	/// Popup dialog that can dim the screen behind itself and add a transparent layer. It destroys
	/// itself after closing.
	/// </summary>
	public class Popup : MonoBehaviour
	{
        public bool noBackground;
		public Color backgroundColor = new Color(10f / 255f, 10f / 255f, 10f / 255f, 2f);
		public float destroyTime = 0.5f;
        private GameObject m_background;
        private GameObject m_background2;

        public void Open(bool noBackground, bool fullBackground)
		{
            // Stored so Close knows whether there is a background to remove.
            this.noBackground = noBackground;
            if (!noBackground)
            {
                AddBackground(fullBackground);
			}
        }

		public void Close()
		{
			// Only play the exit animation upon destruction if the user didn't already change
			// it to something else
			Animator animator = GetComponent<Animator>();
			if (animator != null)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
				{
					animator.Play("Close");
				}
			}

            if (!noBackground)
			{
				// Fade out background
				RemoveBackground();
			}

			// Close the popup after the fade is almost over
			StartCoroutine(RunPopupDestroy());
		}

		private IEnumerator RunPopupDestroy()
		{
			// destroyTime (0.5 s by default) outlasts the 0.2 s fade in RemoveBackground, so the
			// dim is gone before it is destroyed.
			yield return new WaitForSeconds(destroyTime);
			Destroy(m_background);
			Destroy(gameObject);
		}

        // Create the background behind the popup
        private void AddBackground(bool fullBackground)
		{
			// Make an image with alpha 50% by default
			Texture2D texture = new Texture2D(1, 1);
			// A 1×1 texture stretched to the canvas size. An alpha of 0.5 gives the dim.
			texture.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
			texture.Apply();
			Rect rect = new Rect(0, 0, texture.width, texture.height);
			// Put the image in a sprite which will be used in the image component
			Sprite backSprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 1.0f);

			// Create and prepare the image component to be used in the canvas
			m_background = new GameObject("PopupBackground");
            // InitMap finds this object by the name "PopupBackground" to hide it while the world
            // map is open.
            Image image = m_background.AddComponent<Image>();
			image.material.mainTexture = texture;
			image.sprite = backSprite;
			Color c = image.color;
			image.color = c;
			image.canvasRenderer.SetAlpha(0.0f);
			// Starts invisible and fades in over 0.4 s of scaled time.
			image.CrossFadeAlpha(1f, 0.4f, false);

			// Make sure the image takes up the whole screen
			GameObject canvas = GameObject.Find("Canvas");
			m_background.transform.localScale = new Vector3(1f, 1f, 1f);
			m_background.GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;

            if (fullBackground)
            {
                // FULLBGOver and FULLBG must exist in the scene. The choice decides which layer
                // the dim covers.
                m_background.transform.SetParent(GameObject.Find("FULLBGOver").transform, false);
            }
            else
            {
                m_background.transform.SetParent(GameObject.Find("FULLBG").transform, false);
            }


			// Make sure the background is behind the popup by setting its sibling index to
			// that of the popup. Because the popup is instantiated on top the background
			// in the hierarchy, the background will automatically end up behind the popup.
			m_background.transform.SetSiblingIndex(transform.GetSiblingIndex());

			m_background.AddComponent<detectMapClick>();

            AddBackground2();
        }

        /// <summary>
        /// Transparent layer under "TransparentBG". InitMap hides it by its name while the map is
        /// shown.
        /// </summary>
        private void AddBackground2()
        {
            // Make a fully transparent image
            Texture2D texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, new Color(0, 0, 0, 0f));
            texture.Apply();
            Rect rect = new Rect(0, 0, texture.width, texture.height);
            // Put the image in a sprite which will be used in the image component
            Sprite backSprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 1.0f);

            // Create and prepare the image component to be used in the canvas
            m_background2 = new GameObject("PopupBackground-transparent");
            Image image = m_background2.AddComponent<Image>();
            image.material.mainTexture = texture;
            image.sprite = backSprite;
            Color c = image.color;
            image.color = c;
            image.canvasRenderer.SetAlpha(0.0f);
            image.CrossFadeAlpha(1f, 0.4f, false);

            // Make sure the image takes up the whole screen
            GameObject canvas = GameObject.Find("Canvas");
            m_background2.transform.localScale = new Vector3(1f, 1f, 1f);
            m_background2.GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;

            m_background2.transform.SetParent(GameObject.Find("TransparentBG").transform, false);
            m_background2.transform.SetSiblingIndex(transform.GetSiblingIndex());
            m_background2.AddComponent<detectMapClick>();

        }

        // Fade out the background to nothing
        private void RemoveBackground()
		{
            try
            {
                // m_background is null when no background was added. The try lets Close still
                // schedule the popup's destruction.
                Image image = m_background.GetComponent<Image>();
                if (image != null)
                {
                    image.CrossFadeAlpha(0f, 0.2f, false);
                }
            }
            catch (System.Exception)
            {
                print("ERROR: Cannot remove the background");
            }

            try
            {
                // This layer is removed at once rather than faded.
                Destroy(m_background2);
            }
            catch (System.Exception)
            {
                print("ERROR: Cannot remove the background");
            }
        }

        void Update()
        {

        }
    }
}
