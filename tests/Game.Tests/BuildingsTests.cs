using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingsTests : IDisposable
{
    public void Dispose() { System.IO.File.AppendAllLines("/tmp/areaC-log.txt", Debug.messages.Where(m => m.Contains("Exception"))); Debug.messages.Clear(); }

    static JObject Me { get { return (JObject)Server.World["users"][0]; } }
    static JToken Built(int type) { return Me["company"]["location"][0]["buildings"].First(b => (int)b["building_type"] == type); }
    static object F(object o, string name) { return o.GetType().GetField(name).GetValue(o); }
    static string Txt(object o, string name) { return ((Text)F(o, name)).text; }
    static bool On(object o, string name) { return ((GameObject)F(o, name)).activeSelf; }

    /// <summary>Logged in, in English, with the header and the shared building poster; a screen if given, started.</summary>
    static T Enter<T>() where T : MonoBehaviour
    {
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        var h = GameScene.Screen<HeaderUI>();
        h.tooltipMoney.AddComponent<CanvasGroup>();
        h.tooltipDiamonds.AddComponent<CanvasGroup>();
        new GameObject("building").AddComponent<building>();
        var s = GameScene.Screen<T>();
        Host.Frame();
        return s;
    }

    /// <summary>Fills a building's points on both sides, as clocks spent earlier would.</summary>
    static void Full(int type)
    {
        Built(type)["current_points"] = Built(type)["next_level_points"];
        var b = User.building.Find(x => x.building_type == type);
        b.current_points = b.next_level_points;
    }

    [Fact]
    public void ShowLevel()
    {
        Enter<headquarter_first>();
        var screens = new (int type, Type t, int[] table)[] { (1, typeof(headquarter_first), _ENV.headquarter_levels), (2, typeof(garage_first), _ENV.garage_levels),
            (3, typeof(dispatcher_first), _ENV.dispatcher_levels), (5, typeof(service_first), _ENV.service_levels), (6, typeof(gas_station_first), _ENV.gas_levels),
            (7, typeof(partnership_first), _ENV.part_levels), (8, typeof(warehouse_first), _ENV.warehouse_levels),
            (9, typeof(accountancy_first), _ENV.accountancy_levels), (10, typeof(coffee_shop_first), _ENV.coffee_levels) };
        foreach (var (type, t, table) in screens)
        {
            var s = (MonoBehaviour)typeof(GameScene).GetMethod("Screen").MakeGenericMethod(t).Invoke(null, new object[] { true });
            Host.Frame();
            var b = User.building.Find(x => x.building_type == type);
            var next = _ENV.buildings.buildings.Find(x => x.type == type).upgrades.Find(u => u.level == b.level + 1);
            Assert.Equal(b.current_points + " / " + b.next_level_points, Txt(s, "clockPoints"));
            Assert.Equal(next.money.ToString("N0"), Txt(s, "upgradeCost"));
            Assert.Equal(Mathf.RoundToInt(100f / b.next_level_points * b.current_points) + " %", Txt(s, "percentProgress"));
            Assert.Equal(b.level, ((Image[])F(s, "levelImg")).Count(i => i.color == Color.green));
            Assert.Contains(table[b.level].ToString("N0").Replace(",", ""), Txt(s, "stats_list").Replace(",", ""));
            Assert.True(On(s, "upgradeProgress"));
        }
    }

    [Fact]
    public void SpendClocks()
    {
        var s = Enter<headquarter_first>();
        Assert.True(s.add1ClockSmall.activeSelf && s.addMoreClockSmall.activeSelf);
        Assert.Equal("6", s.addMoreClocksText.text);
        s.addOneClock();
        s.addOneClock();   // the first request still runs: nothing sent
        Assert.True(Host.RunUntil(() => s.clockPoints.text == "3 / 20"));
        Assert.Equal(5, User.me.clock);
        s.addMoreClocks();
        Assert.True(Host.RunUntil(() => s.clockPoints.text == "8 / 20"));
        Assert.Equal(0, User.me.clock);
        Assert.Equal(0, (int)Me["clock"]);
        Assert.Equal(8, (int)Built(1)["current_points"]);
        Assert.True(s.inactiveClockBig.activeSelf);
        Assert.False(s.add1ClockSmall.activeSelf || s.add1ClockBig.activeSelf || s.addMoreClockSmall.activeSelf);

        GameScene.Opener(GameScene.Popup("ClockPointsPanel")).name = "HeaderClocksBG";
        s.openBuyClockpoints();
        Assert.NotNull(GameObject.Find("ClockPointsPanel(Clone)"));
    }

    [Fact]
    public void Upgrade()
    {
        var s = Enter<headquarter_first>();
        Assert.False(s.upgradeButton.activeSelf);
        Full(1);
        s.Start();
        Assert.True(s.upgradeButton.activeSelf);
        s.upgradeBuilding();
        Assert.True(Host.RunUntil(() => s.upgradeWaiting.activeSelf));
        Assert.Equal("Upgrade started", GameScene.Toast("SuccessPopup"));
        Assert.Equal(250000 - 180000, User.company.money);
        Assert.Equal(70000, (int)Me["company"]["money"]);
        Assert.Equal(3, (int)Built(1)["working_level"]);
        Host.Run(1.1f);
        Assert.Equal(_GLOBAL.getTimeFormat(_GLOBAL.intToTime((int)Built(1)["working_finish"])), s.waitingTimeText.text);
    }

    [Fact]
    public void UpgradeMandatoryWarning()
    {
        var s = Enter<garage_first>();
        User.building.Find(b => b.building_type == 1).level = 1;
        Full(2);
        s.Start();
        Assert.True(s.upgradeButton.activeSelf);
        Assert.True(s.warningLevelUpgradeButton.gameObject.activeSelf);
        Assert.Equal(labels.upgrade_building_mandatory.Replace("%building%", "Headquarter").Replace("%level%", "2"), s.warningLevelUpgradeButton.text);
        Assert.Equal(Color.gray, s.upgradeButtonImg.color);
    }

    [Fact]
    public void SkipUpgradeWait()
    {
        var s = Enter<headquarter_first>();
        Full(1);
        s.Start();
        s.upgradeBuilding();
        Assert.True(Host.RunUntil(() => s.upgradeWaiting.activeSelf));
        Host.Run(60);
        s.skipTimeAsk();
        Assert.Equal(labels.pay_diamonds_speed_up_ask.Replace("%vtp%", "3"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => User.me.diamonds == 297));
        Assert.False(s.upgradeWaiting.activeSelf);
        Assert.Equal(3, s.levelImg.Count(i => i.color == Color.green));
        Assert.Equal(3, (int)Built(1)["level"]);
        Assert.Equal(297, (int)Me["diamonds"]);
    }
}
