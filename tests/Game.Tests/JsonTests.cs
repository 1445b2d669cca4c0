/*
 * Checks json.get, which reads a dot-separated path out of a JSON reply string and returns the
 * value as text. The third and fourth arguments can wrap that value under a key as a new object.
 */
using Xunit;

public class JsonTests
{
    const string Reply = "{\"status\":\"success\",\"message\":\"Done\",\"data\":{\"vtp\":15,\"cash\":2.5,\"name\":\"Cluj 2\",\"paid\":true,\"note\":null," +
        "\"building\":{\"working_level\":3},\"trucks\":[{\"id\":1},{\"id\":2}],\"user\":{\"id\":7,\"email\":\"a@b.c\"}}}";

    [Fact]
    public void NestedPathGivesPlainNumbersAndUnquotedStrings()
    {
        // Numbers, booleans and null come back as written, strings come back without quotes, and
        // objects come back as their inner text without braces.
        Assert.Equal("success", json.get("status", Reply));
        Assert.Equal("3", json.get("data.building.working_level", Reply));
        Assert.Equal("2.5", json.get("data.cash", Reply));
        Assert.Equal("Cluj 2", json.get("data.name", Reply));
        Assert.Equal("\"id\":7,\"email\":\"a@b.c\"", json.get("data.user", Reply));
        Assert.Equal("true", json.get("data.paid", Reply));
        Assert.Equal("null", json.get("data.note", Reply));
    }

    [Fact]
    public void DecimalsReadTheSameUnderACommaLocale()
    {
        var before = System.Globalization.CultureInfo.CurrentCulture;
        // fr-FR writes decimals with a comma, yet 2.5 still comes back as "2.5".
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
        try { Assert.Equal("2.5", json.get("data.cash", Reply)); }
        finally { System.Globalization.CultureInfo.CurrentCulture = before; }
    }

    [Fact]
    public void MissingFieldOrNoJsonGivesEmpty()
    {
        // A missing key, a path through a number, and input that is not JSON each give an empty
        // string.
        Assert.Equal("", json.get("data.missing", Reply));
        Assert.Equal("", json.get("data.vtp.x", Reply));
        Assert.Equal("", json.get("status", "<update/>"));
    }

    [Fact]
    public void ListWrappedUnderKeyAndForceJson()
    {
        // The third argument wraps the value as {"key": value}; passing true as the fourth keeps
        // an object's braces, so JsonUtility can parse the result.
        Assert.Equal("{\"trucks\": [{\"id\":1},{\"id\":2}]}", json.get("data.trucks", Reply, "trucks"));
        Assert.Equal("{\"user\": {\"id\":7,\"email\":\"a@b.c\"}}", json.get("data.user", Reply, "user", true));
        Assert.Equal("a@b.c", UnityEngine.JsonUtility.FromJson<Store.userStore>(json.get("data.user", Reply, "user", true)).user.email);
    }
}
