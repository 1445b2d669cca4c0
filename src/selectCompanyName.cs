/*
 * Checks a chosen company name with the server and, when it is accepted, stores it and switches
 * from the name panel to the city panel. checkCompanyName sends the form and polls
 * checkCompanyNameWait every 0.1 seconds through the shared response field, swapping the button
 * for a spinner until a result arrives.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class selectCompanyName : MonoBehaviour {

	public static string companyName;
	public InputField name;

	public GameObject button;
    public GameObject spinner;
    public GameObject rootName;
    public GameObject rootCity;
    private bool postDataRetried;
    private WWW response;
    /// <summary>
    /// Kept in a field so a retry can send the same form again.
    /// </summary>
    private WWWForm postData;
    /// <summary>
    /// Counts retries for one check; reset to 0 on each new check.
    /// </summary>
    private int responseFailed;

    public void Start () {
		this.button.SetActive (true);
        this.spinner.SetActive(false);
	}

	public void checkCompanyName(){
        this.postData = new WWWForm ();
        this.postData.AddField ("company_name", this.name.text);
        this.responseFailed = 0;
        this.response = _GLOBAL.online("checkCompanyName", _ENV.URL_LOGISTICS, this.postData, MethodInfo.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodInfo.GetCurrentMethod().Name + "Wait", .1f, .1f); 
        this.button.SetActive (false);
        this.spinner.SetActive(true);
    }
    private void checkCompanyNameWait()
    {
        if (this.response.url == string.Empty) // no web call was made
        {
            CancelInvoke(MethodInfo.GetCurrentMethod().Name);
            this.button.SetActive(true);
            this.spinner.SetActive(false);
        }
        else
        {
            if (this.response.isDone)
            {
                CancelInvoke(MethodInfo.GetCurrentMethod().Name);
            }

            if (this.response.isDone && this.response.error != null)
            {

                // Only the error equal to _GLOBAL.HTTPERROR is retried, up to
                // _GLOBAL.HTTPERRORTRIES times; restarting the polling here undoes the
                // CancelInvoke above.
                if (this.response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    this.responseFailed++;
                    this.response = _GLOBAL.online(this.response.url, this.postData);
                    this.InvokeRepeating(MethodInfo.GetCurrentMethod().Name, .1f, .1f);
                }
                else
                {
                    // print error and return
                    _GLOBAL.message.printError(this.response.error, 3f);
                    // Other errors are shown, and UI_hideSpinner is called on the SelectCityPanel
                    // found in the scene.
                    GameObject.FindObjectOfType<SelectCityPanel>().UI_hideSpinner();
                }
            }
            else if (this.response.isDone && this.response.error == null)
            {

                if (json.get("status", this.response) == "error")
                {
                    _GLOBAL.message.printError(json.get("message", this.response), 3f);
                    this.button.SetActive(true);
                    this.spinner.SetActive(false);
                }
                else if (json.get("status", this.response) == "success")
                {
                    this.saveCompanyName();
                }
            }

        }
    }

    public void saveCompanyName() {
        // companyName is static, so other code reads the accepted name without a reference to this
        // component; SelectCityPanel must sit on this same GameObject for GetComponent to find it.
        companyName = this.name.text;
        this.GetComponent<SelectCityPanel>().printAllCountries();
        this.rootName.SetActive(false);
        this.rootCity.SetActive(true);
    }

}
