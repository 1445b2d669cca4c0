/*
 * Drives one wildcard card slot in the partnership wildcard screen. updateUI stores the slot's
 * values and picks which of three controls to show (add cards, activate, or a countdown),
 * depending on how many cards are in and whether a finish time is pending. addCards and
 * activateWildcard post the wildcard id to the server and then poll a matching Wait method until
 * the response arrives. That method updates the UI from the JSON reply. The player's card total is
 * static on partnership_wildcards and shared with the other slots, so a successful add refreshes
 * the price on all three.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class eachWildcard : MonoBehaviour {

    public Text cardsText;
    public Text gainText;

    public Text priceText;
    public Text timeWaitingText;

    public int investedCards;

    public int duration;
    public int cardsNeeded;

    public GameObject addButton;
    public GameObject activeButton;
    public GameObject waitTime;

    public partnership_wildcards main;

    private int wildcard = 0;
    private int price = 0;
    private int finishTime = 0;
    private int xp = 0;
    /// <summary>
    /// invested holds either a card count or, once the wildcard has been activated, a finish time;
    /// updateUI tells the two apart by the 1000 threshold.
    /// </summary>
    private int invested = 0;

    private WWW response;
    private WWWForm postData;
    /// <summary>
    /// Counts retries of addCards after an HTTP error; it is reset to zero at the start of each new
    /// request.
    /// </summary>
    private int responseFailed = 0;
    
    public void updateUI(int wildcardID,int _invested,int xp,int duration,int price)
    {
        this.wildcard = wildcardID;
        this.price = price;
        this.xp = xp;
        this.duration = duration;
        this.invested = _invested;
        
        // Duration is in seconds and uses integer division, so 7200 shows as "2H" and 5400 as
        // "1H".
        gainText.text=xp+"% - "+duration/3600+"H";

        addButton.SetActive(false);
        activeButton.SetActive(false);
        waitTime.SetActive(false);

        // Values below 1000 are taken as a card count; anything larger is read as a time on the
        // _GLOBAL.getTime() scale.
        if (invested<1000)
            cardsText.text=invested+" / "+price;
        else
        {
            if (invested<_GLOBAL.getTime())
            {
                // An expired finish time drops back to zero cards, so the slot offers adding cards
                // again.
                invested = 0;
            }
            cardsText.text = "0 / " + price;
        }

        // Branch order matters: with price 100, invested 40 shows the add button; a future finish
        // time shows the countdown; a past one was already zeroed above.
        if (invested < price)
        {
            updatePrice();
            addButton.SetActive(true);
        }
        else if (invested >= _GLOBAL.getTime())
        {
            finishTime = invested;
            timeWaitingText.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(finishTime));
            // Each second checkWaitingTime calls updateUI again with the stored finish time, so
            // this chain repeats until that time has passed.
            Invoke("checkWaitingTime", 1);
            waitTime.SetActive(true);
        }
        else if (User.me.part_perms.Contains("w"))
        {
            activeButton.SetActive(true);
        }
    }

    private void checkWaitingTime()
    {
        updateUI(this.wildcard, this.finishTime, this.xp, this.duration, this.price);
    }

    public void addCards()
    {
        postData = new WWWForm();
        postData.AddField("wildcard", this.wildcard);
        this.responseFailed = 0;
        // The fourth argument names the polling method that _GLOBAL.online is given; the polling
        // method is started right after.
        response = _GLOBAL.online("addCards", _ENV.URL_LOGISTICS, postData, nameof(addCards) + "Wait");
        InvokeRepeating(nameof(addCards) + "Wait", 0.01f, 0.01f);
        GameObject.FindObjectOfType<messages>().startWaiting();
    }

    private void addCardsWait()
    {
        // An empty URL means no request is under way, so polling stops without touching the UI.
        if (response.url == string.Empty)
        {
            CancelInvoke(nameof(addCardsWait));
            return;
        }
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(nameof(addCardsWait));
            CancelInvoke(nameof(addCardsWait));
            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null)
        {
            // Only the specific HTTPERROR value is retried, up to HTTPERRORTRIES times, reusing
            // the same URL and form. Polling restarts at a slower 0.1 s interval.
            if (response.error == _GLOBAL.HTTPERROR && this.responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                this.responseFailed = this.responseFailed + 1;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(nameof(addCardsWait), 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.printError(response.error, 3);
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                // owncards becomes the shared card total, so all three slots recompute their price
                // before this slot redraws with its new card count.
                partnership_wildcards.yourCards = int.Parse(json.get("data.owncards", response, string.Empty));
                this.main.yourCardsText.text = partnership_wildcards.yourCards.ToString();
                this.main.wld1.updatePrice();
                this.main.wld2.updatePrice();
                this.main.wld3.updatePrice();
                updateUI(this.wildcard, int.Parse(json.get("data.cards", response, string.Empty)), this.xp, this.duration, this.price);
            }
        }
    }

    public void updatePrice()
    {
        // Shows whichever is smaller, the cards still needed or the cards owned: price 100,
        // invested 40 and 25 owned shows 25.
        if (this.price-this.invested<partnership_wildcards.yourCards)
            priceText.text = (this.price-this.invested)+"";
        else
            priceText.text = partnership_wildcards.yourCards + "";
    }

    public void activateWildcard()
    {
        postData = new WWWForm();
        postData.AddField("wildcard", this.wildcard);
        this.responseFailed = 0;
        response = _GLOBAL.online("activeWildcard", _ENV.URL_LOGISTICS, postData, nameof(activateWildcard) + "Wait");
        InvokeRepeating(nameof(activateWildcard) + "Wait", 0.01f, 0.01f);
        GameObject.FindObjectOfType<messages>().startWaiting();
    }

    private void activateWildcardWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(nameof(activateWildcardWait));
            return;
        }
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(nameof(activateWildcardWait));
            CancelInvoke(nameof(activateWildcardWait));
            GameObject.FindObjectOfType<messages>().stopWaiting();
        }

        if (response.isDone && response.error != null)
        {
            _GLOBAL.message.printError(response.error, 3);
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                // data.time is passed as invested, so a finish time in the future sends updateUI
                // into the countdown branch.
                updateUI(this.wildcard, int.Parse(json.get("data.time", response, string.Empty)), this.xp, this.duration, this.price);
            }
        }
    }

}
