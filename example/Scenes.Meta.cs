/*
 * Registers the builders for the title, hangar, map and loading scenes and constructs each one. A
 * scene gets a root Canvas, its game components on child objects, and every serialized reference
 * those components read. AddShopAndLibao is shared with the level scene, and Lobby and Map add it
 * before the guide layer. Several array lengths come from GameData tables (zaixian, heroData,
 * levelData, goldData) when the builder runs, so those tables must already be filled then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The meta game's scenes: Cover (title), Lobby (hangar), Map (level map and prize wheel), Loading.
public static partial class Scenes
{
    static partial void RegisterMeta()
    {
        SceneManager.RegisterBuilder("Cover", BuildCover);
        SceneManager.RegisterBuilder("Lobby", BuildLobby);
        SceneManager.RegisterBuilder("Map", BuildMap);
        // The Loading scene is a single plain object carrying Loading, with no canvas.
        SceneManager.RegisterBuilder("Loading", () => Obj("Loading").AddComponent<Loading>());
    }

    static void BuildCover()
    {
        Transform canvas = Ui("Canvas").transform;
        UICreatePlayer cp = Obj("UICreatePlayer").AddComponent<UICreatePlayer>();
        cp.players = new GameObject[5];
        // Five player prefabs, Player0 to Player4, one per slot.
        for (int i = 0; i < cp.players.Length; i++) cp.players[i] = Prefab("Player" + i);
        StartHUD hud = Ui<StartHUD>("StartHUD", canvas);
        hud.parent = canvas;
        // duihuanPanel starts inactive, and GameObject.Find skips inactive objects, so
        // duihuanInput cannot be found by name until the panel is opened.
        hud.duihuanPanel = Ui("duihuanPanel", hud.transform, false);
        hud.duihuanInput = Ui<InputField>("duihuanInput", hud.duihuanPanel.transform);
    }

    static void BuildLobby()
    {
        Transform canvas = Ui("Canvas").transform;
        AddShopAndLibao(canvas);
        AddGuide();

        Zaixianjiangli z = Ui<Zaixianjiangli>("Zaixianjiangli", canvas);
        z.lingqu = Ui("lingqu", z.transform);
        z.tiao = Ui("tiao", z.transform);
        z.tiao1 = Ui<Image>("tiao1", z.tiao.transform);
        // One time icon and one time text per entry of GameData.zaixian, suffixed 0, 1 and on.
        z.timeIcon = UiObjs(GameData.zaixian.Length, "timeIcon", z.transform);
        z.timeText = Many<Text>(GameData.zaixian.Length, "timeText", z.transform);
        z.Tips = Ui<Text>("zaixianTips", z.transform);

        Lobby lobby = Ui<Lobby>("Lobby", canvas);
        Transform l = lobby.transform;
        lobby.parent = canvas;
        lobby.yindao_fuwuqiZhuangbei = Ui("yindao_fuwuqiZhuangbei", l).transform;
        lobby.heroName = Ui<Text>("heroName", l);
        lobby.heroInfo = Ui<Text>("heroInfo", l);
        lobby.zhuangbeiButton = Ui("zhuangbeiButton", l);
        lobby.yizhuangbei = Ui("yizhuangbei", l);
        // One red dot per hero in GameData.heroData.
        lobby.hongdian = UiObjs(GameData.heroData.Count, "hongdian", l);
        lobby.xiangqingPanel = Ui("xiangqingPanel", l, false);
        Transform x = lobby.xiangqingPanel.transform;
        lobby.lvText = Ui<Text>("lvText", x);
        lobby.attText = Ui<Text>("attText", x);
        lobby.hpText = Ui<Text>("hpText", x);
        lobby.upPriceText = Ui<Text>("upPriceText", x);
        // the sub-weapon's equip button is the one the guide lifts
        lobby.fuwuqiPanel = ZhuangbeiPanel("fuwuqiPanel", l, lobby.yindao_fuwuqiZhuangbei.gameObject);
        // Passing null makes ZhuangbeiPanel create its own zhuangbeiButton inside the wingman
        // panel.
        lobby.liaojiPanel = ZhuangbeiPanel("liaojiPanel", l, null);
    }

    /// <summary>
    /// Creates the panel root under parent along with its text children. A given zhuangbeiButton is
    /// used as it is and keeps its own parent; otherwise a new one is made under the panel.
    /// </summary>
    static Lobby.ZhuangbeiPanel ZhuangbeiPanel(string name, Transform parent, GameObject zhuangbeiButton)
    {
        Transform p = Ui(name, parent).transform;
        return new Lobby.ZhuangbeiPanel
        {
            name = Ui<Text>("name", p), info = Ui<Text>("info", p), lv = Ui<Text>("lv", p), power = Ui<Text>("power", p),
            upPrice = Ui<Text>("upPrice", p), zhuangbeiButton = zhuangbeiButton ?? Ui("zhuangbeiButton", p), yizhuangbei = Ui("yizhuangbei", p)
        };
    }

    static void BuildMap()
    {
        Transform canvas = Ui("Canvas").transform;
        AddShopAndLibao(canvas);
        AddGuide();

        Map map = Ui<Map>("Map", canvas);
        Transform m = map.transform;
        map.parent = canvas;
        map.levelType = Sprites(7);
        // OpenLevel reads its level index from its GameObject name: the buttons are named "0", "1", ...
        Transform levels = Ui("levels", m).transform;
        // One button per entry of GameData.levelData; its Image, the levelNum text and levelStar
        // all exist before OpenLevel is added.
        for (int i = 0; i < GameData.levelData.Count; i++)
        {
            GameObject b = Ui(i + "", levels);
            b.AddComponent<Image>();
            Ui<Text>("levelNum", b.transform);
            Ui("levelStar", b.transform);
            b.AddComponent<OpenLevel>();
        }
        map.levelInfoPanel = Ui("levelInfoPanel", m, false);
        Transform info = map.levelInfoPanel.transform;
        map.levelName = Ui<Text>("levelName", info);
        map.levelInfo = Ui<Text>("levelInfo", info);
        // The info panel has four itemBuy images while the map has three itemNum texts, and each
        // array is indexed on its own.
        map.itemBuy = Many<Image>(4, "itemBuy", info);
        map.tuijianZhuangbei = Ui("tuijianZhuangbei", info, false);
        map.itemNum = Many<Text>(3, "itemNum", m);
        map.xinshoulibao = Ui("xinshoulibao", m);
        map.yingchuangPanel = Ui("yingchuangPanel", m, false);
        map.dazhuanpanPanel = Ui("dazhuanpanPanel", m, false);
        map.zhuanpan = Ui("zhuanpan", map.dazhuanpanPanel.transform).transform;
        map.zhongjiangPanel = Ui("zhongjiangPanel", m, false);
        // The phone field's object is named phoneInput and sits under the inactive
        // zhongjiangPanel, so it stays hidden until that panel opens.
        map.phone = Ui<InputField>("phoneInput", map.zhongjiangPanel.transform);
    }

    /// Shop and Libao (gift packs) with every serialized field they touch; used by Lobby, Map and the level.
    public static void AddShopAndLibao(Transform canvas)
    {
        // Both the gold and the diamond rows take their count from goldData. For example, four
        // entries give goldBuy0 to goldBuy3 and also diamondBuy0 to diamondBuy3.
        int n = GameData.goldData.Count;
        Shop shop = Ui<Shop>("Shop", canvas);
        Transform s = shop.transform;
        shop.parent = canvas;
        shop.goldPlane = Ui("goldPlane", s, false);
        shop.goldObj = Ui("goldObj", shop.goldPlane.transform).transform;
        shop.diamondPlane = Ui("diamondPlane", s, false);
        shop.diamondObj = Ui("diamondObj", shop.diamondPlane.transform).transform;
        shop.huodePlane = Ui("huodePlane", s, false);
        shop.huodeObj = Ui("huodeObj", shop.huodePlane.transform).transform;
        shop.buttonType = Sprites(4);
        shop.goldBuy = Many<Image>(n, "goldBuy", shop.goldObj);
        shop.goldNum = Many<Text>(n, "goldNum", shop.goldObj);
        shop.goldPrice = Many<Text>(n, "goldPrice", shop.goldObj);
        shop.diamondBuy = Many<Image>(n, "diamondBuy", shop.diamondObj);
        shop.diamondNum = Many<Text>(n, "diamondNum", shop.diamondObj);
        shop.diamondPrice = Many<Text>(n, "diamondPrice", shop.diamondObj);
        shop.icon = Sprites(17);
        shop.huodeIcon = Ui<Image>("huodeIcon", shop.huodeObj);
        // openGuanggao sets guanggao.GetChild(0).GetChild(0)'s Image
        shop.guanggao = Ui("guanggao", s, false);
        // The lookup goes by index, so guanggaoFrame must stay guanggao's first child and
        // guanggaoImage the frame's first. Inserting a sibling ahead of either changes what is
        // found.
        Ui<Image>("guanggaoImage", Ui("guanggaoFrame", shop.guanggao.transform).transform);

        Libao libao = Ui<Libao>("Libao", canvas);
        Transform l = libao.transform;
        libao.parent = canvas;
        libao.daojulibaoSprite = Sprites(2);
        libao.buyType = Sprites(4);
        libao.closeType = Sprites(2);
        libao.libaoPlane = Ui("libaoPlane", l, false);
        // Twelve inactive packs, libao0 to libao11, are copied into a Transform array.
        GameObject[] packs = UiObjs(12, "libao", libao.libaoPlane.transform, false);
        libao.libao = new Transform[packs.Length];
        for (int i = 0; i < packs.Length; i++) libao.libao[i] = packs[i].transform;
        // The item-pack image lives on pack 7, libao7.
        libao.daojulibao = Ui<Image>("daojulibao", libao.libao[7]);
        // getCs moves each buy button's parent (a RectTransform)
        Transform buttons = Ui("libaoButtons", libao.libaoPlane.transform).transform;
        // All twelve sets of buy, close, cancel, price and hand objects share the single
        // libaoButtons parent, so moving any buy button's parent moves all of them.
        libao.buy = Many<Image>(12, "libaoBuy", buttons);
        libao.close = Many<Image>(12, "libaoClose", buttons);
        libao.quxiao = Many<Image>(12, "libaoQuxiao", buttons);
        libao.price = Many<Text>(12, "libaoPrice", buttons);
        libao.shou = UiObjs(12, "libaoShou", buttons);
        libao.gonggaoPanel = Ui("gonggaoPanel", l, false);
        libao.gonggaoObj = Ui("gonggaoObj", libao.gonggaoPanel.transform).transform;
        libao.gonggaoText = Ui<Text>("gonggaoText", libao.gonggaoObj);
        libao.dazhuanpanGonggao = Ui("dazhuanpanGonggao", l, false);
        libao.dazhuanpanGonggaoObj = Ui("dazhuanpanGonggaoObj", libao.dazhuanpanGonggao.transform).transform;
        libao.dazhuanpanText = Ui<Text>("dazhuanpanText", libao.dazhuanpanGonggaoObj);
        libao.yindao_jiaoxuelibaoBuy = Ui("yindao_jiaoxuelibaoBuy", l).transform;
    }

    /// <summary>
    /// Makes count UI objects named name plus index, all with the same active state.
    /// </summary>
    static GameObject[] UiObjs(int count, string name, Transform parent, bool active = true)
    {
        GameObject[] a = new GameObject[count];
        for (int i = 0; i < count; i++) a[i] = Ui(name + i, parent, active);
        return a;
    }

    static Sprite[] Sprites(int count)
    {
        Sprite[] a = new Sprite[count];
        // Each sprite wraps its own new 1x1 texture with a centred pivot, so every slot gets a
        // distinct blank sprite.
        for (int i = 0; i < count; i++) a[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        return a;
    }
}
