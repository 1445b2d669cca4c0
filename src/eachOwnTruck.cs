/*
 * Fills one garage row for a user truck. assignTruck stores the truck, resets the row's position
 * and calls updateUI, which copies the name, distance, plate, rating, trailer and driver pictures
 * onto the UI. While the truck's blocked_finish lies in the future, checkWaitingTime swaps the
 * distance for a countdown and schedules updateUI again one second later, so the row refreshes
 * itself until that time passes. clickDetails hands the stored truck to the garage_trucks panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachOwnTruck : MonoBehaviour
{

    public Text name;
    public Text km;
    public Text detailsButton;
    public Text timeRemaining;
    public Text registerPlate;

    public Image photo;
    public Image photoRect;
    public Image rating;
    public Image trailer;
    public Image driver1;
    public Image driver2;
    Store.UserTruck truck;
    WWW response;

    public void assignTruck(Store.UserTruck truck)
    {
        this.truck = truck;
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        updateUI();
    }
    public void updateUI()
    {
        checkWaitingTime();
        name.text = truck.truck_name;
        // N0 adds thousands separators and rounds to no decimals, so 125430.7 becomes "125,431" in
        // an English culture; the upper-cased distance unit follows.
        km.text = truck.km.ToString("N0") + " " + labels.dUnit.ToUpper();
        photo.sprite = Sprites.getTruck(truck.truck_id);
        registerPlate.text = truck.plate;
        rating.sprite = Sprites.getRating(truck.rating);
        detailsButton.text = labels.details;

        // City trucks (for_city 1) get no trailer picture. Otherwise trailer id 0 uses sprite 0,
        // and any other id is resolved to the type of the matching entry in User.trailers.
        if (truck.for_city == 1)
        {
            trailer.gameObject.SetActive(false);
        }
        else if (truck.trailer_id == 0)
        {
            trailer.sprite = Sprites.getTrailer(0);
        }
        else
        {
            trailer.sprite = Sprites.getTrailer(User.trailers.Find(UserTrailer => UserTrailer.id == truck.trailer_id).type);
        }
        if (truck.for_city == 1)
        {
            driver1.transform.parent.gameObject.SetActive(false);
            driver2.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Driver id 0 marks an empty seat. A filled seat takes the man sprite set when the
            // driver's gender starts with "m" in either case, and the woman set otherwise, indexed
            // by the driver's photo.
            if (truck.driver1 == 0)
            {
                driver1.sprite = Sprites.getManDriver(0);
            }
            else if (User.drivers.Find(Drivers => Drivers.id == truck.driver1).gender.Substring(0, 1).ToLower().Equals("m"))
            {
                driver1.sprite = Sprites.getManDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver1).photo);
            }
            else
            {
                driver1.sprite = Sprites.getWomanDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver1).photo);
            }

            if (truck.driver2 == 0)
            {
                driver2.sprite = Sprites.getManDriver(0);
            }
            else if (User.drivers.Find(Drivers => Drivers.id == truck.driver2).gender.Substring(0, 1).ToLower().Equals("m"))
            {
                driver2.sprite = Sprites.getManDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver2).photo);
            }
            else
            {
                driver2.sprite = Sprites.getWomanDriver(User.drivers.Find(Drivers => Drivers.id == truck.driver2).photo);
            }
        }
    }
    public void clickDetails()
    {
        FindObjectOfType<Tutorial>().tutorialCheck();
        FindObjectOfType<garage_trucks>().printTruckDetails(truck);
    }
    void checkWaitingTime()
    {
        if (truck.blocked_finish > _GLOBAL.getTime())
        {
            // The delayed call re-enters updateUI, which runs this check again, giving a
            // one-second countdown that stops once blocked_finish is reached.
            this.Invoke("updateUI", 1f);
            km.gameObject.SetActive(false);
            timeRemaining.gameObject.SetActive(true);
            timeRemaining.text = _GLOBAL.getTimeFormat(_GLOBAL.intToTime(truck.blocked_finish));
        }
        else
        {
            km.gameObject.SetActive(true);
            timeRemaining.gameObject.SetActive(false);
        }
    }
}
