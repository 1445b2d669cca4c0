/*
 * Sets the leaderboard panel's tab, subtab and paging captions from labels once in Start. Each tab
 * and subtab has an active and an inactive Text that receive the same upper-cased string, so both
 * states of a tab read alike.
 */
using UnityEngine;
using UnityEngine.UI;

public class langLeaderboardPanel : MonoBehaviour {

	public Text tab1_inactive, tab1_active, tab2_inactive, tab2_active, tab3_inactive, tab3_active, tab4_inactive, tab4_active,
	subtab4_inactive, subtab4_active, tab5_inactive, tab5_active, subtab5_inactive, subtab5_active, backward, forward;

	void Start () {
		tab1_inactive.text = tab1_active.text = labels.levels.ToUpper();;
		tab2_inactive.text = tab2_active.text = labels.money.ToUpper();;
		tab3_inactive.text = tab3_active.text = labels.reputation.ToUpper();;
		tab4_inactive.text = tab4_active.text = labels.partnerships.ToUpper();;
		tab5_inactive.text = tab5_active.text = labels.partnerships.ToUpper();;
		subtab4_inactive.text = subtab4_active.text = labels.current_season.ToUpper();;
		subtab5_inactive.text = subtab5_active.text = labels.seasons.ToUpper();;
		backward.text = labels.forward;
		forward.text = labels.backward;
	}
}
