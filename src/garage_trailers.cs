/*
 * Builds and tears down two lists of trailer rows from one prefab: the company's own trailers,
 * shown 30 per page with previous and next buttons, and the catalog of trailers for sale. Each
 * list keeps the rows it spawned so the matching close method can destroy them. Prev, next and
 * refresh clear the current rows before rebuilding with the current page index.
 */
using System.Collections.Generic;
using UnityEngine;

public class garage_trailers : MonoBehaviour {
	public RectTransform parent;
	public RectTransform buyParent;
	public GameObject eachTrailerPrefab;
	public GameObject buyTrailerPanel;
	public GameObject noTrailers;
	public GameObject prevPage;
	public GameObject nextPage;
	public GameObject arrows;
	int page = 0;
	List<GameObject> trailers_go = new List<GameObject>();
	List<GameObject> buy_trailers_go = new List<GameObject>();
	WWW response;

	public void openTrailersTab(){
		buyTrailerPanel.SetActive (false);
		// Opening the tab always starts again from the first page.
		page = 0;
		arrows.SetActive (true);
		printYourTrailers ();
	}

	public void prev() {
		page -= 1;
		// Page is not bounded here; printYourTrailers hides the prev and next buttons at the ends.
		closeTrailersTab ();
		printYourTrailers ();
	}
	public void next() {
		page += 1;
		closeTrailersTab ();
		printYourTrailers ();
	}

	void printYourTrailers(){
		int perpage = 30;
		GameObject g;
		int startY = 103;
		int currentpos = 0;
		int length = User.company.trailers_list.Count;
		// Caps the end index at this page's last slot and shows next only if trailers remain. For
		// example, with 65 trailers, page 1 ends at 60 with next shown, and page 2 ends at 65 with
		// next hidden.
		if (length > (perpage*page+perpage)) { length = perpage*page+perpage; nextPage.SetActive(true); } else {nextPage.SetActive(false);}
		if (page == 0) {prevPage.SetActive(false); } else {prevPage.SetActive(true);}
		for (int i= perpage * page; i<length; i++){
			g = Instantiate(eachTrailerPrefab) as GameObject;
			g.transform.parent = parent;
			g.GetComponent<eachTrailer>().assignTrailer(User.company.trailers_list[i],"own",0);
			g.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			// Grows by 103 per row to set the content height; it stays 0 on an empty page, which
			// shows noTrailers.
			currentpos += startY;
			trailers_go.Add(g);
		}
		parent.sizeDelta = new Vector2(parent.sizeDelta.x,currentpos);
		parent.localPosition = new Vector3 (140f, -5000f, parent.localScale.z);
		if (currentpos == 0) {noTrailers.SetActive (true); } else {noTrailers.SetActive (false); }
	}

	public void closeTrailersTab(){
		if (trailers_go.Count > 0) {
			foreach(GameObject g in trailers_go) {
				Destroy(g);
			}
			trailers_go.Clear();
		}
	}

	public void openBuyTrailerPanel() {
		// Destroys earlier buy rows so reopening does not duplicate them.
		closeBuyTrailerPanel ();
		buyTrailerPanel.SetActive (true);
		int startY = 188;
		int currentpos = 0;
		GameObject g;
		foreach(var item in _ENV.trailers.trailers){
			g = Instantiate(eachTrailerPrefab) as GameObject;
			g.transform.parent = buyParent;
			g.GetComponent<eachTrailer>().assignTrailer(item,"buy",0);
			g.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			currentpos += startY;
			buy_trailers_go.Add(g);
		}
		buyParent.sizeDelta = new Vector2(buyParent.sizeDelta.x,currentpos);
		buyParent.localPosition = new Vector3 (580f, -5000f, buyParent.localScale.z);
	}

	public void closeBuyTrailerPanel() {
		buyTrailerPanel.SetActive (false);
		if (buy_trailers_go.Count > 0) {
			foreach(GameObject g in buy_trailers_go) {
				Destroy(g);
			}
			buy_trailers_go.Clear();
		}
	}

	public void refreshTrailersList() {
		if (trailers_go.Count > 0) {
			foreach(GameObject g in trailers_go) {
				Destroy(g);
			}
			trailers_go.Clear();
		}
		// Rebuilds the same page, since page is left unchanged.
		printYourTrailers ();
	}
}
