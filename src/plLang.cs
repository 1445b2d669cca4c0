/*
 * Sets up Polish text for the game. It fills the shared static trailer and cargo translation lists
 * on labels, writes the start-screen button captions through the lb instance, and picks metric or
 * imperial unit strings from _ENV.metric. applyStartLang serves the start screen and applyGameLang
 * the game. Both rebuild the lists through applyLabels, so either can run first, or run again,
 * without leaving duplicates. Only applyStartLang touches lb, and only applyGameLang sets the unit
 * strings, so the units keep their earlier values until applyGameLang has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// A component whose public methods are the entry points; applyUnit and applyLabels are private
/// helpers that only write to labels.
/// </summary>
public class plLang : MonoBehaviour {
	/// <summary>
	/// Instance whose button fields receive captions in applyStartLang; it must be assigned before
	/// that call, or reading lb.LOGIN_BUTTON throws a NullReferenceException.
	/// </summary>
	public labels lb;

	/// <summary>
	/// Start-screen setup: rebuilds the translation lists, then sets the three button captions; it
	/// leaves the unit strings untouched.
	/// </summary>
	public void applyStartLang() {
		// The lists are static on labels, so this call also fills them for any later reader, not
		// just for this screen.
		applyLabels();
		// These three captions are set only here; applyGameLang never rewrites them.
		lb.LOGIN_BUTTON.text = "ZALOGUJ";
		lb.JOIN_BUTTON.text = "REJESTRACJA";
		lb.ABOUT_BUTTON.text = "INFO";
	}

	/// <summary>
	/// In-game setup. Calling it after applyStartLang runs applyLabels a second time, which
	/// replaces the trailer and cargo lists.
	/// </summary>
	public void applyGameLang() {
		// The two calls write separate static fields on labels, so their order does not change the
		// result; neither uses lb, so this works even when lb is unassigned.
		applyUnit();
		applyLabels();
	}

	/// <summary>
	/// Writes all six unit strings every call, choosing the whole set from one flag so metric and
	/// imperial units are never mixed.
	/// </summary>
	void applyUnit() {
		// For example, with _ENV.metric true, distance shows as km, speed as km/h and consumption
		// as L/100KM.
		if (_ENV.metric) {
			labels.dUnit = "km";
			labels.sUnit = "km/h";
			labels.lUnit = "L";
			labels.tUnit = "T";
			labels.vUnit = "m3";
			labels.consUnit = "L/100KM";
		} else {
			// With _ENV.metric false, the same six fields get the imperial set, e.g. distance mi
			// and consumption MPG, replacing any metric values from an earlier call.
			labels.dUnit = "mi";
			labels.sUnit = "mph";
			labels.lUnit = "GAL";
			labels.tUnit = "LBS";
			labels.vUnit = "ft3";
			labels.consUnit = "MPG";
		}
	}

	/// <summary>
	/// Clears the static lists, then adds the full set: 8 trailer pairs and 117 cargo pairs.
	/// </summary>
	void applyLabels() {
		// Emptying both lists first is what keeps repeated calls from growing them; without it,
		// applyStartLang followed by applyGameLang would leave 16 trailers and 234 cargos.
		labels._trailers.Clear ();
		labels._cargos.Clear ();
		// Each pair holds the English name first and the Polish name second.
		labels._trailers.Add (new Translate ("Frigo", "Przyczepa Frigo"));
		labels._trailers.Add (new Translate ("Isothermal", "Izotermiczny"));
		labels._trailers.Add (new Translate ("Tarpaulin", "Plandeka"));
		labels._trailers.Add (new Translate ("Tank", "Cisterna"));
		labels._trailers.Add (new Translate ("Silo", "Silos"));
		labels._trailers.Add (new Translate ("Platform", "Platforma"));
		labels._trailers.Add (new Translate ("Tipper", "Wywrót"));
		labels._trailers.Add (new Translate ("Wood", "Drewno"));
		// The cargo entries go in the fixed order written below, which is the same on every call.
		labels._cargos.Add (new Translate ("Aluminum", "Aluminium"));
		labels._cargos.Add (new Translate ("Animal Food", "Jedzenie dla zwierząt"));
		labels._cargos.Add (new Translate ("Apples", "Jabłka"));
		labels._cargos.Add (new Translate ("Apricots", "Morele"));
		labels._cargos.Add (new Translate ("Auto Batteries", "Auto baterie"));
		labels._cargos.Add (new Translate ("Auto Parts", "Części samochodowe"));
		labels._cargos.Add (new Translate ("Bananas", "Banany"));
		labels._cargos.Add (new Translate ("Beer", "Piwo"));
		labels._cargos.Add (new Translate ("Benzine", "Benzyna"));
		labels._cargos.Add (new Translate ("Bicycles", "Rowery"));
		labels._cargos.Add (new Translate ("Biological waste", "Odpady biologiczne"));
		labels._cargos.Add (new Translate ("Boards", "Deski"));
		labels._cargos.Add (new Translate ("Boulders", "Głazy"));
		labels._cargos.Add (new Translate ("Bricks", "Cegły"));
		labels._cargos.Add (new Translate ("Broccoli", "Brokuły"));
		labels._cargos.Add (new Translate ("Butter", "Masło"));
		labels._cargos.Add (new Translate ("Cabbage", "Kapusta"));
		labels._cargos.Add (new Translate ("Cardboard", "Karton"));
		labels._cargos.Add (new Translate ("Carrots", "Marchew"));
		labels._cargos.Add (new Translate ("Cellulose", "Celuloza"));
		// Some pairs carry the same word on both sides, as here and for Detergent, Diesel and
		// Kiwi; they are still added as full pairs so the count stays at 117.
		labels._cargos.Add (new Translate ("Cement", "Cement"));
		labels._cargos.Add (new Translate ("Ceramics", "Ceramika"));
		labels._cargos.Add (new Translate ("Cheese", "Ser"));
		labels._cargos.Add (new Translate ("Cherries", "Wiśnie"));
		labels._cargos.Add (new Translate ("Chips", "Chipsy"));
		labels._cargos.Add (new Translate ("Chocolate", "Czekolada"));
		labels._cargos.Add (new Translate ("Clothing", "Odzież"));
		labels._cargos.Add (new Translate ("Coal", "Węgiel"));
		labels._cargos.Add (new Translate ("Cocoa", "Kakao"));
		labels._cargos.Add (new Translate ("Coffee", "Kawa"));
		labels._cargos.Add (new Translate ("Cookies", "Ciasteczka"));
		labels._cargos.Add (new Translate ("Corn", "Kukurydza"));
		labels._cargos.Add (new Translate ("Cosmetics", "Kosmetyki"));
		labels._cargos.Add (new Translate ("Cranberries", "Żurawina"));
		labels._cargos.Add (new Translate ("Cucumbers", "Ogórki"));
		labels._cargos.Add (new Translate ("Detergent", "Detergent"));
		labels._cargos.Add (new Translate ("Diesel", "Diesel"));
		labels._cargos.Add (new Translate ("Dishes", "Naczynia"));
		labels._cargos.Add (new Translate ("Eggs", "Jajka"));
		labels._cargos.Add (new Translate ("Fish", "Ryba"));
		labels._cargos.Add (new Translate ("Floor tiles", "Kafelki podłogowe"));
		labels._cargos.Add (new Translate ("Flour", "Mąka"));
		labels._cargos.Add (new Translate ("Flowers", "Kwiaty"));
		labels._cargos.Add (new Translate ("Foil", "Folia"));
		labels._cargos.Add (new Translate ("Footwear", "Obuwie"));
		labels._cargos.Add (new Translate ("Furniture", "Meble"));
		labels._cargos.Add (new Translate ("Garlic", "Czosnek"));
		labels._cargos.Add (new Translate ("Glass", "Szkło"));
		labels._cargos.Add (new Translate ("Granite", "Granit"));
		labels._cargos.Add (new Translate ("Grapes", "Winogrona"));
		labels._cargos.Add (new Translate ("Gravel", "Żwir"));
		labels._cargos.Add (new Translate ("Green peas", "Zielony groszek"));
		labels._cargos.Add (new Translate ("Cables", "Kable"));
		labels._cargos.Add (new Translate ("Ice Cream", "Lody"));
		labels._cargos.Add (new Translate ("Iron", "Żelazo"));
		labels._cargos.Add (new Translate ("Juices", "Soki"));
		labels._cargos.Add (new Translate ("Ketchup", "Keczup"));
		labels._cargos.Add (new Translate ("Kiwi", "Kiwi"));
		labels._cargos.Add (new Translate ("Lemons", "Cytryny"));
		labels._cargos.Add (new Translate ("Light Bulbs", "Żarówki"));
		labels._cargos.Add (new Translate ("Logs", "Loguje drewno"));
		labels._cargos.Add (new Translate ("Lucerne Hay", "Lucerna Siano"));
		labels._cargos.Add (new Translate ("Marble", "Marmur"));
		labels._cargos.Add (new Translate ("Mayonnaise", "Majonez"));
		labels._cargos.Add (new Translate ("Meat", "Mięso"));
		labels._cargos.Add (new Translate ("Milk", "Mleko"));
		labels._cargos.Add (new Translate ("Mushrooms", "Grzyby"));
		labels._cargos.Add (new Translate ("Mustard", "Musztarda"));
		labels._cargos.Add (new Translate ("Nails", "Gwoździe"));
		labels._cargos.Add (new Translate ("Oat", "Owies"));
		labels._cargos.Add (new Translate ("Oil", "Olej"));
		labels._cargos.Add (new Translate ("Oilseed", "Oleisty"));
		labels._cargos.Add (new Translate ("Olive", "Oliwa"));
		labels._cargos.Add (new Translate ("Onion", "Cebula"));
		labels._cargos.Add (new Translate ("Oranges", "Pomarańcze"));
		labels._cargos.Add (new Translate ("Ornamental Trees", "Drzewa ozdobne"));
		labels._cargos.Add (new Translate ("Packages", "Pakiety"));
		labels._cargos.Add (new Translate ("Paint", "Farba"));
		labels._cargos.Add (new Translate ("Pallets", "Palety"));
		labels._cargos.Add (new Translate ("Paper", "Papier"));
		labels._cargos.Add (new Translate ("Parquet", "Parkiet"));
		labels._cargos.Add (new Translate ("Pasta", "Makaron"));
		labels._cargos.Add (new Translate ("Peaches", "Brzoskwinie"));
		labels._cargos.Add (new Translate ("Peanuts", "Ziemne"));
		labels._cargos.Add (new Translate ("Pepper", "Pieprz"));
		labels._cargos.Add (new Translate ("Petroleum refuse", "Odpady naftowe"));
		labels._cargos.Add (new Translate ("Pineapple", "Ananas"));
		labels._cargos.Add (new Translate ("Plums", "Śliwki"));
		labels._cargos.Add (new Translate ("Plywood", "Sklejka"));
		labels._cargos.Add (new Translate ("Potatoes", "Ziemniaki"));
		labels._cargos.Add (new Translate ("Processed Meats", "Przetworzone mięso"));
		labels._cargos.Add (new Translate ("Raspberry", "Malina"));
		labels._cargos.Add (new Translate ("Rims", "Felgi"));
		labels._cargos.Add (new Translate ("Salad", "Sałatka"));
		labels._cargos.Add (new Translate ("Salad leaves", "Liście sałatki"));
		labels._cargos.Add (new Translate ("Salt", "Sól"));
		labels._cargos.Add (new Translate ("Sand", "Piasek"));
		labels._cargos.Add (new Translate ("Sawdust", "Trociny"));
		labels._cargos.Add (new Translate ("Seafood", "Owoce morza"));
		labels._cargos.Add (new Translate ("Sour Cherry", "Wiśnia"));
		labels._cargos.Add (new Translate ("Strawberries", "Truskawki"));
		labels._cargos.Add (new Translate ("Sugar", "Cukier"));
		labels._cargos.Add (new Translate ("Sunflower", "Słonecznik"));
		labels._cargos.Add (new Translate ("Tangerines", "Mandarynki"));
		labels._cargos.Add (new Translate ("Tiles", "Płytki"));
		labels._cargos.Add (new Translate ("Timber", "Drzewny"));
		labels._cargos.Add (new Translate ("Tires", "Opony"));
		labels._cargos.Add (new Translate ("Tomatoes", "Pomidory"));
		labels._cargos.Add (new Translate ("Toys", "Zabawki"));
		labels._cargos.Add (new Translate ("Vinegar", "Ocet winny"));
		labels._cargos.Add (new Translate ("Vodka", "Wódka"));
		labels._cargos.Add (new Translate ("Waste", "Odpady"));
		labels._cargos.Add (new Translate ("Water", "Woda"));
		labels._cargos.Add (new Translate ("Wheat", "Pszenica"));
		labels._cargos.Add (new Translate ("Wine", "Wino"));
		labels._cargos.Add (new Translate ("Wood pellets", "Granulki"));
		// Last cargo pair; once this runs, both lists hold exactly the entries above, in this
		// order, whatever they held before the call.
		labels._cargos.Add (new Translate ("Yogurt", "Jogurt"));
	}
}
