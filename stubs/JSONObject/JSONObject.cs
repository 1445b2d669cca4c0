// Stand-in for the JSONObject kit: parses JSON text and prints fields back as compact JSON, handed on to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	private readonly JToken token;

	private JSONObject(JToken token) { this.token = token; }

	// Any JSON text: object, array, quoted string, number; dates and decimals are kept as written.
	public JSONObject(string text)
	{
		var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };
		token = JToken.ReadFrom(reader);
	}

	// null when the field is missing or this is not an object
	public JSONObject GetField(string name)
	{
		JToken field = (token as JObject)?[name];
		return field == null ? null : new JSONObject(field);
	}

	public string Print() { return token.ToString(Formatting.None); }
}
