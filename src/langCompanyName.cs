/*
 * On Start, sets the company-naming dialog's title and its input field's placeholder from the
 * labels strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class langCompanyName : MonoBehaviour {
    #region Labels

        public Text
            title,
            placeholder;

    #endregion

    void Start()
    {
        title.text          = labels.name_your_company;
        placeholder.text    = labels.company_name;
    }
}
