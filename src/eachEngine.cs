/*
 * Drives one engine choice button on the new or premium truck screens. saveEngine fills the button
 * from a catalogue engine. Clicking it looks the engine up again, records it in a shared static
 * and passes it to the screen set by whereIsUsed. Each button's Update compares its id with the
 * static to turn its icon green.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachEngine : MonoBehaviour {

    public enum location
    {
        buyNewTrucks, buyPremiumTruck
    }

    public Image engineIcon;
    public Text cc;

    public location whereIsUsed;

    public int truckID, engineID;
    /// <summary>
    /// Shared by every engine button, so selecting one clears the highlight of the others on their
    /// next Update.
    /// </summary>
    public static int selectedEngine;

    public void saveEngine(Store.Engine engine)
    {
        cc.text = engine.cc.ToString("N1");
        engineID = engine.id;
        truckID = engine.truck_id;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Needs truckID to exist in _ENV.trucks, because the engine lookup uses the found truck
    /// directly.
    /// </summary>
    public void selectThisEngine()
    {
        Store.Truck truck = _ENV.trucks.trucks.Find(delegate(Store.Truck Truck) {
            return Truck.id == truckID;
        });
        Store.Engine chosenEngine = truck.engines.Find( delegate (Store.Engine Engine) {
            return Engine.id == engineID;
        });
        selectedEngine = engineID;

        if (whereIsUsed == location.buyNewTrucks)
        {
            FindObjectOfType<BuyNewTrucks>().printEngineInfos(chosenEngine);
        } else if (whereIsUsed == location.buyPremiumTruck)
        {
            FindObjectOfType<BuyTrucksDirectly>().printEngineInfos(chosenEngine);
        }
    }
    
	// Update is called once per frame
	void Update () {
		// The colour is only written when it changes, so an unchanged button does nothing each
		// frame.
		if(engineID == selectedEngine && engineIcon.color != Color.green){
			engineIcon.color = Color.green;
		}else if(engineID != selectedEngine && engineIcon.color == Color.green){
			engineIcon.color = Color.white;
		}
	}
}
