/*
 * Serializable transport offers and a storeJson helper that reads the transports fragment of a web
 * response into transportsCollectionStore with JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Transport
	{ 

        public int id;
        public string cargo;
        public int from_id;
        public int to_id;
        public string to_name;
        public int distance;
        public float price;
        /// <summary>
        /// JsonUtility matches keys by exact field name, so cantity and total_cantity must keep
        /// this spelling to be filled.
        /// </summary>
        public int cantity;
        public int total_cantity;
        public int weight_pal;
        public int weight_vol;
        public string trailers;
        public string load_type;
        public int fragile;
        public int danger;
        public int oversized;
        public int expire;


        public static transportsCollectionStore storeJson(WWW response){

			string mapStringResponse = json.get ("data.transports", response, "transports");

			transportsCollectionStore collection_of_transport = JsonUtility.FromJson <transportsCollectionStore> (mapStringResponse);
			return collection_of_transport;
		}
    }

	[Serializable]
	public class transportsCollectionStore{ 
		public List<Transport> transports;
	}

}
