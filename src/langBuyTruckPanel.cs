/*
 * Localizes a truck-purchase panel whose captions depend on the truckType set in the inspector.
 * Start calls translate once. translate is public, and calling it again rewrites the same captions
 * for the current type.
 */
using UnityEngine;
using UnityEngine.UI;

public class langBuyTruckPanel : MonoBehaviour {
    /// <summary>
    /// The chosen value selects which branch of translate fills the captions.
    /// </summary>
    public enum truckType {usedTruck, newTruck, premiumTruck}
    public truckType type;

    #region Labels

        public Text  
            title,
            details_list,
            year,
            eur,
            buy,
            no_trucks_text;

    #endregion

    public void translate()
    {
        // Used and new trucks share the full seven-line details list. They differ in the title and
        // in whether buy or no_trucks_text gets filled.
        if(type==truckType.usedTruck)
        {
            title.text = labels.buy_used_truck.ToUpper();
            details_list.text = labels.odometer + "\n" + labels.consumption + "\n" + labels.engine +  "\n" + labels.pollution +"\n" + labels.tank + "\n" + labels.load_power + "\n" + labels.confort;
            buy.text = labels.buy.ToUpper();
        }
        else if(type == truckType.newTruck)
        {
            title.text = labels.buy_new_truck.ToUpper();
            details_list.text = labels.odometer + "\n" + labels.consumption + "\n" + labels.engine +  "\n" + labels.pollution +"\n" + labels.tank + "\n" + labels.load_power + "\n" + labels.confort;
            no_trucks_text.text = labels.no_trucks.ToUpper();
        }
        else if(type == truckType.premiumTruck)
        {
            // Premium trucks get a six-line list with no odometer row and leave title, buy and
            // no_trucks_text untouched.
            details_list.text = labels.consumption + "\n" + labels.engine +  "\n" + labels.pollution +"\n" + labels.tank + "\n" + labels.load_power + "\n" + labels.confort;
        }
        // The year and currency captions are set after the branch, so every type gets them.
        year.text = labels.year_prod.ToUpper();
        eur.text = labels.currency.ToUpper();
    }

    void Start()
    {
        translate();
    }
}
