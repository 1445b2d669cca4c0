/*
 * Serializable friendship records and a storeJson helper that reads the friends fragment of a web
 * response into a FriendStore, whose list starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Friend	
	{ 

		public int id;
		/// <summary>
		/// Both sides of the pair carry their own id, name and avatar fields.
		/// </summary>
		public int friend1;
		public int friend2;
		public int sender;
		public int accepted;
		public string friend1_name;
		public string friend2_name;
        public string friend1_avatar;
        public string friend2_avatar;

		public static FriendStore storeJson(WWW response){  

			string responseFriends = json.get ("data.friends", response, "friends");

            FriendStore friends = JsonUtility.FromJson<FriendStore>(responseFriends);

            return friends;
		 }
	}

	[Serializable]
	public class FriendStore
    {
		public List<Friend> friends = new List<Friend>();
	}

}
