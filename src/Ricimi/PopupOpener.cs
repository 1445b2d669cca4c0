/*
 * Instantiates a popup prefab and parents it to the Canvas, a "Dialog" object or a "NewPanel"
 * object depending on the flags, then calls Popup.Open with the background flags. openInCanvas
 * takes precedence over openInDialog. OpenPopup can also refuse to open during the tutorial and
 * can pass string arguments on. GetPopup does neither and returns the new instance to its caller.
 */
using UnityEngine;

namespace Ricimi
{
    public class PopupOpener : MonoBehaviour
    {
        public GameObject popupPrefab;
        public bool noBackground;
        public bool fullBackground;
        public bool openInCanvas;
        public bool openInDialog;
        public bool blockInTutorial;

        public string[] args;

        /// <summary>
        /// Only one of these is filled per Start call, matching the flag that picks the parent.
        /// </summary>
        protected Canvas m_canvas;
        protected GameObject new_panel;

        protected void Start()
        {
            if (openInCanvas)
            {
                m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            } else if(openInDialog)
            {
                new_panel = GameObject.Find("Dialog");
            }
            else
            {
                new_panel = GameObject.Find("NewPanel");
            }
    }

    public virtual void OpenPopup()
        {
            // Start runs again so the parent is looked up by name at the moment of opening;
            // GetPopup skips this and relies on an earlier Start.
            Start();

            if (blockInTutorial)
            {
                // A tutorial value of 0 cancels the opening, while any exception raised while
                // reading it is swallowed and the popup opens anyway.
                try
                {
                    if (User.me.tutorial == 0)
                    {
                        return;
                    }
                }
                catch (System.Exception)
                {

                }
                
            }

            GameObject popup = Instantiate(popupPrefab) as GameObject;

            // Arguments replace the prefab's own only when at least one is set and the popup
            // carries a PopupArgs component.
            if (args.Length > 0 && popup.GetComponent<PopupArgs>() != null)
            {
                popup.GetComponent<PopupArgs>().args = args;
            }

            popup.SetActive(true);
            if (openInCanvas)
            {
                popup.transform.SetParent(m_canvas.transform, false);
            } else if (openInDialog)
            {
                popup.transform.SetParent(new_panel.transform, false);
            }
            else
            {
                popup.transform.SetParent(new_panel.transform, false);
            }

            // Open runs after parenting because Popup.AddBackground copies the popup's sibling
            // index to place its background behind it.
            popup.GetComponent<Popup>().Open(noBackground, fullBackground);
        }

        public virtual GameObject GetPopup()
        {
            GameObject popup = Instantiate(popupPrefab) as GameObject;
            popup.SetActive(true);
            if (openInCanvas)
            {
                popup.transform.SetParent(m_canvas.transform, false);
            }
            else if (openInDialog)
            {
                popup.transform.SetParent(new_panel.transform, false);
            }
            else
            {
                popup.transform.SetParent(new_panel.transform, false);
            }

            popup.GetComponent<Popup>().Open(noBackground, fullBackground);

            return popup;
        }
    }
}
