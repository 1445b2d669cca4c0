/*
 * Holds string arguments that PopupOpener copies onto a new popup.
 */
using UnityEngine;

public class PopupArgs : MonoBehaviour {

    public string[] args;

}
