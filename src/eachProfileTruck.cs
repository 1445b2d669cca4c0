/*
 * Shows one profile truck: photo and rating sprites looked up from its id and rating, plus its
 * plate.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachProfileTruck : MonoBehaviour {

    public Image photo;
    public Image rating;
    public Text plate;

    public void updateUI(profileTrucks truck){

        photo.sprite = Sprites.getTruck(truck.truck_id);
        rating.sprite = Sprites.getRating(truck.rating);
        plate.text = truck.plate;
    }

}
