/*
 * Sets the premium panel's captions from labels once in Start. The feature list entries keep their
 * case, while the table header, the truck type buttons and the exchange button are upper-cased.
 */
using UnityEngine;
using UnityEngine.UI;

public class langPremiumPanel : MonoBehaviour {

	public Text buy_button, premium_table, change_headquarter, exchange_money, increase_legal_speed, auto_switch_drivers,
	fast_sleep_drivers, direct_hire, buy_trucks, buy_city_truck, buy_long_haul_truck, cheaper_via_paypal,
	exchange_money_button, exchange_money_text;

	void Start () {
		buy_button.text = labels.buy;
		premium_table.text = labels.premium_table.ToUpper();;
		change_headquarter.text = labels.change_headquarter;
		exchange_money.text = labels.exchange_money;
		increase_legal_speed.text = labels.increase_legal_speed;
		auto_switch_drivers.text = labels.auto_switch_drivers;
		fast_sleep_drivers.text = labels.fast_sleep_driver;
		direct_hire.text = labels.direct_hire;
		buy_trucks.text = labels.buy_trucks;
		// The city and long-haul truck buttons reuse the general city and long_haul labels,
		// upper-cased with the current culture's rules.
		buy_city_truck.text = labels.city.ToUpper();;
		buy_long_haul_truck.text = labels.long_haul.ToUpper();;
		cheaper_via_paypal.text = labels.cheaper_via_paypal;
		exchange_money_button.text = labels.exchange.ToUpper();;
		exchange_money_text.text = labels.exchange_money_text;
	}
}
