/*
 * Builds the level scenes object by object. Each registered builder calls BuildLevel, which
 * creates the camera, the guide layer, the level managers, the player and the HUD. It then fills
 * the serialized fields that the level code reads. The registrations differ only in the two
 * arguments: tutorial adds teachingManager, and a nonzero tryOut adds TryOutManager. The shop and
 * gift packs come last, as children of the HUD canvas that AddGameHUD returns.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The level's scenes: Level0_0 (every level of the map: LevelManage reads Level0_<GameData.guanID>) and
// level0_00 (the tutorial: the same level with teachingManager).
// The planes, bullets, items and effects are prefabs that Resources doesn't hold here.
public static partial class Scenes
{
    static partial void RegisterLevel()
    {
        SceneManager.RegisterBuilder("Level0_0", () => BuildLevel(false));
        // Each try-out registration passes its own id (3, 5, 7 or 9), and every lambda keeps the
        // value from its own iteration.
        SceneManager.RegisterBuilder("level0_00", () => BuildLevel(true));
        // the try-out levels: the level with TryOutManager (LevelManage reads Level0_00<id>)
        foreach (int id in new[] { 3, 5, 7, 9 })
            SceneManager.RegisterBuilder("Level00" + id, () => BuildLevel(false, id));
    }

    /// <summary>
    /// A tryOut of 0 means an ordinary or tutorial level; any positive id also adds a TryOutManager
    /// that holds that id.
    /// </summary>
    static void BuildLevel(bool tutorial, int tryOut = 0)
    {
        GameObject cam = Obj("Main Camera");
        // Camera.main looks for this MainCamera tag, and an orthographicSize of 3.6 gives a view
        // 7.2 world units tall.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 3.6f;
        cam.AddComponent<Animator>();

        Obj("LevelControl").AddComponent<LevelControl>();
        // the guide layer serves the tutorial and the try-out levels (TryOutManager); it wakes before
        // teachingManager, which reads it in Awake
        AddGuide();
        // teachingCamera is a bare GameObject with no Camera component, and it exists only in the
        // tutorial.
        if (tutorial) Obj("teachingManager").AddComponent<teachingManager>().camera = Obj("teachingCamera");
        Obj("PlaneManage").AddComponent<PlaneManage>();
        Obj("PlaneAssetManage").AddComponent<PlaneAssetManage>();
        // An empty pools array leaves BulletPool with no bullet types to pool.
        Obj("BulletPool").AddComponent<BulletPool>().pools = new BulletObject[0];
        Obj("EffManager").AddComponent<EffManager>();
        Obj("SkillManage").AddComponent<SkillManage>();
        Obj("GearReader").AddComponent<GearReader>();
        Obj("ItemManager").AddComponent<ItemManager>();
        // Prefabs(5, "WingPlane") yields WingPlane0 to WingPlane4, one per array slot.
        Obj("WingPlaneManager").AddComponent<WingPlaneManager>().wingPlanePrefabs = Prefabs(5, "WingPlane");
        Obj("LevelManage").AddComponent<LevelManage>();
        // TryOutManager is created after LevelManage, and only for the try-out scenes.
        if (tryOut > 0) Obj("TryOutManager").AddComponent<TryOutManager>().id = tryOut;
        Obj("QTEManager").AddComponent<QTEManager>();
        Obj("QTEButtonUIManage").AddComponent<QTEButtonUIManage>();

        GameObject player = Obj("Player");
        // DamageGear and FlameDamage recognise the player by this tag, so it must stay exactly
        // "Player".
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<DOTweenPath>();
        player.AddComponent<PresentPlayer>();

        // The HUD's transform becomes the parent of the shop and gift packs, so they sit on the
        // HUD canvas.
        AddShopAndLibao(AddGameHUD());
    }

    /// The guide layer (GuideControl): mask, hands, the lifted targets' parent and the talk panel prefab.
    static void AddGuide()
    {
        // Ui<Canvas> puts a Canvas on the root, and GuideControl shares that same GameObject.
        GuideControl guide = Ui<Canvas>("GuideControl").gameObject.AddComponent<GuideControl>();
        // GuideCamera starts inactive, so the mask, the target parent and both hands under it stay
        // hidden until it is switched on; the hands are also inactive themselves.
        guide.p_guideCamera = Ui("GuideCamera", guide.transform, false);
        Transform g = guide.p_guideCamera.transform;
        guide.mask = Ui("mask", g);
        guide.targetParent = Ui("target", g).transform;
        guide.guideHand = Ui("guideHand", g, false);
        guide.guideHand_drag = Ui("guideHand_drag", g, false);

        GameObject talk = Prefab("TalkingControl");
        TalkingControl t = talk.AddComponent<TalkingControl>();
        t.backLeft = Ui("backLeft", talk.transform, false);
        t.backRight = Ui("backRight", talk.transform, false);
        // Each talk text is a child of its bubble, so hiding backLeft or backRight hides its text
        // too.
        t.talkTxt = Ui<Text>("talkTxt", t.backLeft.transform);
        t.talkTxt2 = Ui<Text>("talkTxt2", t.backRight.transform);
        t.tx1 = Ui<Image>("tx1", talk.transform);
        t.tx2 = Ui<Image>("tx2", talk.transform);
        t.name1 = Ui<Text>("name1", talk.transform);
        t.name2 = Ui<Text>("name2", talk.transform);
        t.txSprite = Sprites(2);
        // The talk object is handed to GuideControl as a prefab and is not parented under the
        // guide.
        guide.talkPrefab = talk;
    }

    /// The level's HUD, on its canvas: top and bottom bars, item buttons, and the pause, win, card, lose,
    /// revive, not-enough-items and gold-grab panels.
    static Transform AddGameHUD()
    {
        GameHUD hud = Ui<Canvas>("GameHUD").gameObject.AddComponent<GameHUD>();
        Transform h = hud.transform;
        // The HUD is its own parent, while Shop, Libao, Lobby and Map take the outer canvas.
        hud.parent = h;

        hud.topPanel = Ui("topPanel", h);
        Transform top = hud.topPanel.transform;
        hud.touxiangSprite = Sprites(15);
        hud.touxiang = Ui<Image>("touxiang", top);
        hud.heroHp = Ui<Image>("heroHp", top);
        hud.fenshu = Ui<Text>("fenshu", top);
        // The boss bar starts inactive, and the boss portrait and hp fill are its children, so
        // they show and hide with it.
        hud.bossHpImage = Ui("bossHpImage", top, false);
        hud.bossTouxiangSprite = Sprites(2);
        hud.bossTouxiang = Ui<Image>("bossTouxiang", hud.bossHpImage.transform);
        hud.bossHp = Ui<Image>("bossHp", hud.bossHpImage.transform);
        hud.jinggao = Ui("jinggao", h, false);

        hud.bottomPanel = Ui("bottomPanel", h);
        Transform bottom = hud.bottomPanel.transform;
        // skill, itemNum, itemBuy and itemPrice each hold two entries, suffixed 0 and 1 and
        // matched by index.
        hud.skill = UiObjs(2, "skill", bottom);
        hud.itemNum = Many<Text>(2, "itemNum", bottom);
        hud.shouzhi = Ui("shouzhi", bottom, false);
        hud.buttonType = Sprites(4);
        hud.itemBuy = Many<Image>(2, "itemBuy", bottom);
        hud.itemPrice = Many<Text>(2, "itemPrice", bottom);

        // Each popup panel from here on starts inactive and has an inner object whose transform
        // the HUD keeps. The panel's children are active themselves but stay hidden until the
        // panel opens.
        hud.pausePanel = Ui("pausePanel", h, false);
        hud.pauseObj = Ui("pauseObj", hud.pausePanel.transform).transform;
        hud.yinyue = Ui<Toggle>("yinyue", hud.pauseObj);
        hud.yinxiao = Ui<Toggle>("yinxiao", hud.pauseObj);

        hud.winPanel = Ui("winPanel", h, false);
        hud.winObj = Ui("winObj", hud.winPanel.transform).transform;
        hud.winDefenObj = Ui("winDefenObj", hud.winObj);
        hud.winDefenText = Ui<Text>("winDefenText", hud.winDefenObj.transform);
        hud.winJinbiObj = Ui("winJinbiObj", hud.winObj, false);
        hud.winJinbiText = Ui<Text>("winJinbiText", hud.winJinbiObj.transform);
        hud.shousheng = Ui("shousheng", hud.winObj, false);
        hud.winShoushengText = Ui<Text>("winShoushengText", hud.shousheng.transform);
        hud.winJixu = Ui("winJixu", hud.winObj, false);

        hud.choujiangPanel = Ui("choujiangPanel", h, false);
        hud.choujiangObj = Ui("choujiangObj", hud.choujiangPanel.transform).transform;
        Transform c = hud.choujiangObj;
        hud.choujiangPrice = Ui<Text>("choujiangPrice", c);
        // Six cards with six glows, icons and names, matched by index from kapai0 to kapai5.
        hud.choujiangkapai = Many<SkeletonGraphic>(6, "kapai", c);
        hud.actionEnd = true; // the cards can be picked (set in the scene)
        hud.choujiangIcon = Sprites(15);
        hud.jiangpinGuang = Many<Image>(6, "jiangpinGuang", c);
        hud.jiangpinIcon = Many<Image>(6, "jiangpinIcon", c);
        hud.jiangpinName = Many<Text>(6, "jiangpinName", c);
        hud.choujiangClose = Ui("choujiangClose", c, false);
        hud.quanbugoumai = Ui("quanbugoumai", c);
        hud.quanbugoumai.AddComponent<Image>();
        hud.quanbulingquType = Sprites(3);
        hud.quxiao = Ui("quxiao", c, false);

        hud.losePanel = Ui("losePanel", h, false);
        hud.loseObj = Ui("loseObj", hud.losePanel.transform).transform;
        hud.loseItemNum = Many<Text>(2, "loseItemNum", hud.loseObj);
        // loseObjList holds a single inactive entry, loseObjList0.
        hud.loseObjList = UiObjs(1, "loseObjList", hud.loseObj, false);

        hud.fuhuoPanel = Ui("fuhuoPanel", h, false);
        hud.fuhuoObj = Ui("fuhuoObj", hud.fuhuoPanel.transform).transform;
        hud.fuhuoPriceText = Ui<Text>("fuhuoPriceText", hud.fuhuoObj);

        hud.daojubuzuPanel = Ui("daojubuzuPanel", h, false);
        hud.daojubuzuObj = Ui("daojubuzuObj", hud.daojubuzuPanel.transform).transform;
        hud.daojubuzuItemNum = Many<Text>(2, "daojubuzuItemNum", hud.daojubuzuObj);

        hud.goldPanel = Ui("goldPanel", h, false);
        Transform gold = hud.goldPanel.transform;
        hud.goldClose = Ui("goldClose", gold);
        hud.goldStr1 = Ui("goldStr1", gold);
        hud.goldStr2 = Ui("goldStr2", gold);
        hud.goldStr3 = Ui("goldStr3", gold);
        hud.goldLingqu = Ui("goldLingqu", gold);
        hud.goldQueding = Ui("goldQueding", gold);
        hud.goldPrice = Ui("goldPrice", gold);
        hud.zhizhen = Ui<Image>("zhizhen", gold);
        hud.goldNumText = Ui<Text>("goldNumText", gold);
        // Every gold-panel child is created active, so only goldPanel itself decides whether they
        // show.
        hud.baojinbi = Ui<ParticleSystem>("baojinbi", gold);
        return h;
    }

    static GameObject[] Prefabs(int count, string name)
    {
        GameObject[] a = new GameObject[count];
        for (int i = 0; i < count; i++) a[i] = Prefab(name + i);
        return a;
    }
}
