/*
 * Serializable demand records and a storeJson helper that rewrites the data fragment of a web
 * response before JsonUtility reads it into the demands list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class CompanyDemand
	{ 
        public int company_id;
        public string company_name;
        public int city;
        public int far_city;
        public int cargo_id;
        public string cargo_name;
        public int max;
        public float available;
        public string load_type;
        public int weight_pal;
        public int weight_vol;
        public string trailers;
        public int fragile;
        public int danger;
        public float price;

		public static companyDemandCollectionStore storeJson(WWW response){

			string responseDemands = json.get ("data", response, "demands");

            // Collapses doubled brackets and drops every backslash, e.g. [[{\"max\":4}]] becomes
            // [{"max":4}]; backslashes inside string values are removed as well.
            responseDemands = responseDemands
                .Replace("[[", "[")
                .Replace("]]", "]")
                .Replace("\\", string.Empty);

			companyDemandCollectionStore collection_of_company_demand = JsonUtility.FromJson <companyDemandCollectionStore> (responseDemands);
			return collection_of_company_demand;
		}
	}

	[Serializable]
	public class companyDemandCollectionStore{ 
		public List<CompanyDemand> demands;
	}

}
