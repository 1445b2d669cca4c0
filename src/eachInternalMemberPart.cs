/*
 * Fills one row of the partnership member list: a rank badge, profile data, score contribution and
 * three permission labels. Each flag found in member.permissions colors its label black, and a
 * missing flag colors it gray. The edit button is hidden unless the viewing user's part_perms
 * contains "m", and editing hands the stored member to partnership_members.
 */
using UnityEngine;
using UnityEngine.UI;
using Ricimi;

public class eachInternalMemberPart : MonoBehaviour {
    public GameObject pos1;
    public GameObject pos2;
    public GameObject pos3;
    public GameObject posMore;
    public GameObject editButton;

    public Text posText;
    public Text name;
    public Text nickname;
    public Text level;
    public Text trucks;
    public Text exp;
    public Text permMembers;
    public Text permWildcards;
    public Text permSettings;
    public Text edit;
    public Image fill;
    public Image avatar;

    private PartMember member;
    private int user_id;

    public void updateUI(PartMember member, int pos = 0)
    {
        this.member = member;
        // pos 0, the default, leaves the badges as they are; 1 to 3 show their own badge, and any
        // larger position shows posMore with the number, so 7 shows "7".
        if (pos > 0)
        {
            pos1.SetActive(false);
            pos2.SetActive(false);
            pos3.SetActive(false);
            posMore.SetActive(false);

            if (pos == 1)
                pos1.SetActive(true);
            else if (pos == 2)
                pos2.SetActive(true);
            else if (pos == 3)
                pos3.SetActive(true);
            else
            {
                posMore.SetActive(true);
                posText.text = pos.ToString();
            }
        }
        user_id = member.user_id;
        name.text = member.username;
        nickname.text = member.nickname;
        avatar.sprite = Sprites.getAvatar(member.avatar);
        level.text = member.level;
        // Same fraction as the other rows: 30 of 120 points gives 0.25.
        fill.fillAmount = (1f / member.next_level) * member.current_score;
        trucks.text = member.trucks;
        // "N0" adds group separators and drops decimals, so 12345 shows as 12,345 in an English
        // culture.
        exp.text = member.score_contribution.ToString("N0");
        permMembers.text = labels.members;
        permWildcards.text = labels.wildcards;
        permSettings.text = labels.settings;
        edit.text = labels.settings.ToUpper();
        // Each label checks its own flag: "m" for members, "w" for wildcards, "s" for settings.
        if (member.permissions.Contains("m"))
            permMembers.color = Color.black;
        else
            permMembers.color = Color.gray;
        if (member.permissions.Contains("w"))
            permWildcards.color = Color.black;
        else
            permWildcards.color = Color.gray;
        if (member.permissions.Contains("s"))
            permSettings.color = Color.black;
        else
            permSettings.color = Color.gray;

        if (!User.me.part_perms.Contains("m"))
            editButton.SetActive(false);
    }

    public void OpenProfile()
    {
        Profile.openProfileID = user_id;
        GameObject.Find("OpenProfile").GetComponent<PopupOpener>().OpenPopup();
    }

    public void editMember()
    {
        // Uses the first partnership_members found in the scene, and passes the whole stored
        // member rather than only its id.
        FindObjectOfType<partnership_members>().openEditPanel(member);
    }
}
