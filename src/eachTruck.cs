/*
 * One truck card shared by the new, used and premium truck screens. A click records the card's
 * listID in a shared static and routes to the screen chosen by whereIsUsed. Each card's Update
 * shows its mask only while it is the selected one.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachTruck : MonoBehaviour {

	public Image truckPhoto, truckPhotoMask, rating;
	/// <summary>
	/// listID is the offer's id on the used-truck screen, truckID is the catalogue truck and code
	/// is passed on for buying.
	/// </summary>
	public int listID, truckID, code;

    public enum location
    {
        buyNewTrucks, buyUsedTrucks, buyPremiumTrucks
    }
    public location whereIsUsed;

	/// <summary>
	/// Shared by every card, so selecting one hides the other cards' masks on their next Update.
	/// </summary>
	public static int selectedTruck;


	
	public void selectThisTruck(){
		selectedTruck = listID;
        if(whereIsUsed == location.buyNewTrucks)
		    FindObjectOfType<BuyNewTrucks>().showTruck(truckID, code);
        else if (whereIsUsed == location.buyUsedTrucks)
        {
            // The used-truck screen looks offers up by listID, while the other screens use
            // truckID. The premium screen receives no code.
            FindObjectOfType<BuyUsedTrucks>().showTruck(listID, code);
        }
        else
        {
            FindObjectOfType<BuyTrucksDirectly>().showTruck(truckID);
        }
	}
		
	
	// Update is called once per frame
	void Update () {
		// The mask is only toggled when its state differs, so nothing changes on most frames.
		if(selectedTruck == listID && !truckPhotoMask.gameObject.activeSelf){
			truckPhotoMask.gameObject.SetActive(true);
		}else if(selectedTruck != listID && truckPhotoMask.gameObject.activeSelf){
			truckPhotoMask.gameObject.SetActive(false);
		}
	}
}
