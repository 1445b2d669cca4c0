using UnityEngine;

/// <summary>
/// Marks a popup background; the company map pans and zooms only while none is open.
/// </summary>
public class detectMapClick : MonoBehaviour {

	public static bool canMove { get { return FindObjectsOfType<detectMapClick>().Length == 0; } }
}
