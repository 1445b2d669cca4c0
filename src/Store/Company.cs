/*
 * Serializable tree for a company: its totals, a list of locations that each carry their
 * buildings, and lists of drivers, mechanics, trucks and trailers. JsonUtility fills nested lists
 * only for Serializable element types, as Locations and CompanyBuildings are.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store{
	[Serializable]
	public class Company{
		public int id;
		public string company_name;
		public int reputation;
		public int money;
		public int total_km;
		public int city_id;
		public int trucks;
		public int drivers;
		public int tickets;
		public int tickets_value;
		public int crimes;
		public int account_bank;
		public int last_deposit;
		public int bank_loan;
		public int bank_daily;
		public int last_tax_paid;
		public string gas_tanks;
		/// <summary>
		/// Only location starts as an empty list; the other list fields start unset until they are
		/// assigned or deserialized.
		/// </summary>
		public List<Locations> location = new List<Locations>();
		public List<Drivers> drivers_list;
		public List<Mechanics> mechanics_list;
		public List<UserTruck> trucks_list;
		public List<UserTrailer> trailers_list;
	}

	[Serializable]
	public class Locations{
		public int id;
		public int distance;
		public List<CompanyBuildings> buildings = new List<CompanyBuildings>();
	}

	[Serializable]
	public class CompanyBuildings{
		public int id;
		public int building_type;
		public int level;
		public int current_points;
		public int next_level_points;
		public int working_finish;
		public int working_level;
	}
}
