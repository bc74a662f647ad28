/*
 * Drives the meta game through GameHost and checks the results in the static GameData and GameBean
 * fields. Because all tests share that global state, each test begins with GameHost.Boot: a plain
 * boot gives the defaults, and keepData: true reloads whatever SaveData.save wrote. A test sets
 * values or simulates taps, runs frames until the scene settles, and then asserts. Helpers from
 * MetaTests move the game to the lobby and snapshot the player's wealth, so a claim or level-up
 * that should do nothing can be compared as text.
 */
using System.IO;
using System.Reflection;
using LitJson;
using Xunit;

/// <summary>The rules the meta game rests on: the save, the tables, the online reward's roll, locked levels, the hangar.</summary>
public class MetaRuleTests
{
    /// <summary>Everything SaveData keeps, as one text.</summary>
    static string Kept()
    {
        // LitJson serialises the whole list into one string, so one equality check covers every
        // field and also shows which value changed.
        return JsonMapper.ToJson(new object[] { GameData.gold, GameData.diamond, GameData.choujiangjuan, GameData.guideProgress,
            GameData.guideProgressUI, GameData.yinyue, GameData.yinxiao, GameData.xinshoulibao, GameData.oneGame, GameData.qiandaoNum,
            GameData.buqianNum, GameData.lianxuqiandaoNum, GameData.jinriqiandao, GameData.jifeicishu, SaveData.miao, GameData.oneTime,
            GameData.qiandaoTime, GameData.severTime, GameData.oldMailIDs, GameData.ram, GameData.itemNum, GameData.zhuangbeiID,
            GameData.zaixianLingqu, GameBean.heroBean, GameBean.fuwuqiBean, GameBean.liaojiBean, GameBean.levelBean });
    }

    [Fact]
    public void SaveRestoresEveryKeptValueAndNothingSavedKeepsTheDefaults()
    {
        GameHost.Boot();
        // A plain boot ignores earlier saves, so these are the defaults: gold and diamond both
        // 888888, guide and miao at 0.
        Assert.Equal((888888, 888888, 0, 0), (GameData.gold, GameData.diamond, GameData.guideProgress, SaveData.miao));
        Assert.Equal(new[] { 0, -1, -1 }, GameData.zhuangbeiID);
        Assert.Equal((1, 1, 0), (GameBean.heroBean[0].zhuangbei, GameBean.levelBean[0].star, GameBean.levelBean[1].star));

        // Each value set here differs from its default, so a field that is not saved or not
        // restored would change the snapshot.
        GameData.gold = 11; GameData.diamond = 12; GameData.choujiangjuan = 13; GameData.guideProgress = 14;
        GameData.guideProgressUI = 1; GameData.yinyue = 1; GameData.yinxiao = 1; GameData.xinshoulibao = 1; GameData.oneGame = 1;
        GameData.qiandaoNum = 3; GameData.buqianNum = 4; GameData.lianxuqiandaoNum = 5; GameData.jinriqiandao = 1; GameData.jifeicishu = 2;
        SaveData.miao = 600; GameData.oneTime = "01/02/2024"; GameData.qiandaoTime = "01/03/2024"; GameData.severTime = "01/04/2024";
        GameData.oldMailIDs = "3,7"; GameData.itemNum = new[] { 0, 5, 6 }; GameData.zhuangbeiID = new[] { 2, 1, 0 };
        GameData.zaixianLingqu = new[] { 1, 1, 0, 0, 0 };
        GameBean.heroBean[2].lv = 4; GameBean.heroBean[2].yongyou = 1; GameBean.heroBean[2].isNew = 1;
        GameBean.fuwuqiBean[1].lv = 3; GameBean.liaojiBean[0].yongyou = 1; GameBean.levelBean[3].star = 2; GameBean.levelBean[3].starYX = 1;
        // The snapshot is taken after saving, so anything save itself alters is included in the
        // comparison.
        SaveData.save();
        string kept = Kept();

        // Rebooting with keepData reloads from the save; equal text means every kept value
        // survives the round trip.
        GameHost.Boot(keepData: true);
        Assert.Equal(kept, Kept());
    }

