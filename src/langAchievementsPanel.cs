/*
 * Sets the achievements panel's title and statistic row names from the labels strings when Start
 * runs, with one label per Text and no upper-casing.
 */
using UnityEngine;
using UnityEngine.UI;

public class langAchievementsPanel : MonoBehaviour {
    #region Labels

        public Text
            title,
            total_distance,
            spent_money,
            spent_wages,
            spent_vtp,
            routes,
            tickets,
            crashes;

    #endregion

    void Start()
    {
        title.text = labels.achievements;
        total_distance.text = labels.total_distance;
        spent_money.text = labels.total_spent;
        spent_wages.text = labels.spent_wages;
        spent_vtp.text = labels.spent_vtp;
        routes.text = labels.finished_routes;
        tickets.text = labels.tickets;
        crashes.text = labels.crashes;
    }
}
