/*
 * Declares the game's text labels as fields of labels and fills part of them from xxxx below.
 * labels keeps three Text references as instance fields and several hundred static strings,
 * fixed-length arrays and two lists; being static, each has one shared value that every reader
 * sees. xxxx writes into them. applyStartLang refills the trailer and cargo lists and sets the
 * three start-screen button texts through its lb reference. applyGameLang sets the unit symbols
 * from _ENV.metric and then refills the same lists. Both end in applyLabels, which empties the
 * lists before adding, so the two methods may run in any order and any number of times.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The only per-object state is the three Text fields at the top; every other member is static, so
/// a value written through labels.name is shared by all labels components and stays until the next
/// write, across scene loads too. A static string that nothing has assigned reads as null, which
/// string concatenation turns into an empty string, so an unset label shows as blank rather than
/// failing.
/// </summary>
public class labels : MonoBehaviour {
	//******************************
	//******START SCREEN************
	//******************************
	public Text LOGIN_BUTTON;
	/// <summary>
	/// Unlike the static strings below, these Text fields belong to one component and must be set
	/// on it, by the Inspector or by code. xxxx.applyStartLang dereferences all three through lb,
	/// so each must be set before that call or it throws NullReferenceException.
	/// </summary>
	public Text JOIN_BUTTON;
	public Text ABOUT_BUTTON;
	//******************************
	//******Units*******************
	//******************************
	public static string dUnit;
	/// <summary>
	/// These symbols are set together in xxxx.applyUnit from one flag, so distance, speed, volume,
	/// weight, cargo volume and consumption always come from the same system. They stay null until
	/// applyGameLang or applyUnit runs, because applyStartLang does not set them.
	/// </summary>
	public static string sUnit;
	public static string lUnit;
	public static string tUnit;
	public static string vUnit;
	public static string ok;
	public static string consUnit;
	//******************************
	//******BUIDING S***************
	//******************************
	public static string[] building_array = new string[11];
	//******************************
	//******START SCREEN************
	//******************************
	public static string login;
	public static string username;
	public static string password;
	public static string password_confirm;
	public static string create_new;
	public static string forgot_password;
	public static string new_account;
	public static string email;
	public static string already_registered;
	public static string select_city_headqarter;
	public static string select;
	public static string name_your_company;
	public static string company_name;
	//******************************
	public static string currency;
	public static string day;
	public static string days;
	public static string months;
	public static string hours;
	public static string hour;
	public static string minutes;
	public static string min;
	public static string now;
	//******************************
	public static string gas_station;
	public static string accountancy;
	public static string warehouse;
	public static string garage;
	public static string partnership;
	public static string headquarter;
	public static string dispatcher;
	public static string service;
	public static string coffe_house;
	public static string training;
	public static string level;
	public static string notifications;
	public static string history_transactions;
	//******************************
	//******One Line****************
	//******************************
	public static string before;
	public static string after;
	public static string clock;
	public static string clocks;
	public static string clock_points;
	public static string next_clock_point_afer;
	public static string full_of_clock_points;
	public static string hp;
	public static string used_truck;
	public static string new_truck;
	public static string buy_used_truck;
	public static string buy_new_truck;
	public static string odometer;
	public static string consumption;
	public static string engine;
	public static string capacity;
	public static string pollution;
	public static string tank;
	public static string confort;
	public static string mechanical;
	public static string mechanics;
	public static string year_prod;
	public static string buy;
	public static string location;
	public static string next_control;
	public static string eta;
	public static string upgrade;
	public static string upgrade_cost;
	public static string details;
	public static string drivers;
	public static string drivers_on_duty;
	public static string free_drivers;
	public static string contracts;
	public static string free_trucks;
	public static string upgrade_building_mandatory;
	public static string working_time;
	public static string finish_now;
	public static string finished;
	public static string are_you_hurry;
	public static string pay_diamonds_speed_up_ask;
	public static string driver_blocked_for;
	public static string mechanic_blocked_for;
	public static string truck_blocked_for;
	public static string name;
	public static string total_distance;
	public static string wage;
	public static string licenses;
	public static string fire_driver;
	public static string fire_driver_title;
	public static string fire_driver_ask;
	public static string fire_mechanic_title;
	public static string fire_mechanic_ask;
	public static string unregister_truck_title;
	public static string sell_truck_title;
	public static string sell_trailer_title;
	public static string unregister_truck_ask;
	public static string sell_truck_ask;
	public static string sell_trailer_ask;
	public static string jobs;
	public static string hire;
	public static string active_trucks;
	public static string trucks;
	public static string truck;
	public static string trailers;
	public static string care;
	public static string waiting_time;
	public static string remove_waiting_time;
	public static string trucks_list;
	public static string register_plate_title;
	public static string register_plate;
	public static string unregister_plate;
	public static string used_trucks;
	public static string new_trucks;
	public static string ask_for_random_plate;
	public static string custom_plate;
	public static string random_plate;
	public static string get_random_plate;
	public static string select_driver;
	public static string get_off_driver_title;
	public static string get_off_driver_ask;
	public static string hurry_up;
	public static string sell;
	public static string buy_new_trailer;
	public static string available_trailers;
	public static string attached;
	public static string detach_trailer;
	public static string detach_trailer_ask;
	public static string premium_table;
	public static string map;
	public static string load;
	public static string unload;
	public static string route;
	public static string routing;
	public static string switch_drivers;
	public static string energy;
	public static string time;
	public static string send;
	public static string no_transports_here;
	public static string ask_for_loading;
	public static string driving_time;
	public static string total_time;
	public static string average_speed;
	public static string money_received;
	public static string experience_share;
	public static string damage_cargo;
	public static string service_needed;
	public static string revision_after_days;
	public static string revision_after_hours;
	public static string revision_expired;
	public static string start_revision;
	public static string repairs;
	public static string repair;
	public static string price;
	public static string mechanics_needed;
	public static string replace;
	public static string replace_part;
	public static string not_reparable;
	public static string assign;
	public static string unassign;
	public static string diamonds;
	public static string incorect_mechanics_number;
	public static string fuel_tanks;
	public static string available_trucks;
	public static string fuel_tank;
	public static string fuel_left;
	public static string fuel;
	public static string refill;
	public static string infos;
	public static string lvl0_warning;
	public static string lvl0_gas_station;
	public static string lvl0_service;
	public static string lvl0_warehouse;
	public static string lvl0_partnership;
	public static string lvl0_coffeehouse;
	public static string no_trucks_in_headquarter;
	public static string no_trucks_in_gas_station;
	public static string no_registered_trucks_with_driver;
	public static string no_trucks;
	public static string no_drivers;
	public static string no_drivers_same_rating;
	public static string no_mechanics;
	public static string no_free_mechanics;
	public static string no_trailers;
	public static string wrong_trailer;
	public static string trailer_needed;
	public static string expire_in_hours;
	public static string expired;
	public static string cargos;
	public static string transports;
	public static string suppliers;
	public static string close_supplier;
	public static string find_supplier;
	public static string transport_to_city;
	public static string not_needed;
	public static string no_trucks_available;
	public static string no_trucks_available_supplier_info;
	public static string supplier_info;
	public static string beneficiary;
	public static string no_city_trucks_available;
	public static string no_city_drivers_available;
	public static string demand_info;
	public static string no_warehouse_storage_title;
	public static string no_warehouse_storage_info;
	public static string worked_hours;
	public static string incompatible_distribution;
	public static string no_long_trucks_with_driver_in_route;
	public static string emergency_service;
	public static string emergency_service_title;
	public static string emergency_service_info;
	public static string drivers_no_upgrades;
	public static string mechanics_no_upgrades;
	public static string fragile;
	public static string danger;
	public static string oversized;
	public static string ago_time;
	public static string one_minute;
	public static string one_hour;
	public static string one_day;
	public static string private_messages;
	public static string write_message;
	public static string send_message;
	public static string no_messages;
	public static string old;
	public static string city;
	public static string country;
	public static string money;
	public static string levels;
	public static string reputation;
	public static string page;
	public static string forward;
	public static string backward;
	public static string partnerships;
	public static string current_season;
	public static string seasons;
	public static string you;
	public static string ask_return_route_title;
	public static string ask_return_route_info;
	public static string closest_supplier;
	public static string truck_location;
	public static string claim;
	public static string claimed;
	public static string too_early_member;
	public static string invitations;
	public static string requests;
	public static string part_name;
	public static string receive_requests;
	public static string profile_message;
	public static string save_settings;
	public static string open_new_part;
	public static string no_invitations_received;
	public static string no_requests_sent;
	public static string no_invitations_sent;
	public static string no_requests_received;
	public static string administrator;
	public static string wildcards;
	public static string members;
	public static string members_list;
	public static string invitations_sent;
	public static string requests_received;
	public static string invite_member;
	public static string settings;
	public static string season;
	public static string leave_partnership;
	public static string leave_partnership_info;
	public static string delete_part_warning;
	public static string delete_part_button;
	public static string i_want_to_delete_part;
	public static string nickname;
	public static string manage_members;
	public static string activate_wildcards;
	public static string edit_settings;
	public static string fire_member;
	public static string fire_member_warning;
	public static string tax_duty;
	public static string next_tax;
	public static string pay;
	public static string postpone;
	public static string postpone_tax;
	public static string postpone_warning;
	public static string statistics;
	public static string bank;
	public static string add_friend;
	public static string reject_friend;
	public static string accept_friend;
	public static string delete_friend;
	public static string table;
	public static string friends;
	public static string collect;
	public static string benefits;
	/// <summary>
	/// Each selected_trucks field covers one reason that a group of selected trucks cannot act
	/// together, so a new condition needs a field of its own here.
	/// </summary>
	public static string selected_trucks_different_cities;
	public static string selected_trucks_has_cargo;
	public static string selected_trucks_city_trucks;
	public static string selected_trucks_in_route;
	public static string selected_trucks_needs_unload;
	public static string selected_trucks_blocked;
	public static string selected_trucks_no_trailer;
	public static string selected_trucks_no_loaded;
	public static string selected_trucks_to_demand_city;
	public static string selected_trucks_no_demand_city;
	public static string selected_trucks_no_route;

	public static string selected_trucks_no_second_driver;
	public static string selected_trucks_blocked_driver;
	public static string selected_trucks_unloaded;
	public static string change_headquarter;
	public static string exchange_money;
	public static string increase_legal_speed;
	public static string auto_switch_drivers;
	public static string fast_sleep_driver;
	public static string direct_hire;
	public static string buy_trucks;
	public static string exchange;
	public static string change_headquarter_info;
	public static string sounds;
	public static string music;
	public static string chat;
	public static string current_password;
	public static string new_password;
	public static string confirm_password;
	public static string save;
	public static string reset_account;
	public static string new_passwords_are_different;
	public static string new_passwords_too_short;
	public static string keep_account;
	public static string reset_account_title;
	public static string reset_account_info;
	public static string wrong_password;
	public static string reseted_account;
	public static string exit_game;
	public static string buy_premium_table;
	public static string extend_premium_table;
	public static string buy_premium_drivers;
	public static string extend_premium_drivers;
	public static string buy_premium_speed;
	public static string extend_premium_speed;
	public static string no_table_actived;
	public static string activate;
	public static string fast_sleep_info;
	public static string hire_directly;
	public static string gender_neselected;
	public static string job_type_neselected;
	public static string rating_neselected;
	public static string male;
	public static string female;
	public static string driver;
	public static string mechanic;
	public static string job_surname;
	public static string job_name;
	public static string random_name_info;
	public static string long_haul;
	public static string level_limit;
	public static string drivers_on_trucks;
	public static string next_level;
	public static string last_advenced_hired_driver;
	public static string trucks_in_route;
	public static string trucks_in_city;
	public static string last_advenced_truck_bought;
	public static string long_haul_trucks;
	public static string city_trucks;
	public static string in_route;
	public static string stopped_trucks;
	public static string in_city;
	public static string loaded_trucks;
	public static string actual_level_execution_time;
	public static string next_level_execution_time;
	public static string hired_mechanics;
	public static string busy_mechanics;
	public static string trucks_in_garage;
	public static string last_advenced_mechanic_bought;
	public static string current_level_fuel;
	public static string next_level_fuel;
	public static string needed_fuel;
	public static string members_limit;
	public static string members_joined;
	public static string next_level_members;
	public static string position;
	public static string experience;
	public static string activated_wildcards;
	public static string deposit_aprox_limit;
    /// <summary>
    /// These three are internal rather than public, so only code in the same assembly can read or
    /// set them; within that assembly they behave like their public neighbours.
    /// </summary>
    internal static string finished_routes;
    internal static string crashes;
    internal static string tickets;
    public static string deposited;
	public static string next_level_limit;
	public static string to_supplier;
	public static string to_deposit;
	public static string tax_current_level;
	public static string tax_next_level;
	public static string all_paid_taxes;
	public static string current_level_seats;
	public static string current_level_friends;
	public static string next_level_seats;
	public static string next_level_friends;
	public static string sold_coffees;
	public static string last_15_mins;
	public static string last_24_hours;
	public static string no_fragile_license;
	public static string no_danger_license;
	public static string no_oversized_license;
	public static string unit;
	public static string contact_us;
	public static string contact_us_text;
	public static string leaderboard;
    public static string load_power;
    public static string auto_refill;
    public static string level_limit_routed;
	public static string next_level_limit_routed;
	public static string too_old_version;
	public static string you_must_upgrade;
	public static string you_should_upgrade;
	public static string more_available_after;
	public static string easyStep1;
	public static string easyStep2;
	public static string easyStep3;
	public static string yes_i_have_acc;
	public static string no_i_dont_have;
	public static string next;
	public static string cancel;
	public static string remind_me;
	public static string expired_revision_title;
	public static string expired_revision_info;
	public static string expired_revision_multiple_alert;
	public static string males;
	public static string females;
	public static string specials;
	public static string premium;
	public static string no_special_avatars;
	public static string avatars;
	public static string achievements;
	public static string total_spent;
	public static string hire_using_vtp;
	public static string buy_using_vtp;

	public static string ask_for_email;
	public static string no_money_for_gas;
	public static string no_coffee_house;
	public static string start_truck;

	//******************************

	public static string driving_style1_info;
	public static string driving_style3_info;
	public static string driving_style4_info;
	/// <summary>
	/// Six slots, index 0 to 5, each null until assigned; reading index 6 or more throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string[] driving_styles = new string[6];

	/// <summary>
	/// Twenty-six slots, index 0 to 25, all null at start; a step counter used to index this array
	/// must stay below 26.
	/// </summary>
	public static string[] tutorial = new string[26];

	public static string no_service_trucks;

	public static string last_revision_raport;
	public static string unknown_error;
	/// <summary>
	/// Six slots, index 0 to 5, like driving_styles; the two arrays are separate, so filling one
	/// leaves the other null.
	/// </summary>
	public static string[] mechanic_condition = new string[6];
	//******************************
	//******TIPS********************
	//******************************

	public static string spent_wages;
	public static string spent_vtp;
	public static string seasson_end_in;
	public static string cheaper_via_paypal;

	//******************************
	public static string exchange_money_text;
	public static string rate_game_text;
	public static string rate_game_message;
	public static string bank_info;
	public static string bank_daily_rate;

	//******************************
	public static List<Translate> _trailers = new List<Translate>();
	/// <summary>
	/// Only xxxx.applyLabels fills these lists in this file, and it empties both before refilling.
	/// Clear keeps the same List objects, so code holding a reference to _cargos sees the new
	/// contents. An element fetched before a later call is no longer in the list afterward.
	/// </summary>
	public static List<Translate> _cargos = new List<Translate>();

	/// <summary>
	/// The loan texts are internal like the group above, so code outside this assembly cannot reach
	/// them.
	/// </summary>
	internal static string enter_amount;
	internal static string get_loan;
	internal static string total_loan;
	internal static string daily_rate;

	internal static string pay_all_rates;
	internal static string pay_one_rate;


	internal static string we_start_in;

	internal static string seconds;

	internal static string back;
	internal static string active_after_release;


}

/// <summary>
/// The static members of labels are written through the type name, and the three start-screen Text
/// components through lb; only applyStartLang touches lb, so applyGameLang works even when lb is
/// unset.
/// </summary>
public class xxxx : MonoBehaviour {

	/// <summary>
	/// This must point at a labels component whose three Text fields are set. A missing reference
	/// fails only in applyStartLang, with a NullReferenceException after the lists have already
	/// been refilled.
	/// </summary>
	public labels lb;

	/// <summary>
	/// The unit fields are not touched here, so until applyGameLang has run they are still null.
	/// </summary>
	public void applyStartLang() {
		// This runs before the button texts, so if lb or one of its Text fields is unset the lists
		// are already filled when the NullReferenceException stops the method.
		applyLabels ();
		// Each assignment replaces the Text's whole content with a fixed string that does not
		// depend on _ENV.metric; the tabs only align the values.
		lb.LOGIN_BUTTON.text 	= "ENTRA";
		lb.JOIN_BUTTON.text 	= "REGISTRAZIONE";
		lb.ABOUT_BUTTON.text 	= "INFO";
	}

	/// <summary>
	/// Units are set first, then the trailer and cargo names. Each call to applyLabels replaces the
	/// entries in the static lists.
	/// </summary>
	public void applyGameLang() {
		
		//unit
		applyUnit();

		//labels
		applyLabels ();
	}

	/// <summary>
	/// All six symbols come from one read of _ENV.metric. With metric true the result is km, km/h,
	/// L, T, m3 and L/100KM; otherwise it is mi, mph, GAL, LBS, ft3 and MPG. ok is not set here.
	/// </summary>
	void applyUnit() {
		// Only the symbols change. A value kept in one system and shown with the other set is
		// mislabelled, not converted: 1 T is about 2205 LBS and 1 m3 about 35.3 ft3. L/100KM and
		// MPG also run in opposite directions, so a lower L/100KM figure matches a higher MPG
		// figure.
		if (_ENV.metric == true) {
			labels.dUnit = "km";
			labels.sUnit = "km/h";
			labels.lUnit = "L";
			labels.tUnit = "T";
			labels.vUnit = "m3";
			labels.consUnit = "L/100KM";
		} else {
			// This branch runs whenever metric is not true, and it sets the same six fields as the
			// metric branch, so no symbol is left over from an earlier call.
			labels.dUnit = "mi";
			labels.sUnit = "mph";
			labels.lUnit = "GAL";
			labels.tUnit = "LBS";
			labels.vUnit = "ft3";
			labels.consUnit = "MPG";
		}
	}

	/// <summary>
	/// Adds 6 trailer types and the cargo names to the static lists. The lists are cleared
	/// first, so after any call they hold exactly one copy of each name.
	/// </summary>
	void applyLabels() {
		// Without these two calls, applyStartLang followed by applyGameLang would run the adds
		// twice and leave 12 trailers and 234 cargos, with every name appearing twice.
		labels._trailers.Clear ();
		labels._cargos.Clear ();

		// Trailers are appended in a fixed order, so Frigo sits at index 0 and Platform at index
		// 5; inserting or reordering entries shifts the index of every later name. Every entry
		// here and below passes the same second argument to Translate.
		labels._trailers.Add (new Translate ("Frigo", "aaaaa"));
		labels._trailers.Add (new Translate ("Isothermal", "aaaaa"));
		labels._trailers.Add (new Translate ("Tarpaulin", "aaaaa"));
		labels._trailers.Add (new Translate ("Tank", "aaaaa"));
		labels._trailers.Add (new Translate ("Silo", "aaaaa"));
		labels._trailers.Add (new Translate ("Platform", "aaaaa"));

		// There are 117 cargo names, from Aluminum at index 0 to Yogurt at index 116. Each Add
		// appends, so a name inserted mid-list moves every later name up by one index.
		labels._cargos.Add (new Translate ("Aluminum", "aaaaa"));
		labels._cargos.Add (new Translate ("Animal Food", "aaaaa"));
		labels._cargos.Add (new Translate ("Apples", "aaaaa"));
		labels._cargos.Add (new Translate ("Apricots", "aaaaa"));
		labels._cargos.Add (new Translate ("Auto Batteries", "aaaaa"));
		labels._cargos.Add (new Translate ("Auto Parts", "aaaaa"));
		labels._cargos.Add (new Translate ("Bananas", "aaaaa"));
		labels._cargos.Add (new Translate ("Beer", "aaaaa"));
		labels._cargos.Add (new Translate ("Benzine", "aaaaa"));
		labels._cargos.Add (new Translate ("Bicycles", "aaaaa"));
		labels._cargos.Add (new Translate ("Biological waste", "aaaaa"));
		labels._cargos.Add (new Translate ("Boards", "aaaaa"));
		labels._cargos.Add (new Translate ("Boulders", "aaaaa"));
		labels._cargos.Add (new Translate ("Bricks", "aaaaa"));
		labels._cargos.Add (new Translate ("Broccoli", "aaaaa"));
		labels._cargos.Add (new Translate ("Butter", "aaaaa"));
		labels._cargos.Add (new Translate ("Cabbage", "aaaaa"));
		labels._cargos.Add (new Translate ("Cardboard", "aaaaa"));
		labels._cargos.Add (new Translate ("Carrots", "aaaaa"));
		labels._cargos.Add (new Translate ("Cellulose", "aaaaa"));
		labels._cargos.Add (new Translate ("Cement", "aaaaa"));
		labels._cargos.Add (new Translate ("Ceramics", "aaaaa"));
		labels._cargos.Add (new Translate ("Cheese", "aaaaa"));
		labels._cargos.Add (new Translate ("Cherries", "aaaaa"));
		labels._cargos.Add (new Translate ("Chips", "aaaaa"));
		labels._cargos.Add (new Translate ("Chocolate", "aaaaa"));
		labels._cargos.Add (new Translate ("Clothing", "aaaaa"));
		labels._cargos.Add (new Translate ("Coal", "aaaaa"));
		labels._cargos.Add (new Translate ("Cocoa", "aaaaa"));
		labels._cargos.Add (new Translate ("Coffee", "aaaaa"));
		labels._cargos.Add (new Translate ("Cookies", "aaaaa"));
		labels._cargos.Add (new Translate ("Corn", "aaaaa"));
		labels._cargos.Add (new Translate ("Cosmetics", "aaaaa"));
		labels._cargos.Add (new Translate ("Cranberries", "aaaaa"));
		labels._cargos.Add (new Translate ("Cucumbers", "aaaaa"));
		labels._cargos.Add (new Translate ("Detergent", "aaaaa"));
		labels._cargos.Add (new Translate ("Diesel", "aaaaa"));
		labels._cargos.Add (new Translate ("Dishes", "aaaaa"));
		labels._cargos.Add (new Translate ("Eggs", "aaaaa"));
		labels._cargos.Add (new Translate ("Fish", "aaaaa"));
		labels._cargos.Add (new Translate ("Floor tiles", "aaaaa"));
		labels._cargos.Add (new Translate ("Flour", "aaaaa"));
		labels._cargos.Add (new Translate ("Flowers", "aaaaa"));
		labels._cargos.Add (new Translate ("Foil", "aaaaa"));
		labels._cargos.Add (new Translate ("Footwear", "aaaaa"));
		labels._cargos.Add (new Translate ("Furniture", "aaaaa"));
		labels._cargos.Add (new Translate ("Garlic", "aaaaa"));
		labels._cargos.Add (new Translate ("Glass", "aaaaa"));
		labels._cargos.Add (new Translate ("Granite", "aaaaa"));
		labels._cargos.Add (new Translate ("Grapes", "aaaaa"));
		labels._cargos.Add (new Translate ("Gravel", "aaaaa"));
		labels._cargos.Add (new Translate ("Green peas", "aaaaa"));
		// Cables sits at index 52, between Green peas and Ice Cream, so the list is not
		// alphabetical throughout. A binary search or a sorted merge by name over _cargos would
		// miss entries.
		labels._cargos.Add (new Translate ("Cables", "aaaaa"));
		labels._cargos.Add (new Translate ("Ice Cream", "aaaaa"));
		labels._cargos.Add (new Translate ("Iron", "aaaaa"));
		labels._cargos.Add (new Translate ("Juices", "aaaaa"));
		labels._cargos.Add (new Translate ("Ketchup", "aaaaa"));
		labels._cargos.Add (new Translate ("Kiwi", "aaaaa"));
		labels._cargos.Add (new Translate ("Lemons", "aaaaa"));
		labels._cargos.Add (new Translate ("Light Bulbs", "aaaaa"));
		labels._cargos.Add (new Translate ("Logs", "aaaaa"));
		labels._cargos.Add (new Translate ("Lucerne Hay", "aaaaa"));
		labels._cargos.Add (new Translate ("Marble", "aaaaa"));
		labels._cargos.Add (new Translate ("Mayonnaise", "aaaaa"));
		labels._cargos.Add (new Translate ("Meat", "aaaaa"));
		labels._cargos.Add (new Translate ("Milk", "aaaaa"));
		labels._cargos.Add (new Translate ("Mushrooms", "aaaaa"));
		labels._cargos.Add (new Translate ("Mustard", "aaaaa"));
		labels._cargos.Add (new Translate ("Nails", "aaaaa"));
		labels._cargos.Add (new Translate ("Oat", "aaaaa"));
		labels._cargos.Add (new Translate ("Oil", "aaaaa"));
		labels._cargos.Add (new Translate ("Oilseed", "aaaaa"));
		labels._cargos.Add (new Translate ("Olive", "aaaaa"));
		labels._cargos.Add (new Translate ("Onion", "aaaaa"));
		labels._cargos.Add (new Translate ("Oranges", "aaaaa"));
		labels._cargos.Add (new Translate ("Ornamental Trees", "aaaaa"));
		labels._cargos.Add (new Translate ("Packages", "aaaaa"));
		labels._cargos.Add (new Translate ("Paint", "aaaaa"));
		labels._cargos.Add (new Translate ("Pallets", "aaaaa"));
		labels._cargos.Add (new Translate ("Paper", "aaaaa"));
		labels._cargos.Add (new Translate ("Parquet", "aaaaa"));
		labels._cargos.Add (new Translate ("Pasta", "aaaaa"));
		labels._cargos.Add (new Translate ("Peaches", "aaaaa"));
		labels._cargos.Add (new Translate ("Peanuts", "aaaaa"));
		labels._cargos.Add (new Translate ("Pepper", "aaaaa"));
		labels._cargos.Add (new Translate ("Petroleum refuse", "aaaaa"));
		labels._cargos.Add (new Translate ("Pineapple", "aaaaa"));
		labels._cargos.Add (new Translate ("Plums", "aaaaa"));
		labels._cargos.Add (new Translate ("Plywood", "aaaaa"));
		labels._cargos.Add (new Translate ("Potatoes", "aaaaa"));
		labels._cargos.Add (new Translate ("Processed Meats", "aaaaa"));
		labels._cargos.Add (new Translate ("Raspberry", "aaaaa"));
		labels._cargos.Add (new Translate ("Rims", "aaaaa"));
		labels._cargos.Add (new Translate ("Salad", "aaaaa"));
		labels._cargos.Add (new Translate ("Salad leaves", "aaaaa"));
		labels._cargos.Add (new Translate ("Salt", "aaaaa"));
		labels._cargos.Add (new Translate ("Sand", "aaaaa"));
		labels._cargos.Add (new Translate ("Sawdust", "aaaaa"));
		labels._cargos.Add (new Translate ("Seafood", "aaaaa"));
		labels._cargos.Add (new Translate ("Sour Cherry", "aaaaa"));
		labels._cargos.Add (new Translate ("Strawberries", "aaaaa"));
		labels._cargos.Add (new Translate ("Sugar", "aaaaa"));
		labels._cargos.Add (new Translate ("Sunflower", "aaaaa"));
		labels._cargos.Add (new Translate ("Tangerines", "aaaaa"));
		labels._cargos.Add (new Translate ("Tiles", "aaaaa"));
		labels._cargos.Add (new Translate ("Timber", "aaaaa"));
		labels._cargos.Add (new Translate ("Tires", "aaaaa"));
		labels._cargos.Add (new Translate ("Tomatoes", "aaaaa"));
		labels._cargos.Add (new Translate ("Toys", "aaaaa"));
		labels._cargos.Add (new Translate ("Vinegar", "aaaaa"));
		labels._cargos.Add (new Translate ("Vodka", "aaaaa"));
		labels._cargos.Add (new Translate ("Waste", "aaaaa"));
		labels._cargos.Add (new Translate ("Water", "aaaaa"));
		labels._cargos.Add (new Translate ("Wheat", "aaaaa"));
		labels._cargos.Add (new Translate ("Wine", "aaaaa"));
		labels._cargos.Add (new Translate ("Wood pellets", "aaaaa"));
		// Yogurt is the last entry, index 116, so _cargos.Count is 117 after every call.
		labels._cargos.Add (new Translate ("Yogurt", "aaaaa"));

	}
}
