/*
 * Serializable shapes for building definitions and their per-level upgrade entries, plus
 * storeJson, which takes the buildings fragment from a web response through json.get and hands it
 * to JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Building
	{ 
		public int id;
		public string name;
        public int type;
		public int mandatory;
		public List<BuildingUpgradesLevels> upgrades = new List<BuildingUpgradesLevels>();

		public static buildingsCollectionStore storeJson(WWW response){  

			string response_buildings = json.get ("data.buildings", response, "buildings");

			// JsonUtility reads no bare top-level array, so the list is filled through the
			// wrapper's buildings field, matched by name.
			buildingsCollectionStore collection_of_buildings = JsonUtility.FromJson <buildingsCollectionStore> (response_buildings);
			return collection_of_buildings;
		}
	}

	[Serializable]
	public class BuildingUpgradesLevels
	{
		public int level;
		public int time;
		public int money;
		public int clockPoints;
        public string mandatoryLevel;
    }

    [Serializable]
	public class buildingsCollectionStore{ 
		public List<Building> buildings;
	}

}
