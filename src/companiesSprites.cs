/*
 * Holds the logo sprites that entry rows index by company id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class companiesSprites : MonoBehaviour {

	public Sprite[] companies;

}
