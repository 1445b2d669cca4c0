using System;
using System.Collections.Generic;
using Store;

/// <summary>
/// Where the game server is, and the world's catalogues and tables (filled when entering a world).
/// </summary>
public static class _ENV {

	public static string SERVER, URL_AUTH, URL_LOGISTICS, URL_MAP;
	public static string URL_PP = "https://pay.example/vtp?user_id=";

	static _ENV() {
		setServer(Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8787/");
	}

	public static void setServer(string baseUrl) {
		SERVER = baseUrl;
		URL_AUTH = SERVER + "auth/";
		URL_LOGISTICS = SERVER + "1/logistics/";
		URL_MAP = SERVER + "1/map/";
	}

	public static bool metric = true;

	public static citiesCollectionStore cities = new citiesCollectionStore { cities = new List<City>() };
	public static buildingsCollectionStore buildings = new buildingsCollectionStore { buildings = new List<Building>() };
	public static trucksCollectionStore trucks = new trucksCollectionStore { trucks = new List<Truck>() };
	public static userTrailersCollectionStore trailers = new userTrailersCollectionStore { trailers = new List<UserTrailer>() };

	public static int DIAMONDS_PER_HOUR = 1;
	public static int DIAMONDS_FOR_PREMIUM_TABLE = 100;
	public static int DIAMONDS_FOR_PREMIUM_SPEED = 100;
	public static int DIAMONDS_FOR_PREMIUM_DRIVERS = 100;
	// labels.tutorial[16]: "Custom register plates cost 25 VTPs"
	public static int DIAMONDS_PER_REGISTRATION = 25;
	public static float TRUCK_SALE_PERCENT = 0.5f;

	// expected minutes per 100 km, and km/h, of a transport
	public static int average_driving_time = 90;
	public static int average_total_time = 120;
	public static int average_speed = 70;

	// by city truck kind (0..2)
	public static float[] city_trucks_weight, city_trucks_volume, city_trucks_speed_avg;
	public static int[] city_trucks_pal;
	public static float[] refuel_tanks_discounts;
	// fragile, dangerous, oversized
	public static int[] licenses_clocks, licenses_price;
	// by rating - 1
	public static int[] rating_clocks, rating_price, truck_vtp;
	// by rating - 2
	public static int[] driver_vtp, mechanic_vtp;
	// by truck rating; service_upgrades by service level - 1
	public static int[] revision_time, revision_mechanics;
	public static float[] service_upgrades;

	// building figures by level - 1
	public static int[] headquarter_levels, garage_levels, dispatcher_levels, service_levels, gas_levels,
		part_levels, warehouse_levels, accountancy_levels, coffee_levels, coffee_friends_levels;
}
