/*
 * Serializable record holding status, message, code and data as strings, all four set together by
 * its one constructor.
 */
using System;

[Serializable]
public class Online{
	public string status;
	public string message;
	public string code;
	public string data;
	
	public Online(string status, string message, string code, string data)
	{
		this.status = status;
		this.message = message;
		this.code = code;
		this.data = data;
	}
}
