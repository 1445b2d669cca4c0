/*
 * Loads the list of drivers available for hire from the logistics server into a vertical scroll
 * list. downloadDriversList clears the old rows, shows the spinner and polls every 0.1 s until
 * downloadDriversListWait handles the outcome. On success, printList adds one eachHireDrivers row
 * per driver and then two info rows. eachHireDrivers calls back into showSpinner, clearDriversList
 * and downloadDriversList after a hire, so the list is reloaded from the server.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Reflection;

public class HireDrivers : MonoBehaviour {

    public GameObject eachDriver, nextJobInfo, hireDirectlyInfo;
    public RectTransform parent;
    public GameObject driversList, spinner;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public static int selectedID = 1;

    /// <summary>
    /// Holds every row created by printList, so clearDriversList can destroy them all.
    /// </summary>
    private List<GameObject> drivers_go = new List<GameObject>();





    public void downloadDriversList()
    {
		clearDriversList();

        responseFailed = 0;

        // The request carries an empty form. The polled method name is this method's name plus
        // "Wait", so both names must stay in step.
        response = _GLOBAL.online("getDriversList", _ENV.URL_LOGISTICS, new WWWForm(), MethodBase.GetCurrentMethod().Name + "Wait");

        showSpinner();
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);

    }

    void downloadDriversListWait()
    {
        // An empty URL means nothing was sent, so polling stops and the spinner stays visible.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        else if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            // if is a time out, resend the http request
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                // On a timeout the same URL is resent until HTTPERRORTRIES is reached, and polling
                // restarts because it was cancelled above. The spinner stays visible during the
                // resend.
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                hideSpiner();
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                hideSpiner();
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3f);

            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                hideSpiner();
                printList(response);
            }
        }
    }



    /// <summary>
    /// Rows are stacked 151 units apart to size the scroll content. Four drivers plus two info rows
    /// give 6 × 151 = 906 in height.
    /// </summary>
    public void printList(WWW response)
    {
        Store.driversCollectionStore drivers = Store.Drivers.storeJson(response, "data.drivers");
        GameObject instatiatedObj;
        int height = 151, count = 0;

        foreach (Store.Drivers driver in drivers.drivers)
        {
            instatiatedObj = Instantiate(eachDriver);
            instatiatedObj.transform.parent = parent;
            instatiatedObj.GetComponent<eachHireDrivers>().updateUI(driver);
            instatiatedObj.GetComponent<RectTransform>().localScale = Vector3.one;
            // Every row gets the same local position, 440 on x.
            instatiatedObj.GetComponent<RectTransform>().localPosition = new Vector3(440, 0, 0);
            count += height;
            drivers_go.Add(instatiatedObj);
        }

        instatiatedObj = Instantiate(nextJobInfo);
        instatiatedObj.transform.parent = parent;
        instatiatedObj.GetComponent<RectTransform>().localScale = Vector3.one;
        instatiatedObj.GetComponent<RectTransform>().localPosition = new Vector3(440, 0, 0);
        count += height;
        drivers_go.Add(instatiatedObj);

        instatiatedObj = Instantiate(hireDirectlyInfo);
        instatiatedObj.transform.parent = parent;
        instatiatedObj.GetComponent<RectTransform>().localScale = Vector3.one;
        instatiatedObj.GetComponent<RectTransform>().localPosition = new Vector3(440, 0, 0);
        count += height;
        drivers_go.Add(instatiatedObj);


        // Only the height changes. The width stays as set, and the content is then moved to a
        // fixed position.
        parent.sizeDelta = new Vector2(parent.sizeDelta.x, count);
        parent.localPosition = new Vector3(parent.localScale.x, -5000, parent.localScale.z);
    }

    public void hideSpiner()
    {
        driversList.SetActive(true);
        spinner.SetActive(false);
    }
    public void showSpinner()
    {
        driversList.SetActive(false);
        spinner.SetActive(true);
    }
    public void clearDriversList()
    {
        // An empty list is skipped. Otherwise every row is destroyed and the list is emptied.
        if (drivers_go.Count > 0)
        {
            foreach (GameObject instatiatedObj in drivers_go)
            {
                Destroy(instatiatedObj);
            }
            drivers_go.Clear();
        }
}

}
