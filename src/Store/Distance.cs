/*
 * Serializable records pairing a to id with a distance, and a storeJson helper that reads the
 * distances fragment of a web response into distancesCollectionStore with JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Distance
	{ 
		public int to;
		public int distance;

		public static distancesCollectionStore storeJson(WWW response){  

			string mapStringResponse = json.get ("data.distances", response, "distances");

			distancesCollectionStore collection_of_distance = JsonUtility.FromJson <distancesCollectionStore> (mapStringResponse);
			return collection_of_distance;
		}
	}

	[Serializable]
	public class distancesCollectionStore{ 
		public List<Distance> distances;
	}

}
