/*
 * Fills a list with one selectable avatar item per male or female sprite and switches between the
 * two sets with two tabs. Opening either tab swaps the tab graphics, destroys the items made
 * before and creates the new set, so items do not pile up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class avatars : MonoBehaviour
{
    public GameObject tab1_active;
    public GameObject tab1_inactive;
    public GameObject tab2_active;
    public GameObject tab2_inactive;

    public GameObject TAB1;
    public GameObject TAB2;

    public RectTransform parent;
    public GameObject prefab;
    /// <summary>
    /// Every spawned item is kept here so clearAll can destroy them.
    /// </summary>
    List<GameObject> go = new List<GameObject>();

    #region private methods
    void getMales()
    {                    
        Sprites spr = FindObjectOfType<Sprites>();                   
        // The loop starts at 1, so the sprite at index 0 gets no item: five men sprites give items
        // m1 to m4.
        for (int i = 1; i < spr.menAvatars.Length; i++)
        {
            GameObject g = Instantiate(prefab);
            g.transform.parent = parent;
            g.GetComponent<eachAvatar>().updateUI("m" + i);
            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // to keep each item at prefab size.
            g.GetComponent<RectTransform>().localScale = Vector3.one;
            go.Add(g);
        }
    }
    void getFemales()
    {           
        Sprites spr = FindObjectOfType<Sprites>();
        for (int i = 1; i < spr.womenAvatars.Length; i++)
        {
            GameObject g = Instantiate(prefab);
            g.transform.parent = parent;
            g.GetComponent<eachAvatar>().updateUI("f" + i);
            g.GetComponent<RectTransform>().localScale = Vector3.one;
            go.Add(g);
        }
    }
    void clearAll()
    {
        foreach (GameObject g in go)
        {
            Destroy(g);
        }
        // Destroy takes effect at the end of the frame, but the list is emptied at once so the new
        // items go into a fresh list.
        go.Clear();
    }
    #endregion
    #region public methods 
    void Start()
    {
        openTab1();
    }
    public void openTab1()
    {        
        tab1_active.SetActive(true);
        tab2_active.SetActive(false);
        tab1_inactive.SetActive(false);
        tab2_inactive.SetActive(true);
        TAB1.SetActive(true);

        clearAll();
        getMales();
    }
    public void openTab2()
    {        
        tab1_active.SetActive(false);
        tab2_active.SetActive(true);
        tab1_inactive.SetActive(true);
        tab2_inactive.SetActive(false);
        TAB1.SetActive(true);

        clearAll();
        getFemales();
    }
    #endregion
}
