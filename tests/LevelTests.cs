using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level (Level0_0, the tutorial level0_00, a try-out level) as far as the game's own code goes:
/// the planes, bullets, items and effects are prefabs that aren't here, so the player is never
/// assembled and no troop or boss appears by itself.
/// </summary>
public class LevelTests
{
    /// <summary>A saved game past the tutorial, started on the level chosen; a table named has been
    /// downloaded from the server as the edit makes it.</summary>
    static GameHUD EnterLevel(int guan, string table = null, Func<string, string> edit = null)
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        if (table != null)
            File.WriteAllText(FrameworkInit.downPath + table + ".txt", edit(MyTools.loadTxt(table)));
        GameData.guideProgress = 110;
        GameData.guanID = guan;
        LoadLevel.loadLevel("Level0_0");
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0");
        GameHost.Run(0.1f);
        return GameHUD.Instance;
    }

    /// <summary>Gives the player what its model's assembly would (its row, model, empty barrages) and
    /// holds its own frame code, which needs that model.</summary>
    static PresentPlayer Player()
    {
        PresentPlayer p = PresentPlayer._Instance;
        p.enabled = false;
        p.plane = Row(PlaneManage._Instance.playerPlaneDic[p.ID]);
        p.normalModel = Scenes.Obj(p.plane.model + "(Clone)", p.transform);
        p.BulletList = new List<GameObject>();
        p.myRig = p.GetComponent<Rigidbody>();
        return p;
    }

    /// <summary>A plane made by hand as LevelManage makes one: the component on an object with its
    /// collider and model, the data from PlaneManage's row for this level.</summary>
    static T Plane<T>(int id, bool enabled = false) where T : PlaneM
    {
        var m = PlaneManage._Instance;
        string key = id + "_" + GameData.guanID;
        GameObject go = Scenes.Obj("Plane" + id);
        go.tag = "Enemy";
        go.AddComponent<BoxCollider>();
        T p = go.AddComponent<T>();
        p.enabled = enabled;
        p.ID = id;
        p.plane = Row(id >= 250 ? m.bossPlaneDic[key] : m.enemyPlaneDic[key]);
        p.BulletList = new List<GameObject>();
        Scenes.Obj(p.plane.model + "(Clone)", go.transform);
        return p;
    }

    static PlaneInfo Row(PlaneInfo r)
    {
        return new PlaneInfo { id = r.id, name = r.name, hp = r.hp, maxHp = r.maxHp, model = r.model, moveSpeed = r.moveSpeed, attack = r.attack, goodsID = new List<int>(r.goodsID ?? new List<int>()) };
    }

    /// <summary>A barrage level as a prefab holds it, under the barrage: a shooter of this kind per
    /// interval (its groupDelay, damageInterval or interval), held until the level shows.</summary>
    static BaseShoot Shooters(Transform barrage, Type kind, params float[] intervals)
    {
        GameObject level = Scenes.Obj("level", barrage, false);
        level.AddComponent<LineRenderer>(); // a lightning shooter's beam
        foreach (float x in intervals)
        {
            BaseShoot s = (BaseShoot)level.AddComponent(kind);
            s.enabled = false;
            switch (s)
            {
                case BulletShoot b: b.groupDelay = x; break;
                case LaserShoot l: l.damageInterval = x; break;
                case PunchShoot p: p.interval = x; p.effects = new GameObject[0]; break;
                case LightningShoot n: n.interval = x; break;
                case ProtectionNoShoot n: n.interval = x; break;
            }
        }
        return level.GetComponent<BaseShoot>();
    }

    [Fact]
    public void LevelStartedFromTheMapReadsItsPlanAndTablesAndAssemblesThePlayerAsFarAsTheAssetsGo()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        GameData.guideProgress = 110;
        GameBean.levelBean[3].star = 1;
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        GameHost.Tap("3", "open");
        GameHost.Tap("Map", "kaishiyouxi");
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0");
        GameHost.Run(0.2f);

        EnemyCreateInfo plan = LevelManage._instance.enemyCreateInfo;
        Assert.Equal(254, plan.BossID);
        Assert.Equal(19, plan.enemyTroopInfoList.Count);
        Assert.Equal(new[] { 601 }, plan.enemyTroopInfoList[3].troopGoodsID);
        Assert.Equal(800, plan.enemyAwardList.Single().score);
        PlaneManage tables = PlaneManage._Instance;
        Assert.Equal(new[] { 101, 102, 103, 104, 105 }, tables.playerPlaneDic.Keys);
        Assert.Equal(new[] { 301, 302, 303, 304, 305 }, tables.weapansDic.Keys);
        Assert.Equal(4375, tables.bossPlaneDic["254_3"].hp);
        Assert.Equal(PlanType.AERIAL, tables.enemyPlaneDic["202_3"].planType);
        Assert.Equal(101, PresentPlayer._Instance.ID);
        Assert.Equal(1.2f, PresentPlayer._Instance.EnemyFighting); // power 100 against the level's 250
        // every troop's prefab is looked up in turn (none is here), then the boss's
        GameHost.RunUntil(() => LevelManage._instance.count == 19);
        GameHost.RunUntil(() => EngineLoop.Exceptions.Any(e => e.StackTrace.Contains("LevelManage.CreateBoss")));
    }

    [Fact]
    public void LevelHudPausesSwitchesSoundUsesBuysItemsRevivesAndLeaves()
    {
        GameHUD hud = EnterLevel(1);
        GameHost.Tap("GameHUD", "openPause");
        Assert.True(LevelControl._Instance.isPause && hud.pausePanel.activeSelf);
        GameHost.Tap("GameHUD", "closePause");
        Assert.True(LevelControl._Instance.isPause); // until the panel's tween ends
        GameHost.Run(0.3f);
        Assert.False(LevelControl._Instance.isPause || hud.pausePanel.activeSelf);

        hud.yinyue.isOn = true;
        GameHost.Tap("GameHUD", "setYinyue");
        hud.yinxiao.isOn = true;
        GameHost.Tap("GameHUD", "setYinxiao");
        Assert.True(GameData.yinyue == 1 && GameData.yinxiao == 1 && Music.Instance().MusicSource.isPlaying);

        GameHost.Tap("GameHUD", "bianshen");
        Assert.True(hud.daojubuzuPanel.activeSelf && LevelControl._Instance.isPause);
        GameData.diamond = 150;
        GameHost.Tap("GameHUD", "buyItem", "1");
        Assert.Equal("变身道具+1", GameHost.LastTip);
        Assert.True(GameData.diamond == 50 && GameData.itemNum[1] == 1 && hud.itemNum[0].text == "1");
        GameHost.Tap("GameHUD", "FuHuo");
        Assert.Equal("钻石不足！", GameHost.LastTip);
        Assert.Equal(50, GameData.diamond);
        GameData.diamond = 250;
        // the revive goes on into the player's model and shield, which are prefabs
        Exception revive = Record.Exception(() => GameHost.Tap("GameHUD", "FuHuo"));
        Assert.Contains("PresentPlayer.Resurgence", revive.InnerException.StackTrace);
        Assert.True(GameData.diamond == 50 && GameData.itemNum[1] == 2 && GameData.itemNum[2] == 2 && !LevelControl._Instance.isPause);

        LevelManage first = LevelManage._instance;
        GameHost.Tap("GameHUD", "chonglai");
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0" && LevelManage._instance != first && LevelManage._instance != null);
        GameHost.Tap("GameHUD", "backLobby");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");

        GameHost.Boot(keepData: true);
        Assert.True(GameData.yinyue == 1 && GameData.yinxiao == 1 && GameData.diamond == 50 && GameData.itemNum[2] == 2);
    }

    [Fact]
    public void LevelEndGrabsGoldDrawsACardRefusesUnpaidBuyAllAndCreditsTheFirstClear()
    {
        GameHUD hud = EnterLevel(2);
        GameBean.levelBean[2].star = 1;
        GameData.kaiguan_qiangjinbi_21 = 1; // the server's switches: the gold grab, then the cards
        GameData.kaiguan_11 = 1;
        PaidBilling billing = PaidBilling.Use(pays: false);
        int gold = GameData.gold, diamond = GameData.diamond;

        // the level's end, where the player's exit flight calls it
        GameHost.Tap("GameHUD", "openChoujiang");
        Assert.True(hud.goldPanel.activeSelf && LevelControl._Instance.isPause);
        GameHost.Tap("GameHUD", "qiangjinbi");
        GameHost.RunUntil(() => hud.goldQueding.activeSelf);
        GameHost.Tap("GameHUD", "buyGold");
        Assert.Equal(gold + 50, GameData.gold);
        Assert.True(hud.choujiangPanel.activeSelf);

        gold = GameData.gold;
        int[] items = (int[])GameData.itemNum.Clone();
        typeof(GameHUD).GetField("rand", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hud, new TopRoll());
        GameHost.Tap("GameHUD", "chouqu", "4");
        GameHost.RunUntil(() => hud.jiangpinName[4].text.StartsWith("x"));
        GameHost.Run(0.1f);
        int n = int.Parse(hud.jiangpinName[4].text.Substring(1));
        var got = new Dictionary<string, int> { ["金币"] = GameData.gold - gold, ["钻石"] = GameData.diamond - diamond, ["护盾"] = GameData.itemNum[2] - items[2], ["变身"] = GameData.itemNum[1] - items[1] };
        Assert.Equal(n, got.Values.Sum());
        Assert.Equal(n, got[GameHost.LastTip.Substring(0, 2)]);
        Assert.Equal("金币400", GameHost.LastTip); // the card table's last row (chapter 2: 200-400 gold) can be drawn

        gold = GameData.gold;
        diamond = GameData.diamond;
        GameHost.Tap("GameHUD", "buyAll");
        Assert.Equal(new[] { 12 }, billing.Asked);
        Assert.True(GameData.gold == gold && GameData.diamond == diamond && hud.choujiangPanel.activeSelf);

        GameHost.Tap("GameHUD", "closeChoujiang");
        Assert.True(hud.winPanel.activeSelf);
        Assert.Equal(gold + GameData.levelData[2].gold, GameData.gold);
        Assert.Equal(diamond + GameData.levelData[2].shoushengNum, GameData.diamond);
        GameHost.Tap("GameHUD", "backMap");
        GameHost.RunUntil(() => GameHost.Scene == "Map");

        GameHost.Boot(keepData: true);
        Assert.True(GameData.gold == gold + GameData.levelData[2].gold && GameBean.levelBean[2].star == 2 && GameBean.levelBean[3].star == 1);
    }

    [Fact]
    public void TutorialDialogueComesFromTheTalkTableAndTheGuideAdvancesToTheDragStep()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameObject.Find("TalkingControl") != null);
        Assert.Equal("level0_00", GameHost.Scene);
        Assert.Equal(2, GameData.guideProgress);
        TalkingControl talk = TalkingControl.instance;
        Assert.Equal("指挥官", talk.name1.text);
        GameHost.Run(0.6f);
        GameHost.Tap("TalkingControl", "next"); // the whole line at once
        GameHost.Run(0.2f);
        Assert.Equal("驾驶员，欢迎加入战斗！我是你的指挥官。", talk.talkTxt.text);
        GameHost.Tap("TalkingControl", "next");
        GameHost.RunUntil(() => talk.talkTxt2.text == "收到！机甲已就位，随时可以出击！");
        Assert.Equal("驾驶员", talk.name2.text);
        GameHost.TapThroughDialogue();
        // step 3 is the guide's own click: the drag hand shows for step 4, a drag of the player's model
        GameHost.RunUntil(() => GameData.guideProgress == 4);
        Assert.True(GuideControl.instance.guideHand_drag.activeSelf);
        Assert.True(talk == null);
        // the first troops' fight (prefabs) ends at step 6: the player holds still for the step-7 dialogue
        GameData.guideProgress = 6;
        GameHost.TapThroughDialogue();
        Assert.Equal(8, GameData.guideProgress);
    }

    [Fact]
    public void TryOutLevelRunsTheTrialHerosStepsAndAdvancesTheGuide()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        GameData.guideProgress = 110;
        SaveData.save();
        // the hangar's try-out of hero 1: its try-out level (TryOutManager id 3)
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
        GameHost.Tap("Lobby", "tabHero", "1");
        GameHost.Tap("Lobby", "shiwan");
        GameHost.RunUntil(() => GameHost.Scene == "Level003");
        GameHost.Run(4);
        Assert.Equal(1001, GameData.guideProgress);
        Assert.True(LevelManage._instance.isTry);
        Assert.Equal(6, LevelManage._instance.enemyCreateInfo.enemyTroopInfoList.Count);
        Assert.Equal(0, LevelManage._instance.count); // no troops before the trial starts

        PresentPlayer p = Player();
        // the hero's entry flight (PlayerMove, on its model) ends by handing over to the trial
        TryOutManager._instance.levelIndex = 1;
        GameHost.RunUntil(() => GameObject.Find("TalkingControl") != null);
        GameHost.Run(0.6f);
        GameHost.Tap("TalkingControl", "next");
        GameHost.Run(0.2f);
        Assert.Equal("欢迎来到试玩关卡！马上为你换上长星号。", TalkingControl.instance.talkTxt.text);
        GameHost.Tap("TalkingControl", "next");
        Assert.Equal(1002, GameData.guideProgress);
        // the player flies off to the left and is rebuilt as the trial hero (102), whose model is a prefab
        GameHost.RunUntil(() => p.ID == 102);
        Assert.True(Camera.main.WorldToScreenPoint(p.transform.position).x <= -200);
        GameHost.Tap("GameHUD", "backMap"); // a level entered from the hangar goes back to it
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
    }

    [Fact]
    public void HitsFollowTheRulesOfEachKindOfPlane()
    {
        GameHUD hud = EnterLevel(1);
        PresentPlayer player = Player();
        PlaneM enemy = Plane<PlaneM>(202);
        int hp = enemy.plane.hp;
        enemy.Hit(30);
        Assert.True(enemy.plane.hp == hp - 30 && enemy.isWaggle);
        enemy.shieldObj = Scenes.Obj("shield", enemy.transform); // a shield up takes the hit
        enemy.Hit(30);
        PlaneM ghost = Plane<PlaneM>(213);
        ghost.Hit(1000);
        Assert.True(enemy.plane.hp == hp - 30 && ghost.plane.hp == ghost.plane.maxHp);
        PlaneM crab = Plane<PlaneM>(251); // boss 1, its shield (Dun) on its model
        GameObject dun = Scenes.Obj("Dun", crab.transform.GetChild(0));
        dun.AddComponent<BoxCollider>();
        dun.AddComponent<Animator>();
        Scenes.Obj("Canvas", dun.transform);
        Shield shield = dun.AddComponent<Shield>();
        shield.hpImage = dun.AddComponent<Image>();
        crab.attackFun = new Boss1Atk();
        crab.Hit(100);
        ((Boss1Hit)crab.hitFun).isShield = true; // its attack raises the shield below 70% hp
        crab.Hit(600);
        crab.Hit(600);
        Assert.True(crab.plane.hp == crab.plane.maxHp - 100 && shield.hp == 0 && !dun.GetComponent<Collider>().enabled);
        Assert.Equal(3, ((Boss1Atk)crab.attackFun).levelCount); // the shield broken, its last phase

        player.Hit(100);
        player.Hit(100); // a moment without harm after a hit
        Assert.True(player.plane.hp == player.plane.maxHp - 100 && player.isInvincible);
        GameHost.RunUntil(() => !player.isInvincible);
        LevelManage._instance.isTry = true; // the trial hero of a try-out level takes no harm
        player.Hit(100);
        LevelManage._instance.isTry = false;
        Assert.Equal(player.plane.maxHp - 100, player.plane.hp);
        player.Hit(player.plane.hp); // the player's death offers the revive
        GameHost.RunUntil(() => hud.fuhuoPanel.activeSelf);
        Assert.True(player.IsDeath && LevelControl._Instance.isPause);
    }

    [Fact]
    public void AnAttackIsAveragedOverTheShootersOfEachKindAsOverBullets()
    {
        EnterLevel(1, "BulletChange", t => t.Replace("2,2,2,2,2", "1.5,1.5,1.5,1.5,1.5")); // the wingmen's value, not 2
        PresentPlayer player = Player();
        GameObject weapon = Scenes.Obj("Weapon"); // a sub-weapon whose first child is its model
        Scenes.Obj("model", weapon.transform);
        Weapans sub = Scenes.Obj("301", weapon.transform).AddComponent<Weapans>();
        sub.enabled = false;
        typeof(Weapans).GetField("weapans", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sub, PlaneManage._Instance.weapansDic[301]);
        player.weapansObjs = new List<GameObject> { weapon };
        // the player's and the sub-weapon's barrage level of this kind, as the player's level sets them
        Func<Type, int[]> levelled = kind =>
        {
            var got = new List<BaseShoot>();
            foreach (PlaneM owner in new PlaneM[] { player, sub })
            {
                GameObject barrage = Scenes.Obj("barrage", owner.transform);
                got.Add(Shooters(barrage.transform, kind, 1, 2));
                Scenes.Obj("top", barrage.transform, false);
                owner.BulletList = new List<GameObject> { barrage };
            }
            player.Level(0);
            return got.Select(s => s.damage).ToArray();
        };
        // a wingman's four levels of this kind
        Func<Type, int[]> wingman = kind =>
        {
            GameObject shooter = Scenes.Obj("Bullet_501");
            BaseShoot[] got = new float[] { 1, 2, 1, 2 }.Select(x => Shooters(shooter.transform, kind, x)).ToArray();
            WingPlaneManager.Instance.SetDam(shooter, 0);
            return got.Select(s => s.damage).ToArray();
        };
        int[] bullets = levelled(typeof(BulletShoot));
        Assert.True(bullets.All(a => a > 0));
        Assert.Equal(bullets, levelled(typeof(LaserShoot)));
        Assert.Equal(bullets, levelled(typeof(PunchShoot)));
        Assert.Equal(bullets[1], levelled(typeof(LightningShoot))[1]); // a sub-weapon's kind
        int[] wing = wingman(typeof(BulletShoot));
        Assert.True(wing.All(a => a > 0));
        foreach (Type kind in new[] { typeof(LaserShoot), typeof(PunchShoot), typeof(ProtectionNoShoot) })
            Assert.Equal(wing, wingman(kind));
    }

    [Fact]
    public void TableRowsKeepTheirWeaponsAndCamps()
    {
        EnterLevel(1, "Player", t => t.Replace("Player\t\t101", "Player\t301,302\t101")); // hero 101 with sub-weapons
        PlaneManage tables = PlaneManage._Instance;
        Assert.Equal(new[] { 301, 302 }, tables.playerPlaneDic[101].weapansList);
        Assert.Empty(tables.playerPlaneDic[102].weapansList);
        Assert.Equal(PlaneCamp.PLAYER, tables.playerPlaneDic[101].planeCamp);
        Assert.Equal(PlaneCamp.ENEMY, tables.enemyPlaneDic["202_1"].planeCamp);
        Assert.Equal(PlaneCamp.ENEMY, tables.bossPlaneDic["254_1"].planeCamp);
    }

    [Fact]
    public void APunchShooterWithoutFireEffectsKeepsPunching()
    {
        EnterLevel(1);
        GameObject fist = EngineLoop.Prefab("fist", typeof(Bullet));
        GameObject pool = Scenes.Obj("pool", null, false);
        pool.AddComponent<BulletPool>().pools = new[] { new BulletObject { id = 1, prefab = fist, count = 4 } };
        pool.SetActive(true);
        GameObject shooter = Scenes.Obj("punch", null, false);
        PunchShoot punch = shooter.AddComponent<PunchShoot>();
        punch.effects = new[] { fist };
        punch.fireEffects = new GameObject[0];
        punch.interval = 0.1f;
        shooter.SetActive(true); // a fist each 0.1 s from the pool
        GameHost.Run(0.35f);
        Assert.Equal(4, pool.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
    }

    [Fact]
    public void StrategiesAreChosenByPlaneIdAndMoveType()
    {
        GameHost.Boot();
        GameHost.RunUntil(() => GameHost.Scene == "Cover");
        GameData.guideProgress = 110;
        var move = new MoveManage();
        Func<int, PlaneM> p = id =>
        {
            PlaneM m = Scenes.Obj("p" + id).AddComponent<PlaneM>();
            m.enabled = false;
            m.ID = m.plane.id = id;
            return m;
        };
        // the player's plane moves as the scene wants: shown in the Lobby, on the Loading screen, flown in a level
        GameHost.Tap("UICreatePlayer", "Enter");
        GameHost.RunUntil(() => GameHost.Scene == "Lobby");
        Assert.IsType<PlayerMoveUI>(move.MoveStrategy(p(101)));
        GameHost.Tap("Lobby", "goMap");
        GameHost.RunUntil(() => GameHost.Scene == "Loading");
        Assert.IsType<PlayerMoveUI_1>(move.MoveStrategy(p(101)));
        GameHost.RunUntil(() => GameHost.Scene == "Map");
        GameHost.Tap("0", "open");
        GameHost.Tap("Map", "kaishiyouxi");
        GameHost.RunUntil(() => GameHost.Scene == "Level0_0");
        GameHost.Run(0.1f);

        var attack = new AttackAIManage();
        var death = new DeathManage();
        var hit = new HitManage();
        // move types as the prefabs keep them: 0 path (default), 1 general, 2 elite
        var table = new (object got, Type want)[]
        {
            (move.MoveStrategy(p(101)), typeof(PlayerMove)), (move.MoveStrategy(p(202), (PlaneMoveType)0), typeof(PathMove)),
            (move.MoveStrategy(p(202), (PlaneMoveType)1), typeof(StraightMove)), (move.MoveStrategy(p(202), (PlaneMoveType)2), typeof(EliteMove)),
            (move.MoveStrategy(p(202), PlaneMoveType.预留), typeof(OtherMove)), (move.MoveStrategy(p(203)), typeof(ScoreMove)),
            (move.MoveStrategy(p(251)), typeof(Boss1Move)), (move.MoveStrategy(p(254)), typeof(Boss4Move)),
            (attack.AttackStrategy(101), typeof(Player1Atk)), (attack.AttackStrategy(105), typeof(Player5Atk)),
            (attack.AttackStrategy(201), typeof(ShieldAtk)), (attack.AttackStrategy(204), typeof(EnemyBombAtk)),
            (attack.AttackStrategy(208), typeof(EnemyEliteAtk)), (attack.AttackStrategy(301), typeof(NoneAtk)),
            (attack.AttackStrategy(251), typeof(Boss1Atk)), (attack.AttackStrategy(254), typeof(Boss4Atk)),
            (death.DeathStrategy(p(101)), typeof(DeathPlayer)), (death.DeathStrategy(p(202)), typeof(Death2)),
            (death.DeathStrategy(p(204)), typeof(Death4)), (death.DeathStrategy(p(210)), typeof(Death3)),
            (death.DeathStrategy(p(254)), typeof(Death1)),
            (hit.HitStrategy(101), typeof(PlayerHit)), (hit.HitStrategy(201), typeof(ShieldEnemyHit)),
            (hit.HitStrategy(205), typeof(EnemyHit)), (hit.HitStrategy(213), typeof(NullHit)),
            (hit.HitStrategy(251), typeof(Boss1Hit)), (hit.HitStrategy(254), typeof(Boss4Hit)),
        };
        foreach (var (got, want) in table) Assert.IsType(want, got);
        Assert.Null(attack.AttackStrategy(202)); // the plain troops shoot by their barrages only
        GameData.isteaching = true;
        Assert.IsType<boss4Teaching>(attack.AttackStrategy(254));
    }

    [Fact]
    public void BulletsGoBackToThePoolAsTheyCameSplitBackOffASideAndReadLineFeedTextShapes()
    {
        EnterLevel(1);
        PlaneM enemy = Plane<PlaneM>(202);
        GameObject shot = EngineLoop.Prefab("Shot", typeof(Bullet)), spark = EngineLoop.Prefab("Spark", typeof(Bullet));
        GameObject pools = Scenes.Obj("Pools", null, false);
        BulletPool pool = pools.AddComponent<BulletPool>();
        pool.pools = new[] { new BulletObject { id = 1, prefab = shot, count = 1 }, new BulletObject { id = 30, prefab = spark, count = 2 } };
        pools.SetActive(true);
        Func<string, List<Transform>> live = name => pool.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name == name).ToList();

        // a bullet that only a hit sends back to the pool hits a plane; taken again, it flies on
        Bullet b = pool.Pop(1).GetComponent<Bullet>();
        b.objID = 1; // as its shooter sets it
        GameHost.Run(0.1f);
        b.gameObject.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Assert.False(b.gameObject.activeSelf);
        Assert.Same(b.gameObject, pool.Pop(1));
        GameHost.Run(0.1f);
        Assert.True(b.gameObject.activeSelf);

        // one that splits at a bound: off a side (collider type 1) its parts turn back
        GameObject bound = Scenes.Obj("Bound");
        bound.tag = "Bound";
        bound.AddComponent<ColliderType>().type = 1;
        b.bounceBullet = b;
        b.bulletNum = 2;
        b.transform.eulerAngles = new Vector3(30, 90, 0);
        b.gameObject.SendMessage("OnTriggerEnter", bound.AddComponent<BoxCollider>());
        Assert.Equal(2, live("Spark(Clone)").Count);
        Assert.All(live("Spark(Clone)"), t => Assert.True(t.forward.x < 0));

        // a text shape saved with line feeds alone: a column a shot, a bullet for each 'o'
        BulletShoot gun = Scenes.Obj("Gun").AddComponent<BulletShoot>();
        gun.prefab = shot;
        gun.useTextShape = true;
        gun.textAsset = new TextAsset("o.o\n.o.\nooo");
        GameHost.Run(0.1f);
        Assert.Equal(3, gun.bulletCount);
        gun.Shoot();
        GameHost.Run(0.5f);
        Assert.Equal(6, live("Shot(Clone)").Count);
    }

    [Fact]
    public void TroopsScrollInTheBomberBlowsUpOnceAndSpritesFaceTheirCamera()
    {
        EnterLevel(1);
        // a tank (210) appears right of the screen and scrolls in
        PlaneM tank = Plane<PlaneM>(210);
        tank.normalanim = tank.gameObject.AddComponent<Animator>();
        tank.transform.position = new Vector3(8, 0, 0);
        var walk = new GroundMove1();
        for (int i = 0; i < 50; i++) walk.Move(tank);
        Assert.True(Camera.main.WorldToScreenPoint(tank.transform.position).x < Screen.width);

        // the bomber (204) counts down from 5 on screen, then blows up once
        PlaneM bomber = Plane<PlaneM>(204);
        Transform t = bomber.transform.GetChild(0);
        foreach (string n in "Enemy4/Bone002/Dummy001/Bone001/Canvas".Split('/')) t = Scenes.Obj(n, t).transform;
        Scenes.Ui<Text>("Text", t);
        bomber.normalanim = bomber.gameObject.AddComponent<Animator>();
        PlaneAssetManage.bombTrigger1 = EngineLoop.Prefab("BombTrigger1");
        PlaneAssetManage.bomb = EngineLoop.Prefab("Bomb");
        PlaneAssetManage.bomb.tag = "Bomb";
        var bomb = new EnemyBombAtk();
        for (int i = 0; i < 300; i++) bomb.AttackAI(bomber); // six seconds of frames
        Assert.Single(GameObject.FindGameObjectsWithTag("Bomb"));

        // a sprite faces its camera, turned by rotateAngle about Y
        GameObject eye = Scenes.Obj("eye");
        eye.transform.eulerAngles = new Vector3(20, 30, 0);
        BillboardSprite sprite = Scenes.Obj("sprite").AddComponent<BillboardSprite>();
        sprite.camera = eye.AddComponent<Camera>();
        sprite.rotateAngle = 90;
        GameHost.Run(0.1f);
        Assert.True(Vector3.Distance(Quaternion.Euler(0, 90, 0) * eye.transform.forward, sprite.transform.forward) < 0.001f);
    }

    [Fact]
    public void Boss1sLightningSkillHoldsTheBossUntilItsSecondBallIsOut()
    {
        EnterLevel(1);
        PlaneM crab = Plane<PlaneM>(251);
        PlaneAssetManage.boss1Skill4Xuli = EngineLoop.Prefab("Boss1Skill4Xuli");
        PlaneAssetManage.ballLightning = EngineLoop.Prefab("ballLightning");
        SkillManage._Instance.Skill_10(crab, new Vector3(-1.29f, 1.8f, 0));
        GameHost.Run(3); // charged at 1 s, a ball at 1 s and at 2.5 s, each followed by 1.5 s
        Assert.True(crab.isSkill);
        GameHost.RunUntil(() => !crab.isSkill);
    }

    [Fact]
    public void BossQteStepsThroughItsIndexAndTheButtonsResultDecidesTheBossesEnd()
    {
        EnterLevel(1);
        Player();
        QTEManager qte = QTEManager.Instance;
        Assert.False(qte.gameObject.activeSelf);
        foreach (int winType in new[] { 1, 2 })
        {
            Enemy boss = Plane<Enemy>(254, true);
            LevelManage._instance.bossPlane = boss;
            GameHost.Run(0.1f); // on screen: it fights, and can be hit
            boss.Hit(boss.plane.maxHp / 2); // a hit above a fifth of its hp readies the QTE
            Assert.True(qte.gameObject.activeSelf && !qte.isRunning);
            boss.Hit(boss.plane.maxHp); // it can't die before its QTE: left at 1 hp, the QTE begins
            Assert.True(boss.plane.hp == 1 && qte.isRunning && qte.index == 0);
            boss.Hit(1);
            LevelControl._Instance.isPause = true;
            GameHost.Run(2);
            Assert.True(boss.plane.hp == 1 && qte.index == 0);
            LevelControl._Instance.isPause = false;
            GameHost.RunUntil(() => qte.index == 3);
            // the order buttons (prefabs) tapped in turn give 2, a miss gives 1
            QTEButtonUIManage._Instance.winType = winType;
            GameHost.RunUntil(() => qte.index >= 6);
            Assert.Equal(winType == 2 ? 6 : 7, qte.index);
            GameHost.RunUntil(() => !qte.isRunning);
            Assert.Equal(winType == 2, qte.qteResult);
            Assert.Equal(winType == 2, boss.IsDeath);
        }
    }

    [Fact]
    public void AHealsMessageShownWhileTheLastOneFadesInStaysUpForItsWholeSecond()
    {
        EnterLevel(1);
        PresentPlayer p = Player();
        // the player's canvas (a prefab): its message Text
        p.planeCanvas = Scenes.Obj("Canvas", p.transform);
        Text text = Scenes.Ui<Text>("Text", p.planeCanvas.transform);
        p.planeCanvas.AddComponent<PlaneCanvasManage>();
        p.SetHp(0.1f);
        GameHost.Run(0.5f);
        p.SetHp(0.1f);
        for (float t = 0; t < 0.9f; t += Time.deltaTime)
        {
            EngineLoop.Step();
            Assert.True(text.color.a > 0);
        }
    }

    /// <summary>A roll that always comes out at the top of its range.</summary>
    class TopRoll : System.Random
    {
        public override int Next(int minValue, int maxValue) { return maxValue - 1; }
    }

    [Fact]
    public void DeadPlanesDropTheirTableGoodsAndTheirScoreCountsInTheWinGold()
    {
        GameHUD hud = EnterLevel(1);
        Player();
        PlaneM elite = Plane<PlaneM>(208);
        Assert.Equal(new[] { 610, 610, 610, 610, 610, 601 }, elite.plane.goodsID); // "610*5,601"
        elite.scoure = 1000;
        elite.Hit(elite.plane.hp); // each item prefab is looked up by its id; none is here
        Assert.True(elite.IsDeath);
        GameHost.RunUntil(() => hud.fenshu.text == "得分:1000");
        PlaneM troop = Plane<PlaneM>(202);
        troop.scoure = 10; // a score under 20 counts up too
        troop.Hit(troop.plane.hp);
        GameHost.RunUntil(() => hud.fenshu.text == "得分:1010");
        int gold = GameData.gold;
        GameHost.Tap("GameHUD", "openWin");
        Assert.Equal(gold + GameData.levelData[1].gold + 1000 / 50, GameData.gold);
    }
}
