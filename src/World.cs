/*
 * Deserializes the server's world list: json.get extracts data.worlds.all, and JsonUtility fills
 * World.worlds, whose field name must match the "worlds" key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class World
{
    public List<worldStore> worlds;

    public static World storeJson(WWW response)
    {
        var responseJson = json.get("data.worlds.all", response, "worlds");
        var World = JsonUtility.FromJson<World>(responseJson);
        return World;
    }
}

[System.Serializable]
public class worldStore
{
    public int id;
    public string name;
    public int total_users;
    public int special;
    public string links;
}
