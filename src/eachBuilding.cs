/*
 * setBuilding, run from Start, finds the user's building whose type matches buildingType and the
 * building definition of the same type, hides the button, tooltip and image while that building's
 * level is 0, and otherwise shows them with a level label.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachBuilding : MonoBehaviour
{
    public int buildingType;

    public GameObject button;
    public GameObject tooltip;
    public Text level;
    public Image image;
    public void setBuilding()
    {
        Store.CompanyBuildings currentBuilding = User.building.Find(CompanyBuildings => CompanyBuildings.building_type == buildingType);
        Store.Building variableBuilding = _ENV.buildings.buildings.Find(Building => Building.type == buildingType);

        if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == buildingType).level == 0) //no building
        {
            button.SetActive(false);
            tooltip.SetActive(false);
            image.enabled = false;
        }
        else
        {
            button.SetActive(true);
            tooltip.SetActive(true);
            image.enabled = true;
            // The label shows the current level against the number of upgrades. For example, level
            // 2 of a type with 5 upgrades gives "<labels.level>: 2/5".
            level.text = labels.level + ": " + currentBuilding.level + "/" + variableBuilding.upgrades.Count;
        }
    }

    // Use this for initialization
    public void Start()
    {
        setBuilding();
    }
}
