/*
 * Serializable name and value pair of strings, both set by its constructor.
 */
using System;

[Serializable]
public class postArray{
	public string name;
	public string value;
	
	public postArray(string name, string value)
    {
		this.name = name;
		this.value = value;
    }
}
