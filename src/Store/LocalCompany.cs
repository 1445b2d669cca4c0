/*
 * Serializable company id and name pairs and a storeJson helper that cleans the data fragment of a
 * web response before JsonUtility reads it into the companies list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
    [Serializable]
    public class LocalCompany
    {
        public int company_id;
        public string company_name;

        public static localCompanyCollectionStore storeJson(WWW response) {

            string mapStringResponse = json.get("data", response, "companies");

            // Same cleanup as CompanyDemand.storeJson: [[ and ]] shrink to single brackets and all
            // backslashes go.
            mapStringResponse = mapStringResponse
                .Replace("[[", "[")
                .Replace("]]", "]")
                .Replace("\\", string.Empty);

            localCompanyCollectionStore collection_of_city = JsonUtility.FromJson<localCompanyCollectionStore>(mapStringResponse);
            return collection_of_city;
        }
    }

    [Serializable]
    public class localCompanyCollectionStore{ 
		public List<LocalCompany> companies;
	}

}
