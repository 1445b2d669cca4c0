/*
 * Serializable driver records with two ways to build them from a web response: storeJson
 * deserializes a whole list with JsonUtility, while storeDriver reads one driver key by key
 * through json.get and parses each value itself. The wrapper's list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Store{

	[Serializable]
	public class Drivers {
		public int id;
		public int code;
		public int photo;
		public int truck;
		public string name;
		public string gender;
		public int rating;
		public float km;
		public int wage;
		public int fragile_license;
		public int danger_license;
		public int oversized_license;
		public int clocks;
		public float energy_left;
		public string blocked_reason;
		public int blocked_finish;

		/// <summary>
		/// customAccess lets a caller read the list from another path; it defaults to data.drivers.
		/// </summary>
		public static driversCollectionStore storeJson(WWW response, string customAccess = "data.drivers") {

			string responseDriver = json.get (customAccess, response, "drivers");

			driversCollectionStore collection_of_drivers = JsonUtility.FromJson <driversCollectionStore> (responseDriver);
            return collection_of_drivers;
		}

        public static Drivers storeDriver(WWW response, string path)
        {

            Drivers driver = new Drivers();

            // Wrapping the fragment in braces gives an object string from which the keys below are
            // read.
            string responseDriver = "{" + json.get(path, response) + "}";

            // Each int.Parse throws if the text it gets is not a whole number, so one bad field
            // aborts the whole driver.
            driver.id = int.Parse(json.get("id", responseDriver));
            driver.photo = int.Parse(json.get("photo", responseDriver));
            driver.truck = int.Parse(json.get("truck", responseDriver));
            driver.name = json.get("name", responseDriver);
            driver.gender = json.get("gender", responseDriver);
            driver.rating = int.Parse(json.get("rating", responseDriver));
            // InvariantCulture makes "12.5" parse as 12.5 on every device, even where the locale
            // uses a comma as decimal separator.
            driver.km = float.Parse(json.get("km", responseDriver), CultureInfo.InvariantCulture);
            driver.wage = int.Parse(json.get("wage", responseDriver));
            driver.fragile_license = int.Parse(json.get("fragile_license", responseDriver));
            driver.oversized_license = int.Parse(json.get("oversized_license", responseDriver));
            driver.danger_license = int.Parse(json.get("danger_license", responseDriver));
            driver.clocks = int.Parse(json.get("clocks", responseDriver));
            driver.energy_left = float.Parse(json.get("energy_left", responseDriver), CultureInfo.InvariantCulture);
            driver.blocked_reason = json.get("blocked_reason", responseDriver);
            driver.blocked_finish = int.Parse(json.get("blocked_finish", responseDriver));

            return driver;
        }
    }

	[Serializable]
	public class driversCollectionStore {
		public List<Drivers> drivers = new List<Drivers> ();
	}

}
