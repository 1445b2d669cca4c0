/*
 * Sets the prompt and button texts of the first quick sign-up popup; the "create new" button opens
 * the next popup, and either button closes this one.
 */
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

public class easy1 : MonoBehaviour
{
    public PopupOpener easy2;
    public Text dialog;
    public Text yes;
    public Text no;

    public void haveAccount()
    {
        Destroy(gameObject);
    }

    public void createNew()
    {
        easy2.OpenPopup();
        Destroy(gameObject);
    }

    void Start()
    {
        dialog.text = labels.easyStep1;
        yes.text = labels.yes_i_have_acc;
        no.text = labels.no_i_dont_have;

        GetComponent<RectTransform>().sizeDelta = new Vector2(2800f, 0f);
    }
}
