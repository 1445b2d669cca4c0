/*
 * Shows one partnership milestone in one of three states (claimed, claimable or too early) and
 * claims its reward from the server. claimReward shows a spinner, posts the milestone number, and
 * polls claimRewardWait every 0.01 s through InvokeRepeating. On a "success" status the reward
 * named in data.reward is applied to the locally cached user data, the row switches to claimed,
 * and the header is redrawn. Errors equal to _GLOBAL.HTTPERROR are retried up to
 * _GLOBAL.HTTPERRORTRIES times, and any failure brings the claim button back.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class eachMilestone : MonoBehaviour {
    public GameObject claimButton;
    public GameObject claimedButton;
    public GameObject cannotClaim;
    public GameObject spinner;
    public Text claimText;
    public Text milestoneText;
    public Text cannotClaimText;
    public Text claimedText;
    public Image fill;

    private int place;
    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public void updateUI(int place, int exp, float milestone, string claimStatus)
    {
        // place arrives zero based, and the posted milestone is one higher, so the first row posts
        // 1.
        this.place = place+1;
        milestoneText.text = milestone.ToString("N0");
        // Example: exp 2500 toward a milestone of 10000 fills 0.25; Unity clamps fillAmount to the
        // range 0 to 1, so exp past the milestone shows a full bar.
        fill.fillAmount = (1f / milestone) * exp;

        // Everything is hidden first so that at most one state shows; a claimStatus other than
        // "1", "0" or "n" leaves all of them hidden.
        claimButton.SetActive(false);
        claimedButton.SetActive(false);
        cannotClaim.SetActive(false);
        spinner.SetActive(false);

        if (claimStatus.Equals("1"))
        {
            claimedButton.SetActive(true);
            claimedText.text = labels.claimed;
        }
        else if (claimStatus.Equals("0"))
        {
            claimButton.SetActive(true);
            claimText.text = labels.claim;
        }
        else if (claimStatus.Equals("n"))
        {
            cannotClaim.SetActive(true);
            cannotClaimText.text = labels.too_early_member;
        }
    }

    public void claimReward()
    {
        // The spinner replaces the claim button until the request finishes, which keeps the user
        // from claiming twice through the UI.
        spinner.SetActive(true);
        claimButton.SetActive(false);

        postData = new WWWForm();
        postData.AddField("milestone", place);
        responseFailed = 0;

        response = _GLOBAL.online("claimMilestone", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void claimRewardWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone)
        {
            // Once the request is done, polling stops and the spinner hides, whatever the outcome.
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            spinner.SetActive(false);
        }

        if (response.isDone && response.error != null)
        {
            // A retry posts the same form to the stored URL and restarts polling at 0.1 s, because
            // polling was just cancelled above.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                _GLOBAL.message.printError(response.error, 3f);
                // After a final failure the button returns, so the user can claim again.
                claimButton.SetActive(true);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
                // A JSON "error" status also returns the button.
                claimButton.SetActive(true);
            }
            else if (json.get("status", response) == "success")
            {
                // The reward name selects which cached user value changes; the server has already
                // recorded the claim.
                string reward = json.get("data.reward", response);
                
                switch (reward)
                {
                    case "p_drivers":
                        // Premium time counts from now if it has expired, otherwise from the
                        // current end. data.value is in hours, so a value of 24 adds 86400
                        // seconds. The same rule applies to p_table.
                        if (User.me.premium_drivers < _GLOBAL.getTime())
                            User.me.premium_drivers = _GLOBAL.getTime() + int.Parse(json.get("data.value", response)) * 3600;
                        else
                            User.me.premium_drivers = User.me.premium_drivers + int.Parse(json.get("data.value", response)) * 3600;
                        break;
                    case "p_table":
                        if(User.me.premium_table < _GLOBAL.getTime())
                            User.me.premium_table = _GLOBAL.getTime() + int.Parse(json.get("data.value", response)) * 3600;
                        else
                            User.me.premium_table = User.me.premium_table + int.Parse(json.get("data.value", response)) * 3600;
                        break;
                    case "money":
                        // For "money", data.value is added as is, with no unit conversion.
                        User.company.money = User.company.money + int.Parse(json.get("data.value", response));
                        break;
                    case "sleep":
                        // "sleep" sets every driver's energy to 100, and "refill" fills every
                        // truck's tank.
                        foreach (Store.Drivers driver in User.drivers)
                        {
                            driver.energy_left = 100f;
                        }
                        break;
                    case "refill":
                        foreach (Store.UserTruck truck in User.trucks)
                        {
                            truck.fuel_left = truck.tank;
                        }
                        break;
                    case "forward":
                        // "forward" only changes trucks whose route_destination is above 0. Each
                        // loses 250 of route_remaining, and a truck with 250 or less left is set
                        // to 0.1 rather than 0 or below. For example, 600 becomes 350 and 180
                        // becomes 0.1.
                        foreach(Store.UserTruck truck in User.trucks.FindAll(UserTruck => UserTruck.route_destination > 0)) { 
                            if (truck.route_remaining <= 250f)
                            {
                                truck.route_remaining = 0.1f;
                            }
                            else
                            {
                                truck.route_remaining = truck.route_remaining - 250f;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Reward names not listed above still mark the milestone claimed.
                spinner.SetActive(false);
                claimedButton.SetActive(true);
                UI.updateHeader();
            }
        }
    }
}
