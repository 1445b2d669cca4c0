using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Reads values from JSON text by a dotted path such as "data.vtp".
/// </summary>
public class json : MonoBehaviour {

	public static string not_array = "![]";

	public static void print(string field, WWW response){
		print (get (field, response.text));
	}

	public static void print(string field, string response){
		print (get (field, response));
	}

	//Get nested json from response
	public static string get(string field, WWW response, string type = "", bool forceJson = false){
		// On a request error a message is printed, but the response text is still parsed.
		if(response.error != null){
			//there has been an error in our request
			_GLOBAL.message.printError("SERVER ERROR", 3);
		}

		return get (field, response.text, type, forceJson);
	}

	/// <summary>
	/// Each path segment reparses the previous segment's printed text. Any missing key throws and
	/// yields an empty string.
	/// </summary>
	public static string get(string field, string response, string type = "", bool forceJson = false){
		JSONObject j;

		//split field in multiple array, nested json
		string[] rows = field.Split('.');
		string result = string.Empty;

		//for each nested element, we do a JSONObject on last result
		try{
			foreach (string row in rows) {
				j = new JSONObject ((result == string.Empty) ? response : result);
				result = j.GetField (row).Print();

				//array that does not have [] wrapped around string
				if (type == not_array) {
					// With not_array, the first and last character are cut at every level.
					result = result.Substring (1, result.Length - 2);
				}
			}
		}catch(Exception) {
			//field cannot be found, return a default empty string
			return string.Empty;
		}


		//return if we return an object of array
		if (type != string.Empty && type != not_array && !forceJson) {
			// Example: type "chat" with result [1,2] gives {"chat": [1,2]}.
			return "{\"" + type + "\": [" + result.Substring(1, result.Length - 2) + "]}";
		}

		if (forceJson) {
			return "{\"" + type + "\": {" + result.Substring(1, result.Length - 2) + "}}";
		}

		//if we return a simple object
		int output_int = 0;
		// Numbers, booleans and null come back as-is. Any other value loses its surrounding
		// quotes, so "ok" becomes ok.
		if (int.TryParse (result, out output_int)) {
			return result;
		}

		float output_float = 0;
		if (float.TryParse (result, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out output_float)) {
			return result;
		}

		//boolean and null values are not quoted
		if (result == "true" || result == "false" || result == "null") {
			return result;
		}

		//we return a string, trim "" from it
		return result.Substring (1, result.Length - 2);

	}

}
