/*
 * Each photo shares its selection through the static photoId and photoGender. Click writes both
 * values, and in Update every other photo sees the mismatch and hides its own marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachPremiumJobPhoto : MonoBehaviour {
    public Image photo;
    public GameObject selected;
    public int _photoId;
    public string _photoGender;
    public static int photoId;
    public static string photoGender;

	public void UpdateUI(Sprite sprite, int id, string gender)
    {
        photo.sprite = sprite;
        _photoId = id;
        _photoGender = gender;
    }

    public void Click()
    {
        photoId = _photoId;
        photoGender = _photoGender;
        selected.SetActive(true);
    }

    /// <summary>
    /// A photo stays marked only while both statics match its own id and gender.
    /// </summary>
    private void Update()
    {
        if (photoId != _photoId || photoGender != _photoGender)
        {
            if (selected.activeSelf) selected.SetActive(false);
        }
    }


}
