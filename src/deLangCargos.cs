/*
 * Sets German user-interface text through a labels object and the static members of the labels
 * class. applyStartLang fills the translation lists and relabels three buttons. applyGameLang
 * picks metric or imperial unit strings from _ENV.metric and then fills the same lists. The unit
 * strings and both lists are static, so whichever call ran last decides what every reader of
 * labels sees.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each public method is an entry point. applyUnit and applyLabels are private helpers that hold no
/// state of their own and write only into labels.
/// </summary>
public class deLangCargos : MonoBehaviour
{
    /// <summary>
    /// The instance whose button text fields applyStartLang sets. As a public field on a
    /// MonoBehaviour it is usually assigned in the Unity Inspector. If it is null, applyStartLang
    /// throws when it reaches the button lines, after the lists have already been refilled.
    /// </summary>
    public labels lb;

    /// <summary>
    /// Used for the start screen. It does not call applyUnit, so the static unit strings stay as
    /// they were until applyGameLang runs.
    /// </summary>
    public void applyStartLang()
    {
        applyLabels();
        // Only these three buttons on lb are set here, each with a fixed German caption. Other
        // text on lb is left untouched.
        lb.LOGIN_BUTTON.text = "ANMELDEN";
        lb.JOIN_BUTTON.text = "REGISTRIEREN";
        lb.ABOUT_BUTTON.text = "INFO";
    }

    /// <summary>
    /// Used in game. It never touches lb, so it works even when no labels instance is assigned.
    /// </summary>
    public void applyGameLang ()
    {
        // Units are written before the lists are refilled. The two steps share no data, so their
        // order does not change the result.
        applyUnit();
        applyLabels();
    }

    /// <summary>
    /// Sets six static unit strings in one branch, each replacing the previous value for every
    /// reader. The six are distance, speed, liquid volume, weight, volume and fuel consumption.
    /// </summary>
    void applyUnit()
    {
        // The flag is read on every call, so changing _ENV.metric and calling applyGameLang again
        // switches every unit at once.
        if (_ENV.metric == true)
        {
            labels.dUnit = "km";
            labels.sUnit = "km/h";
            labels.lUnit = "L";
            labels.tUnit = "T";
            labels.vUnit = "m3";
            labels.consUnit = "L/100KM";
        } else
        {
            // Imperial branch. For example, with metric false the distance unit becomes "mi", the
            // speed unit "mph" and the consumption unit "MPG" instead of "km", "km/h" and
            // "L/100KM".
            labels.dUnit = "mi";
            labels.sUnit = "mph";
			labels.lUnit = "GAL";
			labels.tUnit = "LBS";
            labels.vUnit = "ft3";
			labels.consUnit = "MPG";
        }
	}

	/// <summary>
	/// Clears the static lists, then adds every pair, so calling applyGameLang after
	/// applyStartLang leaves each pair in the lists once.
	/// </summary>
	void applyLabels ()
    {
        labels._trailers.Clear ();
        labels._cargos.Clear ();
        // Each Translate takes the English name first and the German text second. The trailer list
        // gets its own set of pairs, separate from the cargo list below.
        labels._trailers.Add(new Translate("Frigo", "Kühlschrank"));
		labels._trailers.Add(new Translate("Isothermal", "Isothermen"));
		labels._trailers.Add(new Translate("Tarpaulin", "Plane"));
		labels._trailers.Add(new Translate("Tank", "Cisterna"));
		labels._trailers.Add(new Translate("Silo", "Silo"));
		labels._trailers.Add(new Translate("Platform", "Platforma"));
		labels._trailers.Add(new Translate("Tipper", "Kipper"));
		labels._trailers.Add(new Translate("Wood", "Holz"));
		// Cargo pairs are appended in this written order, so any code that walks labels._cargos by
		// index sees them in exactly this sequence.
		labels._cargos.Add(new Translate("Aluminum", "Aluminium"));
		labels._cargos.Add(new Translate("Animal Food", "Tiernahrung"));
		labels._cargos.Add(new Translate("Apples", "Äpfel"));
		labels._cargos.Add(new Translate("Apricots", "Aprikosen"));
		labels._cargos.Add(new Translate("Auto Batteries", "Auto-Batterien"));
		labels._cargos.Add(new Translate("Auto Parts", "Autoteile"));
		labels._cargos.Add(new Translate("Bananas", "Bananen"));
		labels._cargos.Add(new Translate("Beer", "Bier"));
		labels._cargos.Add(new Translate("Benzine", "Benzin"));
		labels._cargos.Add(new Translate("Bicycles", "Fahrräder"));
		labels._cargos.Add(new Translate("Biological waste", "Biologischer Abfall"));
		labels._cargos.Add(new Translate("Boards", "Bretter"));
		labels._cargos.Add(new Translate("Boulders", "Felsbrocken"));
		labels._cargos.Add(new Translate("Bricks", "Ziegel"));
		labels._cargos.Add(new Translate("Broccoli", "Brokkoli"));
		// A name that reads the same in both languages still gets its own pair, so the list holds
		// an entry for it like any other cargo.
		labels._cargos.Add(new Translate("Butter", "Butter"));
		labels._cargos.Add(new Translate("Cabbage", "Kohl"));
		labels._cargos.Add(new Translate("Cardboard", "Karton"));
		labels._cargos.Add(new Translate("Carrots", "Möhren"));
		labels._cargos.Add(new Translate("Cellulose", "Zellulose"));
		labels._cargos.Add(new Translate("Cement", "Zement"));
		labels._cargos.Add(new Translate("Ceramics", "Keramik"));
		labels._cargos.Add(new Translate("Cheese", "Käse"));
		labels._cargos.Add(new Translate("Cherries", "Kirschen"));
		labels._cargos.Add(new Translate("Chips", "Chips"));
		labels._cargos.Add(new Translate("Chocolate", "Schokolade"));
		labels._cargos.Add(new Translate("Clothing", "Kleidung"));
		labels._cargos.Add(new Translate("Coal", "Kohle"));
		labels._cargos.Add(new Translate("Cocoa", "Kakao"));
		labels._cargos.Add(new Translate("Coffee", "Kaffee"));
		labels._cargos.Add(new Translate("Cookies", "Kekse"));
		labels._cargos.Add(new Translate("Corn", "Mais"));
		labels._cargos.Add(new Translate("Cosmetics", "Kosmetik"));
		labels._cargos.Add(new Translate("Cranberries", "Preiselbeeren"));
		labels._cargos.Add(new Translate("Cucumbers", "Gurken"));
		labels._cargos.Add(new Translate("Detergent", "Waschmittel"));
		labels._cargos.Add(new Translate("Diesel", "Diesel"));
		labels._cargos.Add(new Translate("Dishes", "Geschirr"));
		labels._cargos.Add(new Translate("Eggs", "Eier"));
		labels._cargos.Add(new Translate("Fish", "Fisch"));
		labels._cargos.Add(new Translate("Floor tiles", "Bodenplatten"));
		labels._cargos.Add(new Translate("Flour", "Mehl"));
		labels._cargos.Add(new Translate("Flowers", "Blumen"));
		labels._cargos.Add(new Translate("Foil", "Folie"));
		labels._cargos.Add(new Translate("Footwear", "Schuhwerk"));
		labels._cargos.Add(new Translate("Furniture", "Möbel"));
		labels._cargos.Add(new Translate("Garlic", "Knoblauch"));
		labels._cargos.Add(new Translate("Glass", "Glas"));
		labels._cargos.Add(new Translate("Granite", "Granit"));
		labels._cargos.Add(new Translate("Grapes", "Trauben"));
		labels._cargos.Add(new Translate("Gravel", "Kies"));
		labels._cargos.Add(new Translate("Green peas", "Grüne Erbsen"));
		labels._cargos.Add(new Translate("Cables", "Kabel"));
		labels._cargos.Add(new Translate("Ice Cream", "Eis"));
		labels._cargos.Add(new Translate("Iron", "Eisen"));
		labels._cargos.Add(new Translate("Juices", "Säfte"));
		labels._cargos.Add(new Translate("Ketchup", "Ketchup"));
		labels._cargos.Add(new Translate("Kiwi", "Kiwi"));
		labels._cargos.Add(new Translate("Lemons", "Zitronen"));
		labels._cargos.Add(new Translate("Light Bulbs", "Glühbirne"));
		labels._cargos.Add(new Translate("Logs", "Holzscheite"));
		labels._cargos.Add(new Translate("Lucerne Hay", "Luzerner Heu"));
		labels._cargos.Add(new Translate("Marble", "Marmor"));
		labels._cargos.Add(new Translate("Mayonnaise", "Mayonnaise"));
		labels._cargos.Add(new Translate("Meat", "Fleisch"));
		labels._cargos.Add(new Translate("Milk", "Milch"));
		labels._cargos.Add(new Translate("Mushrooms", "Pilze"));
		labels._cargos.Add(new Translate("Mustard", "Senf"));
		labels._cargos.Add(new Translate("Nails", "Nagel-Werkzeuge"));
		labels._cargos.Add(new Translate("Oat", "Hafer"));
		labels._cargos.Add(new Translate("Oil", "Öl"));
		labels._cargos.Add(new Translate("Oilseed", "Ölsaat"));
		labels._cargos.Add(new Translate("Olive", "Olive"));
		labels._cargos.Add(new Translate("Onion", "Zwiebel"));
		labels._cargos.Add(new Translate("Oranges", "Orangen"));
		labels._cargos.Add(new Translate("Ornamental Trees", "Zierbäume"));
		labels._cargos.Add(new Translate("Packages", "Pakete"));
		labels._cargos.Add(new Translate("Paint", "Farben"));
		labels._cargos.Add(new Translate("Pallets", "Paletten"));
		labels._cargos.Add(new Translate("Paper", "Papier"));
		labels._cargos.Add(new Translate("Parquet", "Parkett"));
		labels._cargos.Add(new Translate("Pasta", "Pasta"));
		labels._cargos.Add(new Translate("Peaches", "Pfirsiche"));
		labels._cargos.Add(new Translate("Peanuts", "Erdnüsse"));
		labels._cargos.Add(new Translate("Pepper", "Pfeffer"));
		labels._cargos.Add(new Translate("Petroleum refuse", "Erdölabfälle"));
		labels._cargos.Add(new Translate("Pineapple", "Ananas"));
		labels._cargos.Add(new Translate("Plums", "Pflaumen"));
		labels._cargos.Add(new Translate("Plywood", "Sperrholz"));
		labels._cargos.Add(new Translate("Potatoes", "Kartoffeln"));
		labels._cargos.Add(new Translate("Processed Meats", "Verarbeitetes Fleisch"));
		labels._cargos.Add(new Translate("Raspberry", "Himbeere"));
		labels._cargos.Add(new Translate("Rims", "Felgen"));
		labels._cargos.Add(new Translate("Salad", "Salat"));
		labels._cargos.Add(new Translate("Salad leaves", "Salatblätter"));
		labels._cargos.Add(new Translate("Salt", "Salz"));
		labels._cargos.Add(new Translate("Sand", "Sand"));
		labels._cargos.Add(new Translate("Sawdust", "Sägespäne"));
		labels._cargos.Add(new Translate("Seafood", "Meeresfrüchte"));
		labels._cargos.Add(new Translate("Sour Cherry", "Sauerkirsche"));
		labels._cargos.Add(new Translate("Strawberries", "Erdbeeren"));
		labels._cargos.Add(new Translate("Sugar", "Zucker"));
		labels._cargos.Add(new Translate("Sunflower", "Sonnenblume"));
		labels._cargos.Add(new Translate("Tangerines", "Mandarinen"));
		labels._cargos.Add(new Translate("Tiles", "Fliesen"));
		labels._cargos.Add(new Translate("Timber", "Bauholz"));
		labels._cargos.Add(new Translate("Tires", "Reifen"));
		labels._cargos.Add(new Translate("Tomatoes", "Tomaten"));
		labels._cargos.Add(new Translate("Toys", "Spielzeuge"));
		labels._cargos.Add(new Translate("Vinegar", "Essig"));
		labels._cargos.Add(new Translate("Vodka", "Wodka"));
		labels._cargos.Add(new Translate("Waste", "Abfall"));
		labels._cargos.Add(new Translate("Water", "Wasser"));
		labels._cargos.Add(new Translate("Wheat", "Weizen"));
		labels._cargos.Add(new Translate("Wine", "Wein"));
		labels._cargos.Add(new Translate("Wood pellets", "Holzpellets"));
		// The last pair added. After this line both lists hold exactly the pairs written above,
		// with nothing left from an earlier call.
		labels._cargos.Add(new Translate("Yogurt", "Joghurt"));
    }
}
