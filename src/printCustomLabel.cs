/*
 * On start, fills each label with the value of the labels field named by lang1 or lang2, read by
 * reflection; an empty name leaves that label as it is.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class printCustomLabel : MonoBehaviour {

	public Text label1;
	public Text label2;
	public String lang1;
	public String lang2;

	private void Start () {
		if (lang1 != String.Empty) {
			label1.text = FindObjectOfType<labels>().GetType().GetField(lang1).GetValue(this).ToString();
		}
		if (lang2 != String.Empty) {
			label2.text = FindObjectOfType<labels>().GetType().GetField(lang2).GetValue(this).ToString();
		}
	}
}
