/*
 * Sets the transaction history panel's title from labels, upper-cased, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class langMoneyTransactions : MonoBehaviour {

	public Text title;

	void Start () {
		title.text = labels.history_transactions.ToUpper();;
	}
}
