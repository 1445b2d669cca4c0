/*
 * Serializable chat message records and a storeJson helper that pulls the chat fragment from a web
 * response and deserializes it into chatCollectionStore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class ChatMsg	
	{ 

		public int id;
		public int user_id;
		public string user;
		public string avatar;
		public string message;
		public int date;
		public int premium;

		public static chatCollectionStore storeJson(WWW response){  

			string response_chat = json.get ("data.chat", response, "chat");
			
			// JsonUtility matches keys to field names, so a renamed field here silently stops
			// being filled.
			chatCollectionStore collection_of_messages = JsonUtility.FromJson <chatCollectionStore> (response_chat);

			return collection_of_messages;
		 }
	}

	[Serializable]
	public class chatCollectionStore{ 
		public List <ChatMsg> chat;
	}

}
