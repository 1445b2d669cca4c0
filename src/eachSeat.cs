/*
 * Animates one seat slot: a seat and an avatar slide between a from position and a to position
 * along one axis, while a coin icon scales and fades. updateSeat fills the slot and emptySeat
 * clears it. openSeat moves both to their to positions. closeSeat runs half a second later, hides
 * the avatar, sends both back and makes the coins grow to scale 2 while fading out. Update eases
 * the current values toward those targets only while the seat is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachSeat : MonoBehaviour {

    public RectTransform seat;
    public RectTransform avatar;
    public RectTransform coins;
    public CanvasGroup coins_group;
    public Image avatarPhoto; 
    public Text name;

    public int level_need;

    public int seat_pos_from;
    public int avatar_pos_from;
    public int seat_pos_to;
    public int avatar_pos_to;
    public int other_axle;
    public bool axle_Y;

	public bool used;

    private float temp_seat;
    private float temp_avatar;
    private float temp_coin_scale;
    private float temp_coin_opacity;

    private float seat_pos;
    private float avatar_pos;

    public float coin_scale = 0.60f;
    public float coin_opacity = 1f;

    private float start_coin_scale;
    private float start_coin_opacity;

    void Awake()
    {
        // Keeps the inspector values so updateSeat can restore the coin targets after closeSeat
        // has changed them.
        start_coin_scale = coin_scale;
        start_coin_opacity = coin_opacity;
    }

    public void updateSeat(Store.Seat seat){
        used = true;
        name.text = seat.visitor_name;
        avatar.gameObject.SetActive(true);
        avatarPhoto.sprite = Sprites.getAvatar(seat.visitor_avatar);
        coins_group.alpha = 1f;
        coin_scale = start_coin_scale;
        coin_opacity = start_coin_opacity;
    }

    public void emptySeat(){
        used = false;
        name.text = string.Empty;
        avatar.gameObject.SetActive(false);
        coins_group.alpha = 0f;
    }

    public void openSeat()
    {
        if (!used)
            return;

        seat_pos = seat_pos_to;
        avatar_pos = avatar_pos_to;

        Invoke("closeSeat", 0.5f);
    }

    public void closeSeat()
    {
        avatar.gameObject.SetActive(false);
        seat_pos = seat_pos_from;
        avatar_pos = avatar_pos_from;

        coin_scale = 2f;
        coin_opacity = 0f;
    }

	void Update()
	{
        if (!used)
            return;
        
        // Each frame covers 6 × deltaTime of the remaining gap, about a tenth at 60 frames per
        // second. The temp values start at 0, so a new seat first slides in from 0.
        temp_seat = Mathf.Lerp(temp_seat, seat_pos, 6f*Time.deltaTime);
        temp_avatar = Mathf.Lerp(temp_avatar, avatar_pos, 6f*Time.deltaTime);
        temp_coin_scale = Mathf.Lerp(temp_coin_scale, coin_scale, 6f * Time.deltaTime);
        temp_coin_opacity = Mathf.Lerp(temp_coin_opacity, coin_opacity, 6f * Time.deltaTime);

        // With axle_Y false, the animated value is Y and other_axle fixes X; with it true, the
        // roles swap.
        if (!axle_Y){
            seat.anchoredPosition = new Vector2(other_axle, temp_seat);
            avatar.anchoredPosition = new Vector2(other_axle, temp_avatar);
        }
        else
        {
            seat.anchoredPosition = new Vector2(temp_seat, other_axle);
            avatar.anchoredPosition = new Vector2(temp_avatar, other_axle);
        }

        coins.localScale = new Vector2(temp_coin_scale, temp_coin_scale);
        coins_group.alpha = temp_coin_opacity;
	}

    void Start()
    {
        seat_pos = seat_pos_from;
        avatar_pos = avatar_pos_from;

        // Seats above the level of the coffee house (building type 10) are dimmed to 60%.
        if (User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 10).level < level_need)
            GetComponent<CanvasGroup>().alpha = 0.6f;
        else
            GetComponent<CanvasGroup>().alpha = 1f;
    }
}
