/*
 * Serializable pair of a text and its trans string, set by the constructor.
 */
using System;

[Serializable]
public class Translate{
	public string text;
	public string trans;
	
	public Translate(string text, string trans)
    {
		this.text = text;
		this.trans = trans;
    }
}
