/*
 * Drives the game through GameHost from boot to the title scene and on to the Lobby, Shop, pack,
 * online-reward, hangar and Map screens, asserting on the static state in GameData, GameBean and
 * SaveData. Each test begins with GameHost.Boot(); ToLobby must follow a Boot because it waits for
 * Cover, saves guideProgress 100 and taps Enter. Wealth flattens owned goods into one string, so a
 * whole snapshot can be compared before and after an action or a keepData restart. Payments go
 * through PaidBilling.Use, whose Asked list records each billing index the game requested.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The meta game played from the title screen: save, start, shop, packs, online reward, hangar, map.</summary>
public class MetaTests
{
    /// <summary>From the title screen to the Lobby, the guide done (as the tutorial would leave it).</summary>
    internal static void ToLobby()
    {
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        // Enter sends a player whose guideProgress is below 100 into the tutorial scene, as the
        // second test shows with 50, so 100 is set and saved first to reach the Lobby.
        GameData.guideProgress = 100;
        SaveData.save();
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
        // Gives the freshly loaded Lobby 0.1 seconds of running before the caller's first tap.
        GameHost.Run(0.1f);
    }

    /// <summary>What the player owns: gold, diamonds, items, tickets, heroes (owned/level).</summary>
    internal static string Wealth()
    {
        // Joins gold, diamonds, every itemNum entry, choujiangjuan and each heroBean's yongyou/lv
        // pair, so two snapshots are equal only when all of these match; one hero level changing
        // alters the string.
        return GameData.gold + " " + GameData.diamond + " " + string.Join(",", GameData.itemNum) + " " + GameData.choujiangjuan
            + " " + string.Join(",", GameBean.heroBean.Select(h => h.yongyou + "/" + h.lv));
    }

    /// <summary>
    /// Pack 11 needs no billing (see the pack test), so buying it changes goods without a payment
    /// answer.
    /// </summary>
    [Fact]
    public void AChangeIsStillThereAfterQuittingAndStartingAgain()
    {
        GameHost.Boot();
        ToLobby();
        GameHost.Tap("Libao", "buyLibao11");
        string kept = Wealth();
        Assert.NotEqual(888888, GameData.gold);

        // keepData restarts without wiping saved data; the snapshot and the guideProgress of 100
        // that ToLobby saved must both come back from it.
        GameHost.Boot(keepData: true);
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        Assert.Equal(kept, Wealth());
        Assert.Equal(100, GameData.guideProgress);
    }

    /// <summary>
    /// Covers both branches of Enter: guideProgress 50 lands in level0_00 at once, then a fresh
    /// Boot plus ToLobby checks that 100 reaches the Lobby.
    /// </summary>
    [Fact]
    public void EnterStartsTheTutorialWhileTheGuideIsUnfinishedElseTheLobby()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        GameData.guideProgress = 50;
        SaveData.save();
        GameHost.Tap("UICreatePlayer", "Enter");
        Assert.Equal("level0_00", GameHost.Scene);

        GameHost.Boot();
        ToLobby();
    }

    [Fact]
    public void ShopAsksBillingForTheRowAndGrantsItOnlyWhenPaid()
    {
        GameHost.Boot();
        ToLobby();
        GameHost.Tap("Shop", "openShop", "0");
        Assert.True(Shop.Instance.goldPlane.activeSelf);

        // Unpaid, gold row 1 asks billing for index 1 and diamond row 2 for index 6, and neither
        // grants anything, so the snapshot is unchanged.
        PaidBilling unpaid = PaidBilling.Use(false);
        string before = Wealth();
        GameHost.Tap("Shop", "buyGold", "1");
        GameHost.Tap("Shop", "buyDiamond", "2");
        Assert.Equal(new[] { 1, 6 }, unpaid.Asked);
        Assert.Equal(before, Wealth());

        // Use(true) installs a new SDK that answers through SdkControl, so each row then adds its
        // goldData or diamondData num and shows a tip made of a fixed prefix and that num.
        PaidBilling.Use(true);
        int gold = GameData.gold, diamond = GameData.diamond;
        GameHost.Tap("Shop", "buyGold", "1");
        Assert.Equal(gold + GameData.goldData[1].num, GameData.gold);
        Assert.Equal("金币+" + GameData.goldData[1].num, GameHost.LastTip);
        GameHost.Tap("Shop", "buyDiamond", "2");
        Assert.Equal(diamond + GameData.diamondData[2].num, GameData.diamond);
        Assert.Equal("钻石+" + GameData.diamondData[2].num, GameHost.LastTip);
    }

    [Fact]
    public void PaidPacksAreRefusedUnpaidAndTheFreeOnesGrantTheirGoods()
    {
        GameHost.Boot();
        ToLobby();
        // Packs 1, 3, 7, 8 and 12 ask billing for 2, 8, 13, 16 and 20 in that order, and unpaid
        // they leave the snapshot unchanged.
        PaidBilling billing = PaidBilling.Use(false);
        GameHost.Tap("Libao", "openLibao3");
        Assert.True(Libao.Instance.libao[2].gameObject.activeSelf);
        string before = Wealth();
        foreach (string n in new[] { "1", "3", "7", "8", "12" })
            GameHost.Tap("Libao", "buyLibao" + n);
        Assert.Equal(new[] { 2, 8, 13, 16, 20 }, billing.Asked);
        Assert.Equal(before, Wealth());

        int gold = GameData.gold, diamond = GameData.diamond;
        // Pack 10 adds 100 gold and 3 diamonds without billing.
        GameHost.Tap("Libao", "buyLibao10");
        Assert.Equal((gold + 100, diamond + 3), (GameData.gold, GameData.diamond));
        GameHost.Tap("Libao", "buyLibao11");
        GameHost.Tap("Libao", "buyLibao11");
        // Two pack 11 buys bring the totals to 600 and 23, so each adds 250 gold and 10 diamonds:
        // 100 + 2 × 250 and 3 + 2 × 10.
        Assert.Equal((gold + 600, diamond + 23), (GameData.gold, GameData.diamond));
        Assert.Equal(new[] { 0, 1, 1 }, GameData.itemNum);
        // No billing entry past the first five means the free packs never asked for payment.
        Assert.Empty(billing.Asked.Skip(5));
    }

    /// <summary>gold, diamonds, transform items, shield items: indexed by the online reward's type code.</summary>
    static int[] Goods() { return new[] { GameData.gold, GameData.diamond, GameData.itemNum[1], GameData.itemNum[2] }; }

    [Fact]
    public void OnlineRewardIsGrantedMarkedAndSavedOnceItsMinutesArePlayed()
    {
        GameHost.Boot();
        ToLobby();
        string before = Wealth();
        // Before any play time the claim gives nothing and leaves slot 0 unclaimed.
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        Assert.Equal(before, Wealth());
        Assert.Equal(0, GameData.zaixianLingqu[0]);

        // zaixianTime[0] is multiplied by 60, so a value of 5 gives miao 300, and the first reward
        // is due on the next run.
        SaveData.miao = GameData.zaixianTime[0] * 60; // the minutes played, as the clock counts them
        GameHost.Run(0.1f);
        int[] had = Goods();
        GameHost.Tap("Zaixianjiangli", "lingquItem");
        // Goods is ordered by the reward's type code, so the one nonzero difference gives both
        // type and amount: a diff of {0, 20, 0, 0} means type 1 with num 20, which must match a
        // zaixianjiangliData row.
        int[] got = Goods().Zip(had, (a, b) => a - b).ToArray();
        int type = Array.FindIndex(got, d => d != 0);
        Assert.Single(got, d => d != 0);
        Assert.Contains(GameData.zaixianjiangliData, r => r.type == type && r.num == got[type]);
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, GameData.zaixianLingqu);

        string claimed = Wealth();
        // The grant and the claimed mark survive a keepData restart, so the claim saved both.
        GameHost.Boot(keepData: true);
        Assert.Equal(claimed, Wealth());
        Assert.Equal(1, GameData.zaixianLingqu[0]);
    }

    [Fact]
    public void HangarShowsEquipsAndUpgradesHeroesEquipsASubWeaponSellsTheMaxLevelAndShowsTheAd()
    {
        // The server is needed for the ad switch and image; the using declaration stops it when
        // the method ends.
        using var server = GameServer.Server.Start(Path.Combine(AppContext.BaseDirectory, "data"), 8088, 8081);
        GameHost.Boot();
        // Waits for kaiguan_guanggao to be 1 and the ad image to load before entering the Lobby,
        // where the Shop's guanggao object must then be active.
        GameHost.RunUntil(() => GameData.kaiguan_guanggao == 1 && AdManager.Instance.getImage() != null);
        ToLobby();
        Assert.True(Shop.Instance.guanggao.activeSelf);

        GameHost.Tap("Lobby", "tabHero", "2");
        Assert.Equal(GameData.heroData[2].name, Lobby.Instance.heroName.text);
        PaidBilling billing = PaidBilling.Use(true);
        GameHost.Tap("Lobby", "zhuangbeiHero"); // not owned: its pack opens instead
        Assert.Equal(0, GameData.zhuangbeiID[0]);
        Assert.True(Libao.Instance.libao[3].gameObject.activeSelf);
        // Paying for pack 4 makes hero 2 owned, so the next equip tap sets zhuangbeiID[0] to 2 and
        // marks only that hero's zhuangbei.
        GameHost.Tap("Libao", "buyLibao4");
        GameHost.Tap("Lobby", "zhuangbeiHero");
        Assert.Equal(2, GameData.zhuangbeiID[0]);
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, GameBean.heroBean.Select(h => h.zhuangbei));

        // buyAll asks billing with index 15 each time; unpaid it leaves hero 2 at level 0, paid it
        // raises it to the last index of its att array and the price text shows the fixed label.
        billing.Pays = false;
        GameHost.Tap("Lobby", "buyAll");
        Assert.Equal(0, GameBean.heroBean[2].lv);
        billing.Pays = true;
        GameHost.Tap("Lobby", "buyAll");
        Assert.Equal(new[] { 9, 15, 15 }, billing.Asked);
        Assert.Equal(GameData.heroData[2].att.Length - 1, GameBean.heroBean[2].lv);
        Assert.Equal("已满级", Lobby.Instance.upPriceText.text);

        // a level bought with gold: 1000 for Lv.2, 2000 for Lv.3
        GameHost.Tap("Lobby", "tabHero", "0");
        // With 1500 gold the first upgrade costs 1000 and leaves 500; the second costs 2000, so it
        // fails with a tip and changes neither gold nor level.
        GameData.gold = 1500;
        GameHost.Tap("Lobby", "updataHero");
        Assert.Equal((500, 1, "Lv.2"), (GameData.gold, GameBean.heroBean[0].lv, Lobby.Instance.lvText.text));
        GameHost.Tap("Lobby", "updataHero");
        Assert.Equal("金币不足！", GameHost.LastTip);
        Assert.Equal((500, 1), (GameData.gold, GameBean.heroBean[0].lv));

        // a sub-weapon is equipped once owned (a level's card gives it), and the Map's power counts it
        GameHost.Tap("Lobby", "tabFuwuqi", "1");
        GameHost.Tap("Lobby", "zhuangbeiFuwuqi");
        // An unowned sub-weapon cannot be equipped, leaving -1; setting yongyou to 1 makes the
        // next tap equip it.
        Assert.Equal(-1, GameData.zhuangbeiID[1]);
        GameBean.fuwuqiBean[1].yongyou = 1;
        GameHost.Tap("Lobby", "zhuangbeiFuwuqi");
        Assert.Equal(1, GameData.zhuangbeiID[1]);
        Assert.True(Lobby.Instance.fuwuqiPanel.yizhuangbei.activeSelf);
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        // Opening level 0 sets GameData.power to the equipped hero's power at its current level
        // plus the sub-weapon's first power entry.
        GameHost.Tap("0", "open");
        Assert.Equal(GameData.heroData[2].power[GameBean.heroBean[2].lv] + GameData.fuwuqiData[1].power[0], GameData.power);

        GameHost.Boot(keepData: true);
        Assert.Equal((500, 1, 1), (GameData.gold, GameBean.heroBean[0].lv, GameData.zhuangbeiID[1]));
    }

    [Fact]
    public void MapRefusesLockedLevelsStartsTheChosenOneAndAWinAfterTheHangarDialogueOpensTheNext()
    {
        GameHost.Boot();
        ToLobby();
        PaidBilling billing = PaidBilling.Use(false);
        // Tapping through the Lobby dialogue moves guideProgress from 100 to 101 and leads to one
        // unpaid request with index 15.
        GameHost.TapThroughDialogue(); // the Lobby's, of step 100
        Assert.Equal(101, GameData.guideProgress);
        Assert.Equal(new[] { 15 }, billing.Asked); // the one-tap max level of hero 1, unpaid
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        GameHost.Run(0.1f);

        // Level 1 is locked until level 0 is cleared: a tip shows and the info panel stays closed,
        // while level 0 opens it with its name.
        GameHost.Tap("1", "open");
        Assert.Equal("请通关第1关", GameHost.LastTip);
        Assert.False(Map.Instance.levelInfoPanel.activeSelf);
        GameHost.Tap("0", "open");
        Assert.True(Map.Instance.levelInfoPanel.activeSelf);
        Assert.Equal(GameData.levelData[0].name, Map.Instance.levelName.text);

        GameHost.Tap("Map", "kaishiyouxi");
        Assert.Equal("Loading", GameHost.Scene);
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0");
        Assert.Equal(0, GameData.guanID);
        GameHost.Run(0.1f);
        GameHost.Tap("GameHUD", "openWin");
        // After the win, levels 0 to 2 read 2, 1 and 0 stars; the test name calls this opening the
        // next level.
        Assert.Equal(new[] { 2, 1, 0 }, GameBean.levelBean.Take(3).Select(l => l.star));
    }
}
