/*
 * Picks and enters a world. printWorlds fills the dropdown from the login reply and swaps the
 * panels. enterWorld needs that list and requests getWorld for the chosen entry. On success,
 * enterWorldWait replaces the account, catalogues and tables held in _ENV, sets the server clock
 * and loads the Game scene.
 */
using Newtonsoft.Json;
using Ricimi;
using Store;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class selectServer : MonoBehaviour
{
    public PopupOpener easy1;
    public GameObject loginPanel;
    public GameObject serversPanel;
    public Dropdown worlds;

    private World list;
    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public void printWorlds(World list)
    {
        this.list = list;
        worlds.ClearOptions();
        // A world named A with 12 players shows as "A (12)". Option indexes match list.worlds
        // indexes, which enterWorld relies on.
        worlds.AddOptions(list.worlds.ConvertAll(world => world.name + " (" + world.total_users + ")"));
        worlds.value = 0;
        loginPanel.SetActive(false);
        serversPanel.SetActive(true);
    }

    public void enterWorld()
    {
        worldStore world = list.worlds[worlds.value];
        // The first comma-separated part of links becomes the logistics path and the second the
        // map path, each appended to SERVER; fewer than two parts throws. Both are set before
        // getWorld, which goes to URL_LOGISTICS.
        _ENV.URL_LOGISTICS = _ENV.SERVER + world.links.Split(',')[0];
        _ENV.URL_MAP = _ENV.SERVER + world.links.Split(',')[1];
        postData = new WWWForm();
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("getWorld", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    private void enterWorldWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            // The waiting popup closes on any finished reply, including a timeout that is then
            // resent.
            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null)
        {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.printError(response.error, 3f);
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                loginLogic.usr = loginLogic.saveWorld(response);
                User.me = loginLogic.usr.user;
                _ENV.cities = City.storeJson(response);
                _ENV.buildings = Building.storeJson(response);
                _ENV.trucks = Store.Truck.storeJson(response);
                _ENV.trailers = UserTrailer.storeJson(response, "data.trailers");
                JSONObject tables = new JSONObject(response.text).GetField("data").GetField("tables");
                // Each public static _ENV field whose name is a key in data.tables is replaced by
                // that JSON converted to the field's type, for example int for DIAMONDS_PER_HOUR
                // or int[] for garage_levels. Names not present keep their values, and a matching
                // key overrides the catalogues set just above.
                foreach (FieldInfo table in typeof(_ENV).GetFields())
                    if (tables.GetField(table.Name) != null)
                        table.SetValue(null, JsonConvert.DeserializeObject(tables.GetField(table.Name).Print(), table.FieldType));
                // The server time is set before the Game scene loads, so getTime counts from it
                // there.
                _GLOBAL.setTime(json.get("data.time", response));
                User.updateCompany();
                SceneManager.LoadScene("Game");
            }
        }
    }
}
