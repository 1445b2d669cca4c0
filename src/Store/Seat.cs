/*
 * Serializable seat records tied to a host and a visitor, and a storeJson helper that reads the
 * seats fragment of a web response into a SeatStore whose list starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Seat	
	{ 

		public int id;
		public int host;
		public int visitor_id;
		public string visitor_name;
		public string visitor_avatar;
		public int collected;
		public int time;

		public static SeatStore storeJson(WWW response){  

			string responseSeats = json.get ("data.seats", response, "seats");
			
			SeatStore collection_of_seat = JsonUtility.FromJson <SeatStore> (responseSeats);

			return collection_of_seat;
		 }
	}

	[Serializable]
	public class SeatStore{ 
		public List <Seat> seats = new List<Seat>();
	}

}
