/*
 * Renders one leaderboard row for either a user or a partnership part, chosen by a type string,
 * and opens the matching profile popup when pressed. updateUI first hides every rank badge and
 * every type panel, then enables one rank badge and the panel for the type. Part rows hide the
 * avatar and carry an empty username, which OpenProfile uses to tell the two kinds apart.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachLeaderboard : MonoBehaviour {

	public int user_id;
    public int id; //part id

	public Text username;
    public Text partName;
	public Text levelText;
	public Text position;
	public Text moneyText;
	public Text reputationText;
	public Text partTypeText;

	public Image levelSlider;
	public Image avatar;

	public GameObject ownBG;

	public GameObject pos1;
	public GameObject pos2;
	public GameObject pos3;
	public GameObject posMore;

	public GameObject levelType;
	public GameObject moneyType;
	public GameObject reputationType;
	public GameObject partType;



    public void updateUI(Leaderboards lb, string type, int pos){

		//deactivate positions
		pos1.SetActive(false);
		pos2.SetActive(false);
		pos3.SetActive(false);
		posMore.SetActive(false);

		//deactivate leaderboard types
		levelType.SetActive (false);
		moneyType.SetActive (false);
		reputationType.SetActive (false);
		partType.SetActive (false);

		if (lb.user_id == User.me.RUNNING_ID) {
			ownBG.SetActive (true);
		}

		//set the user id
		user_id = lb.user_id;
        id = lb.id;
		
		username.text = lb.username;
        partName.text = lb.name;

		//activate position numbers
		if (pos == 1) {
			pos1.SetActive (true);
		} else if (pos == 2) {
			pos2.SetActive (true);
		} else if (pos == 3) {
			pos3.SetActive (true);
		} else {
			// Ranks 1 to 3 use their own badge; any other rank, including 0 or a negative one, is
			// shown as a number.
			posMore.SetActive (true);
			position.text = pos.ToString ();
		}

		//activate leaderboard type
		if (type == "level") {
			
			avatar.sprite = Sprites.getAvatar(lb.avatar);

			levelType.SetActive (true);
			levelText.text = lb.level;

			// The fill is current_score as a fraction of next_level: 50 out of 200 gives 0.25.
			levelSlider.fillAmount = 1f / lb.next_level * lb.current_score;

		} else if (type == "money") {
			
			avatar.sprite = Sprites.getAvatar(lb.avatar);

			moneyType.SetActive (true);
			moneyText.text = shortNr(lb.money);

		} else if (type == "reputation") {
			
			avatar.sprite = Sprites.getAvatar(lb.avatar);

			reputationType.SetActive (true);
			reputationText.text = lb.reputation.ToString("N0");

        }
        else if (type == "part-current")
        {
            avatar.gameObject.SetActive(false);
			partType.SetActive (true);
			partTypeText.text = shortNr(lb.current_score);

			//if this is our part update
			if(User.me.part_id == id){
				// Highlights the row of the part the current user belongs to, matched by part id
				// rather than user id.
				ownBG.SetActive(true);
			}

		}else if(type == "part-seassons"){

            avatar.gameObject.SetActive(false);
            partType.SetActive (true);
			partTypeText.text = lb.seassons_score.ToString();

			//if this is our part update
			if(User.me.part_id == id){
				ownBG.SetActive(true);
			}

		}


    }



    //shorten the numbers for UI
    private string shortNr(int nr){
        string nr_finish = string.Empty;

        // Below 1000 the number is shown as is; 1500 gives "1.5 K" and 2500000 gives "2.5 M", with
        // N1 using the current culture's separators.
        if(nr < 1000){
            nr_finish = nr.ToString();
        }else if(nr < 1000000){
            float b = nr / 1000f;
            nr_finish = b.ToString("N1")+" K";
        }else{
            nr_finish = (nr / 1000000f).ToString("N1")+" M";
        }
            

        return nr_finish;
    }


	//called by button on leaderboard list
	public	 void OpenProfile(){
        // An empty username marks a partnership part row, so its part id opens the partnership
        // profile instead.
        if (username.text.Length > 0)
        {
            Profile.openProfileID = user_id;
            GameObject.Find("OpenProfile").GetComponent<Ricimi.PopupOpener>().OpenPopup();
        }
        else
        {
            partnership_profile.profile = id;
            GameObject.Find("OpenPartnershipProfile").GetComponent<Ricimi.PopupOpener>().OpenPopup();
        }
	}



}