    [Fact]
    public void TablesLoadWithTheValuesTheGameUsesAndAnUpdatedCopyIsReadFirst()
    {
        GameHost.Boot();
        // These are the row counts of the eleven tables, in the order listed below.
        Assert.Equal(new[] { 4, 4, 5, 5, 5, 7, 5, 6, 5, 11, 4 }, new[] { GameData.goldData.Count, GameData.diamondData.Count,
            GameData.heroData.Count, GameData.fuwuqiData.Count, GameData.liaojiData.Count, GameData.qiandaoData.Count,
            GameData.zaixianjiangliData.Count, GameData.levelData.Count, GameData.winChoujiang1Data.Count,
            GameData.winChoujiang2Data.Count, GameData.winChoujiang3Data.Count });
        Assert.Equal((12000, 10, 260), (GameData.goldData[1].num, GameData.goldData[1].price, GameData.diamondData[2].num));
        Assert.Equal(("敏捷号", 10, 1000), (GameData.heroData[2].name, GameData.heroData[2].att.Length, GameData.heroData[2].upPrice[0]));
        Assert.Equal((3, 99, 1), (GameData.zaixianjiangliData[4].type, GameData.zaixianjiangliData[4].jilv, GameData.zaixianjiangliData[4].num));
        Assert.Equal(("第2关", 1), (GameData.levelData[1].name, GameData.levelData[4].type));

        // a data update left a newer Gold table in the download folder (Windows line ends, a blank line)
        File.WriteAllText(Path.Combine(FrameworkInit.downPath, "Gold.txt"), "num\tprice\ttuijian\tinfo\r\n7\t1\t0\t7金币\r\n\r\n");
        // The reboot reads the download folder before the bundled tables. One row results, so the
        // header and the trailing blank line are not rows. Diamond still has 4 rows, because the
        // copy replaces only its own table.
        GameHost.Boot(keepData: true);
        Assert.Single(GameData.goldData);
        Assert.Equal(7, GameData.goldData[0].num);
        Assert.Equal(4, GameData.diamondData.Count);
    }

    /// <summary>A roll that always comes out the same.</summary>
    class FixedRoll : System.Random
    {
        readonly int roll;
        public FixedRoll(int roll) { this.roll = roll; }
        /// <summary>
        /// Only this overload is overridden, so any other Random call on this object still uses the
        /// normal generator.
        /// </summary>
        public override int Next(int minValue, int maxValue) { return roll; }
    }

    [Fact]
    public void OnlineRewardRollsLandOnTheirRowAndASlotIsClaimedOnce()
    {
        GameHost.Boot();
        MetaTests.ToLobby();
        // rand is a private instance field, so reflection is the only way to swap in a fixed roll.
        FieldInfo rand = typeof(Zaixianjiangli).GetField("rand", BindingFlags.NonPublic | BindingFlags.Instance);
        SaveData.miao = GameData.zaixianTime[1] * 60; // two slots due
        // One short run lets the reward panel see the new time before the taps.
        GameHost.Run(0.1f);

        int shields = GameData.itemNum[2], gold = GameData.gold;
        // 99 is row 4's jilv (checked earlier), so the roll lands on the last row, which adds to
        // itemNum[2].
        rand.SetValue(Zaixianjiangli.Instance(), new FixedRoll(99)); // the top roll: the last row
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        Assert.Equal(shields + GameData.zaixianjiangliData[4].num, GameData.itemNum[2]);
        // One past row 0's jilv is beyond row 0's range, so row 1 is chosen, and it pays gold.
        rand.SetValue(Zaixianjiangli.Instance(), new FixedRoll(GameData.zaixianjiangliData[0].jilv + 1)); // just past row 0
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        Assert.Equal(gold + GameData.zaixianjiangliData[1].num, GameData.gold);
        // The two claims mark slots 0 and 1; the other three stay unclaimed.
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, GameData.zaixianLingqu);

