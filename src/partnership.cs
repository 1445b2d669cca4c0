/*
 * Runs the five-tab partnership window. Each openTabN shows the highlighted header for its tab and
 * dims the other four, then shows only its own panel. After that it asks that panel's component to
 * load its data: the building and status for tab 1, milestones, members, wildcards or settings for
 * the others. Start hides every panel and opens tab 1. PartMember and PartMemberStore are the
 * serializable shapes JsonUtility fills from a members reply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class partnership : MonoBehaviour {

    public GameObject tab1_active;
    public GameObject tab1_inactive;
    public GameObject tab2_active;
    public GameObject tab2_inactive;
    public GameObject tab3_active;
    public GameObject tab3_inactive;
    public GameObject tab4_active;
    public GameObject tab4_inactive;
    public GameObject tab5_active;
    public GameObject tab5_inactive;

    public GameObject TAB1;
    public GameObject TAB2;
    public GameObject TAB3;
    public GameObject TAB4;
    public GameObject TAB5;

    public partnership_first first;
    public partnership_status status;
    public partnership_members members;
    public partnership_settings settings;
    public partnership_seasson seasson;
    public partnership_wildcards wildcards;
    
    /// <summary>
    /// A single static instance, shared by every user of partnership.member rather than held per
    /// window.
    /// </summary>
    public static PartMember member = new PartMember();

    // Use this for initialization
    void Start()
    {
        // All panels are hidden first so that only the one openTab1 enables ends up visible.
        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);
        openTab1();
    }

    public void openTab1()
    {
        tab1_active.SetActive(true);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(false);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(true);

        TAB1.SetActive(true);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);
        // Restarts the building panel so it re-reads building state before the status request goes
        // out.
        first.Start();
        status.getStatus();
    }

    public void openTab2()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(true);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(false);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(true);

        TAB1.SetActive(false);
        TAB2.SetActive(true);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(false);

        // Each tab reloads from the server every time it is opened instead of keeping earlier
        // data.
        seasson.getPartMilestones();

    }

    public void openTab3()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(true);
        tab4_active.SetActive(false);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(false);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(true);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(true);
        TAB4.SetActive(false);
        TAB5.SetActive(false);
        // The members panel has tabs of its own and is reset to its first one.
        members.openTab1();
    }

    public void openTab4()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(true);
        tab5_active.SetActive(false);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(false);
        tab5_inactive.SetActive(true);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(true);
        TAB5.SetActive(false);

        // Loads the wildcard slots shown on this tab.
        wildcards.getWildcards();
    }

    public void openTab5()
    {
        tab1_active.SetActive(false);
        tab2_active.SetActive(false);
        tab3_active.SetActive(false);
        tab4_active.SetActive(false);
        tab5_active.SetActive(true);

        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(true);
        tab3_inactive.SetActive(true);
        tab4_inactive.SetActive(true);
        tab5_inactive.SetActive(false);

        TAB1.SetActive(false);
        TAB2.SetActive(false);
        TAB3.SetActive(false);
        TAB4.SetActive(false);
        TAB5.SetActive(true);
        // Loads the partnership settings when the last tab is opened.
        settings.getPartSettings();
    }
}

[Serializable]
public class PartMember
{
    public int id;
    public int part_id;
    public string part_name;
    public int user_id;
    public string level;
    public string avatar;
    public int current_score;
    public int next_level;
    public string trucks;
    public string username;
    public string permissions;
    public string nickname;
    public int score_contribution;

    public static PartMemberStore storeJson(WWW response)
    {
        // Takes the JSON under data.members and parses it into the wrapper; JsonUtility can only
        // map an object, so the list sits in a members field.
        string jsonData = json.get("data.members", response, "members");
        return JsonUtility.FromJson<PartMemberStore>(jsonData);
    }
}

[Serializable]
public class PartMemberStore
{
    /// <summary>
    /// Starts as an empty list, so a wrapper built without members data still has a usable list.
    /// </summary>
    public List<PartMember> members = new List<PartMember>();
}
