/*
 * Refreshes a clock-point purchase panel once per second from the current user's clock count, and
 * passes purchases on to the scene's HeaderUI. There are two offers: a single point, or enough
 * points to reach ten. Each offer is greyed out and its button hidden when it cannot apply. The
 * countdown to the next point comes from HeaderUI's static nextClockPoint.
 */
using UnityEngine;
using Store;
using UnityEngine.UI;

public class ClockPointsPanel : MonoBehaviour
{
    public GameObject buttonOne;
    public GameObject buttonMany;

    public Image imageClockOne;
    public Image imageDiamondsOne;
    public Image imageClockMany;
    public Image imageDiamondsMany;

    public Text titleText;
    public Text textClockOne;
    public Text textClockMany;
    public Text textDiamondsOne;
    public Text textDiamondsMany;

    public Text nextClockAfter;

    HeaderUI header;
    
    public void updateUI()
    {
        titleText.text = labels.clock_points;

        if (User.me.clock >= 10)
        {
            buttonOne.SetActive(false);
            textClockOne.text = "- - " + labels.clock;
            textDiamondsOne.text = "- -";
            imageClockOne.color = Color.gray;
            imageDiamondsOne.color = Color.gray;
        }
        // The many offer shuts off already at 9, since at 9 topping up to ten would buy just one
        // point, the same as the single offer.
        if(User.me.clock >= 9)
        {
            buttonMany.SetActive(false);
            textClockMany.text = "- - " + labels.clock;
            textDiamondsMany.text = "- -";
            imageClockMany.color = Color.gray;
            imageDiamondsMany.color = Color.gray;
        }
        if (User.me.clock < 10)
        {
            buttonOne.SetActive(true);
            textClockOne.text = "1 " + labels.clock;
            textDiamondsOne.text = "10";
            imageClockOne.color = Color.white;
            imageDiamondsOne.color = Color.red;
        }
        if(User.me.clock < 9)
        {
            buttonMany.SetActive(true);
            // Example: with 3 points the offer reads 7 clocks for 70 diamonds, at ten diamonds per
            // point.
            textClockMany.text = (10 - User.me.clock).ToString() + " " + labels.clocks;
            textDiamondsMany.text = ((10 - User.me.clock) * 10).ToString();
            imageClockMany.color = Color.white;
            imageDiamondsMany.color = Color.red;
        }
        
        if (User.me.clock < 10)
        {
            // nextClockPoint is split into whole sixties and a remainder, and both parts go
            // through _GLOBAL.zero; for 125 this gives i = 2 and a remainder of 5.
            int i = HeaderUI.nextClockPoint / 60;
            nextClockAfter.text = labels.next_clock_point_afer + " " + _GLOBAL.zero(i) + ":" + _GLOBAL.zero(HeaderUI.nextClockPoint - (i*60));
        }
        else
        {
            nextClockAfter.text = labels.full_of_clock_points;
        }
    }

    
    public void buyOneClock()
    {
        // The HeaderUI is found on the first purchase and cached for later calls.
        if(header == null)
        {
            header = FindObjectOfType<HeaderUI>();
        }
        header.buyClockPoints(1);
    }
    
    public void buyManyClocks()
    {
        if (header == null)
        {
            header = FindObjectOfType<HeaderUI>();
        }
        // Buys the gap up to ten, the same count that updateUI shows on the many offer.
        header.buyClockPoints(10 - User.me.clock);
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Runs updateUI at once and then every second, so the panel follows clock changes and the
        // countdown.
        InvokeRepeating("updateUI", 0f, 1f);
    }
}