        string claimed = MetaTests.Wealth();
        // No further slot is due, so a third tap must leave wealth unchanged.
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        Assert.Equal(claimed, MetaTests.Wealth());
        // After reloading from the save, the same tap still pays nothing, so claimed slots
        // persist.
        GameHost.Boot(keepData: true);
        MetaTests.ToLobby();
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        Assert.Equal(claimed, MetaTests.Wealth());
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, GameData.zaixianLingqu);
    }

    [Fact]
    public void HeroModeLevelsOpenByTheirHeroStars()
    {
        GameHost.Boot();
        MetaTests.ToLobby();
        GameData.levelType = 1; // hero mode: starYX counts, not star
        // Level 1 gets only normal-mode stars, which hero mode must ignore; level 2 is cleared
        // through starYX.
        GameBean.levelBean[1].star = 2;
        GameBean.levelBean[2].starYX = 2;
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        GameHost.Run(0.1f);

        // Child 1 of a level's button is its star display.
        Assert.False(UnityEngine.GameObject.Find("1").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(UnityEngine.GameObject.Find("2").transform.GetChild(1).gameObject.activeSelf); // cleared: its star shows
        GameHost.Tap("1", "open");
        Assert.Equal("请通关第1关", GameHost.LastTip);
        // A locked level shows a tip instead of opening its info panel.
        Assert.False(Map.Instance.levelInfoPanel.activeSelf);
        GameHost.Tap("2", "open");
        Assert.Equal(GameData.levelData[2].name, Map.Instance.levelName.text);
    }

    [Fact]
    public void HangarGuideLiftsTheSubWeaponButtonAfterAPaidMaxLevelAndTheRulesOfLevelsAndEquipping()
    {
        GameHost.Boot();
        MetaTests.ToLobby();
        // Paid purchases succeed here, so the guide's paid max-level step can complete.
        PaidBilling.Use(true);
        GameHost.TapThroughDialogue(); // the Lobby's, of step 100; then 101: hero 1's one-tap max level, paid, and its "got" panel
        // lv indexes att, so the top level is the last index.
        Assert.Equal(GameData.heroData[1].att.Length - 1, GameBean.heroBean[1].lv);
        GameHost.Run(0.4f);
        GameHost.Tap("Shop", "closeHuode");
        // The guide advances to step 102 only after the "got" panel is closed.
        GameHost.RunUntil(() => GameData.guideProgress == 102);
        Lobby lobby = Lobby.Instance;
        // At this step the guide moves the sub-weapon equip button under its own target parent,
        // which lifts it above the guide overlay.
        Assert.Equal(GuideControl.instance.targetParent, lobby.yindao_fuwuqiZhuangbei.parent);

        GameData.gold = 100000; // at the top level a level costs nothing and nothing changes
        GameHost.Tap("Lobby", "updataHero");
        Assert.Equal(100000, GameData.gold);
        GameHost.Tap("Lobby", "updataFuwuqi"); // not owned
        // Upgrading a sub weapon that is not owned charges nothing and keeps level 0.
        Assert.Equal((100000, 0), (GameData.gold, GameBean.fuwuqiBean[0].lv));
        GameBean.fuwuqiBean[0].yongyou = 1;
        GameHost.Tap("Lobby", "zhuangbeiFuwuqi");
        // Equipping ends the guide step: the button goes back under the lobby and the guide camera
        // is hidden.
        Assert.Equal(lobby.transform, lobby.yindao_fuwuqiZhuangbei.parent);
        Assert.False(GuideControl.instance.p_guideCamera.activeSelf);
        GameHost.Tap("Lobby", "updataFuwuqi");
        // From level 0 to 1 costs 500 gold, and the panel shows lv plus one.
        Assert.Equal((99500, 1, "Lv.2"), (GameData.gold, GameBean.fuwuqiBean[0].lv, lobby.fuwuqiPanel.lv.text));

        // a wingman equipped in place of another
        GameBean.liaojiBean[0].yongyou = GameBean.liaojiBean[3].yongyou = 1;
        GameHost.Tap("Lobby", "zhuangbeiLiaoji");
        GameHost.Tap("Lobby", "tabLiaoji", "3");
        GameHost.Tap("Lobby", "zhuangbeiLiaoji");
        GameHost.Tap("Lobby", "updataLiaoji");
        // Equipping wingman 3 in slot 2 unequips wingman 0, and the upgrade applies to the
        // selected wingman 3.
        Assert.Equal((3, 0, 1, 1), (GameData.zhuangbeiID[2], GameBean.liaojiBean[0].zhuangbei, GameBean.liaojiBean[3].zhuangbei, GameBean.liaojiBean[3].lv));
    }
}
