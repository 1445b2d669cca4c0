/*
 * Fetches the player's achievement statistics from the logistics server and shows them as seven
 * progress rows. Start calls getAchievements, which shows the spinner, sends the request and polls
 * getAchievementsWait every 0.01 s. When the request completes, the poller stops itself and hides
 * the spinner. It retries the global HTTP error up to _GLOBAL.HTTPERRORTRIES times, and on a
 * success status it hands the achievements object to printAchievements. Each row reads current,
 * next and level from its own sub-object of that object.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Shown while a fetch is outstanding and hidden by the poller once the request completes.
    /// </summary>
    public GameObject spinner;
    /// <summary>
    /// Each row holds a progress image plus value and level texts; printAchievements maps the
    /// fields to response keys, e.g. distance to total_km and money_spent to total_spent.
    /// </summary>
    public eachAchievement distance;
    public eachAchievement routes;
    public eachAchievement tickets;
    public eachAchievement crashes;
    public eachAchievement money_spent;
    public eachAchievement wages_spent;
    public eachAchievement vtp_spent;

    #region public methods
    /// <summary>
    /// Expects the text of an object with total_km, total_routes, tickets, crashes, total_spent,
    /// total_wages and total_vtp entries, each holding current, next and level. The sections run in
    /// this order and reuse the root variable, so a parse exception in one section leaves the later
    /// rows unchanged.
    /// </summary>
    public void printAchievements(string achievements)
    {
        // The extracted fragment is wrapped in braces again so the following json.get calls can
        // query it as an object.
        string root = "{" + json.get("total_km", achievements, string.Empty) + "}";
        // The bar fill is current divided by next: current 250 and next 1000 give 0.25.
        distance.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));        
        if (_ENV.metric)
        {
            // Metric mode shows whole kilometres with group separators from the N0 format, e.g.
            // 12500 becomes 12,500 in an English culture.
            distance.value.text =
                                    int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                    " / " +
                                    int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        }
        else
        {                         
            // Imperial mode multiplies by 0.621 miles per kilometre before formatting: 1000 km
            // shows as 621, and N0 rounds away any fraction.
            distance.value.text =
                (int.Parse(json.get("current", root, string.Empty)) * 0.621f).ToString("N0") +
                " / " +
                (int.Parse(json.get("next", root, string.Empty)) * 0.621f).ToString("N0");

        }
        // The level is shown as the raw text from the response, not parsed.
        distance.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("total_routes", achievements, string.Empty) + "}";
        routes.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        routes.value.text =
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        routes.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("tickets", achievements, string.Empty) + "}";
        tickets.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        tickets.value.text =
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        tickets.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("crashes", achievements, string.Empty) + "}";
        crashes.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        crashes.value.text =
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        crashes.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("total_spent", achievements, string.Empty) + "}";
        money_spent.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        money_spent.value.text =   
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        money_spent.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("total_wages", achievements, string.Empty) + "}";
        wages_spent.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        wages_spent.value.text =
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        wages_spent.level.text = json.get("level", root, string.Empty);

        root = "{" + json.get("total_vtp", achievements, string.Empty) + "}";
        vtp_spent.progress.fillAmount = float.Parse(json.get("current", root, string.Empty)) / float.Parse(json.get("next", root, string.Empty));
        vtp_spent.value.text =
                                        int.Parse(json.get("current", root, string.Empty)).ToString("N0") +
                                        " / " +
                                        int.Parse(json.get("next", root, string.Empty)).ToString("N0");
        vtp_spent.level.text = json.get("level", root, string.Empty);
    }
    #endregion  

    #region private methods
    void Start()
    {
        getAchievements();
    }    
    /// <summary>
    /// The request being polled; each retry replaces it with a new request.
    /// </summary>
    WWW response;
    /// <summary>
    /// Reset on every new fetch, so each call gets the full retry allowance.
    /// </summary>
    int responseFailed = 0;
    /// <summary>
    /// Public so the list can be refreshed again later. The poller name is built from this method's
    /// name, so renaming either method breaks the link between them.
    /// </summary>
    public void getAchievements()
    {        
        responseFailed = 0;
        spinner.SetActive(true);
        // The last argument is the poller name getAchievementsWait, the same name the poller later
        // passes to _GLOBAL.removeOnlineBlock.
        response = _GLOBAL.online("getAchievements", _ENV.URL_LOGISTICS, null, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    void getAchievementsWait()
    {
        // A request with an empty URL stops polling with no further handling.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        // Completion stops the repeating poll before the result is examined; a retry below starts
        // a new one.
        if (response.isDone) {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            spinner.SetActive(false);
        }

        if (response.isDone && response.error != null)
        {                
            // Only an error equal to _GLOBAL.HTTPERROR is retried. If HTTPERRORTRIES is 3, the
            // fourth such failure falls through to the error message.
            if (response.error == _GLOBAL.HTTPERROR)
            {
                if (responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    responseFailed++;   
                    // The retry resends to the completed request's URL with no form data.
                    response = _GLOBAL.online(response.url, null, string.Empty);
                    InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                    return;
                }
            }
            _GLOBAL.message.printError(response.error, 3.0f);

        }
        else if (response.isDone && response.error == null)
        {
            // A request with no transport error may still carry status error, whose message is
            // shown for 3 seconds; any other status is ignored.
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                printAchievements("{" + json.get("data.achievements", response, string.Empty) + "}");
            }
        }
    }
    #endregion
}
