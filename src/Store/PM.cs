/*
 * Serializable private message records and a storeJson helper that reads the pm fragment of a web
 * response into pmCollectionStore using JsonUtility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class PM	
	{ 

		/// <summary>
		/// JsonUtility fills each field from the key of the same name, such as sender_avatar or
		/// readed.
		/// </summary>
		public int id;
		public int sender_id;
		public string sender_name;
		public string sender_avatar;
		public int receiver_id;
		public string receiver_name;
		public string receiver_avatar;
		public string text;
		public string conversation;
		public int time;
		public int readed;

		public static pmCollectionStore storeJson(WWW response){  

			string responsePm = json.get ("data.pm", response, "pm");
			
			pmCollectionStore collection_of_pm = JsonUtility.FromJson <pmCollectionStore> (responsePm);

			return collection_of_pm;
		 }
	}

	[Serializable]
	public class pmCollectionStore{ 
		public List <PM> pm;
	}

}
