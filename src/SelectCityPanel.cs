/*
 * Builds a scrolling list of country rows and then, for one chosen country, a list of city rows,
 * all from the shared _ENV.cities.cities list, with one eachCity prefab instantiated under parent
 * per row. Both list methods first call clearGo, then stack rows 150 units apart starting at y -85
 * and size parent to the total height. printAllCountries sorts the shared list by country and
 * emits a row only when the country changes, so the sort has to come before the loop. The spinner
 * methods swap cityList and spinner, and closeMe closes the panel through its Ricimi.Popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectCityPanel : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares this value and it outlives the panel; nothing in this class
    /// reads or writes it.
    /// </summary>
    public static int selectedID = 1;

	public GameObject eachCity;
	public RectTransform parent;
	public GameObject cityList;
	public GameObject spinner, backButton;

	/// <summary>
	/// Country of the last row emitted; cities are skipped while they match it, which turns the
	/// sorted list into one row per country.
	/// </summary>
	string lastCountry = string.Empty;

	public void printAllCountries ()
	{
        clearGo ();

		backButton.SetActive ( false );

        lastCountry = string.Empty;

        // Sorts the shared list in place, so any other reader of _ENV.cities.cities sees country
        // order afterwards; equal countries must be adjacent for the lastCountry check to remove
        // duplicates.
        _ENV.cities.cities.Sort(delegate(Store.City d1, Store.City d2) {
            return d1.country.CompareTo(d2.country);
        });

		GameObject go;
        // Row layout: the first row sits at y -85 and each next row 150 lower, so the third row is
        // at -85 - 2*150 = -385 and three rows give a content height of 450.
        int posYdefault = -85,
            sizePOSY    = 150;

        int scrollRectSize = 0;

        // Only when the auth URL equals this fixed address are Canada and Mexico pinned as the
        // first two rows with addNewCountry's flag false; every other country then gets true.
        if ( "https://us.server.example/auth/1.0/public" == _ENV.URL_AUTH ) {
            Store.City c = _ENV.cities.cities.Find(City => City.country == "Canada");
			go					= Instantiate ( eachCity );
			go.transform.parent = parent;
			go.GetComponent<eachCity> ().addNewCountry ( c, false );
			go.GetComponent<RectTransform> ().localScale = Vector3.one;
            go.GetComponent<RectTransform> ().localPosition = new Vector3 ( 440f, posYdefault, 0 );
            posYdefault -= sizePOSY;
            scrollRectSize += sizePOSY;
			lastCountry = c.country;

            c = _ENV.cities.cities.Find(City => City.country == "Mexico");
			go					= Instantiate ( eachCity );
			go.transform.parent = parent;
			go.GetComponent<eachCity> ().addNewCountry ( c, false );
			go.GetComponent<RectTransform> ().localScale = Vector3.one;
            go.GetComponent<RectTransform> ().localPosition = new Vector3 ( 440f, posYdefault, 0 );
            posYdefault -= sizePOSY;
            scrollRectSize += sizePOSY;
			lastCountry = c.country;

            // cities with countries
            foreach ( Store.City city in _ENV.cities.cities )
            {
                // Because lastCountry is Mexico when the loop starts, Canada's cities are not
                // caught by this check; the explicit country check below skips both pinned
                // countries.
                if ( lastCountry == city.country )
                    continue;

                if ( city.country == "Canada" || city.country == "Mexico" )
                    continue;

                go = Instantiate(eachCity);
                go.transform.parent = parent;
                go.GetComponent<eachCity>().addNewCountry(city, true);
                go.GetComponent<RectTransform>().localScale = Vector3.one;
                go.GetComponent<RectTransform>().localPosition = new Vector3(440f, posYdefault, 0);
                posYdefault -= sizePOSY;
                scrollRectSize += sizePOSY;
                lastCountry = city.country;
            }
        } else
        {
            // cities with countries
            foreach ( Store.City city in _ENV.cities.cities )
            {
                if ( lastCountry == city.country )
                    continue;

                go = Instantiate(eachCity);
                go.transform.parent = parent;
                go.GetComponent<eachCity>().addNewCountry(city, false );
                go.GetComponent<RectTransform>().localScale = Vector3.one;
                go.GetComponent<RectTransform>().localPosition = new Vector3(440f, posYdefault, 0);
                posYdefault -= sizePOSY;
                scrollRectSize += sizePOSY;
                lastCountry = city.country;
            }
        }

		// Height is the row count times 150, so an empty city list gives a zero-height content
		// rect.
		parent.sizeDelta = new Vector2 ( parent.sizeDelta.x, scrollRectSize );
        // The content position is set to the same value on every rebuild, whatever the previous
        // list's scroll state was.
        parent.localPosition = new Vector3(0, -30000, parent.localScale.z);
	}

	/// <summary>
	/// Shows the cities of one country sorted by name and enables the back button that
	/// printAllCountries hides; the default empty string matches only cities whose country is
	/// empty.
	/// </summary>
	public void printCities ( string country = "" )
	{
        clearGo ();

		backButton.SetActive ( true );

		// FindAll returns a new list, so the name sort below leaves the shared list in its country
		// order.
		List < Store.City > cities = _ENV.cities.cities.FindAll(City => City.country == country);
        cities.Sort(delegate(Store.City d1, Store.City d2) { return d1.name.CompareTo(d2.name); });

		GameObject go;
        int posYdefault = -85,
            sizePOSY    = 150;

        int scrollRectSize = 0;

		foreach ( Store.City city in cities )
		{			
			go					= Instantiate ( eachCity );
			go.transform.parent = parent;
			go.GetComponent<eachCity> ().addNewCity ( city );
			go.GetComponent<RectTransform> ().localScale = Vector3.one;
            go.GetComponent<RectTransform> ().localPosition = new Vector3 ( 440f, posYdefault, 0 );
            posYdefault -= sizePOSY;
            scrollRectSize += sizePOSY;
            // Leaves lastCountry set to this country; printAllCountries resets it before use, so
            // this does not affect the next country list.
            lastCountry = city.country;
		}
		
		parent.sizeDelta = new Vector2 ( parent.sizeDelta.x, scrollRectSize );
        parent.localPosition = new Vector3(0, -30000, parent.localScale.z);
	}

	public void clearGo ()
	{		
		// Finds every eachCity in the scene, not only the children of parent; Destroy is deferred
		// to the end of the frame, so old rows still exist while the new ones are created.
		foreach ( eachCity go in FindObjectsOfType<eachCity>() )			
			Destroy ( go.gameObject );
	}

	/// <summary>
	/// cityList and spinner are toggled as a pair so only one is visible; UI_hideSpinner reverses
	/// this.
	/// </summary>
	public void UI_showSpinner ()
	{
		cityList.SetActive ( false );
		spinner.SetActive ( true );
	}

	public void UI_hideSpinner ()
	{
		cityList.SetActive ( true );
		spinner.SetActive ( false );
	}

	public void closeMe ()
	{
		// Requires a Ricimi.Popup on the same GameObject.
		GetComponent<Ricimi.Popup> ().Close ();
	}

}
