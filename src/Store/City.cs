/*
 * Serializable city records and a storeJson helper that turns the cities fragment of a web
 * response into a citiesCollectionStore through JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class City
	{ 
		public int id;
		public string name;
		public string country;
		public string country_short;
		/// <summary>
		/// lat_geo and long_geo stay strings, so any numeric use needs parsing first.
		/// </summary>
		public string lat_geo;
		public string long_geo;

		public static citiesCollectionStore storeJson(WWW response){  

			string mapStringResponse = json.get ("data.cities", response, "cities");

			citiesCollectionStore collection_of_city = JsonUtility.FromJson <citiesCollectionStore> (mapStringResponse);
			return collection_of_city;
		}
	}

	[Serializable]
	public class citiesCollectionStore{ 
		public List<City> cities;
	}

}
