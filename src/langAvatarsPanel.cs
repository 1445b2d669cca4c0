/*
 * When Start runs, writes the upper-cased avatar category names (males, females, specials,
 * premium) into both the active and inactive Text of each of the four tabs, so a tab shows the
 * same caption in either state.
 */
using UnityEngine;
using UnityEngine.UI;

public class langAvatarsPanel : MonoBehaviour {
    #region Labels

        public Text tab1_inactive, tab1_active, tab2_inactive, tab2_active, tab3_inactive,
        tab3_active, tab4_inactive, tab4_active, no_special_avatars;

    #endregion

    void Start ()
    {
        tab1_inactive.text = tab1_active.text = labels.males.ToUpper();
        tab2_inactive.text = tab2_active.text = labels.females.ToUpper();
        tab3_inactive.text = tab3_active.text = labels.specials.ToUpper();
        tab4_inactive.text = tab4_active.text = labels.premium.ToUpper();
    }

}
