/*
 * Serializable mechanic records built either as a list through JsonUtility in storeJson or one at
 * a time in storeMechanic, which reads each key through json.get and parses it. The wrapper's list
 * starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{

	[Serializable]
	public class Mechanics {
		public int id;
		public int code;
		public int photo;
		public string name;
		public string gender;
		public int truck;
        public int rating;
        public int hours;
		public int clocks;
		public int wage;
		public string blocked_reason;
		public int blocked_finish;
		public int other_mechanics_blocked;

        /// <summary>
        /// customAccess selects the path handed to json.get and defaults to data.mechanics.
        /// </summary>
        public static mechanicsCollectionStore storeJson(WWW response, string customAccess = "data.mechanics") {
            
			string responseMechanic = json.get (customAccess, response, "mechanics");

			mechanicsCollectionStore collection_of_mechanics = JsonUtility.FromJson <mechanicsCollectionStore> (responseMechanic);
			return collection_of_mechanics;
		}

        public static Mechanics storeMechanic(WWW response, string path)
        {
            Mechanics mechanic = new Mechanics();

            // Braces turn the fragment at path into an object string so the keys below can be read
            // from it.
            string responseMechanic = "{" +  json.get(path, response) + "}";

            // Every numeric field here goes through int.Parse, which throws on text that is not a
            // whole number, ending the whole read.
            mechanic.id = int.Parse(json.get("id", responseMechanic));
            mechanic.photo = int.Parse(json.get("photo", responseMechanic));
            mechanic.name = json.get("name", responseMechanic);
            mechanic.gender = json.get("gender", responseMechanic);
            mechanic.truck = int.Parse(json.get("truck", responseMechanic));
            mechanic.rating = int.Parse(json.get("rating", responseMechanic));
            mechanic.hours = int.Parse(json.get("hours", responseMechanic));
            mechanic.clocks = int.Parse(json.get("clocks", responseMechanic));
            mechanic.wage = int.Parse(json.get("wage", responseMechanic));
            // blocked_reason, like name and gender, is taken as text without parsing.
            mechanic.blocked_reason = json.get("blocked_reason", responseMechanic);
            mechanic.blocked_finish = int.Parse(json.get("blocked_finish", responseMechanic));
            mechanic.other_mechanics_blocked = int.Parse(json.get("other_mechanics_blocked", responseMechanic));

            return mechanic;
        }
    }

	[Serializable]
	public class mechanicsCollectionStore {
		public List<Mechanics> mechanics = new List<Mechanics> ();
	}

}
