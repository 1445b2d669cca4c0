/*
 * Fills one row of the partnership leaderboard and opens that partnership's profile. It stores
 * part_id in partnership_profile.profile before opening the popup.
 */
using UnityEngine;

using UnityEngine.UI;
using Ricimi;

public class eachPartLeaderboard : MonoBehaviour {
    public Text place;
    public Text exp;
    public Text partName;
    private int part_id;
    private WWW response;

    public void updateUI(int place, int exp, int part_id, string partName)
    {
        this.part_id = part_id;
        this.place.text = place.ToString();
        this.exp.text = exp.ToString("N0");
        this.partName.text = partName;
    }

    public void openProfile()
    {
        partnership_profile.profile = part_id;
        GameObject.Find("OpenPartnershipProfile").GetComponent<PopupOpener>().OpenPopup();
    }
}
