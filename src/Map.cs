/*
 * Runs the level map. openLevelInfo fills the info panel for the chosen level and recomputes
 * GameData.power from the equipped hero, secondary weapon and wingman; kaishiyouxi then stores
 * that level in GameData.guanID and loads the level scene. The prize wheel spends a lottery
 * ticket, asks MyHttp for a result, spins to the returned slot and opens the prize form. kaishi
 * blocks new spins from the moment the ticket is spent until closeZhongjiang clears it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 关卡地图、大转盘
/// </summary>
public class Map : MonoBehaviour {

    public static Map Instance;

    /// <summary>
    /// 从公告进入时打开大转盘
    /// </summary>
    public static bool dazhuanpan;

    /// <summary>
    /// 提示框父物体
    /// </summary>
    public Transform parent;

    /// <summary>
    /// 关卡按钮图 类型0: 0未开1打开2通关 类型1: 3未开4已开 类型2: 5未开6已开
    /// </summary>
    public Sprite[] levelType;

    /// <summary>
    /// 关卡信息面板
    /// </summary>
    public GameObject levelInfoPanel;
    public Text levelName;
    public Text levelInfo;
    /// <summary>
    /// 道具购买按钮 3推荐主角
    /// </summary>
    public Image[] itemBuy;
    /// <summary>
    /// 已拥有推荐主角
    /// </summary>
    public GameObject tuijianZhuangbei;
    /// <summary>
    /// 道具数量 0变身 1护盾 2抽奖券
    /// </summary>
    public Text[] itemNum;

    /// <summary>
    /// 新手礼包按钮
    /// </summary>
    public GameObject xinshoulibao;

    /// <summary>
    /// 硬闯面板
    /// </summary>
    public GameObject yingchuangPanel;

    /// <summary>
    /// 大转盘
    /// </summary>
    public GameObject dazhuanpanPanel;
    public Transform zhuanpan;
    public bool kaishi;

    /// <summary>
    /// 中奖面板
    /// </summary>
    public GameObject zhongjiangPanel;
    public InputField phone;

    /// <summary>
    /// Set by openLevelInfo and read by kaishiyouxi, so starting uses the last level whose info
    /// panel was opened.
    /// </summary>
    int levelID;
    int zhongjiangID;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        setItemNum();
        xinshoulibao.SetActive(GameData.kaiguan_7 == 1 && GameData.xinshoulibao == 0);
        if (dazhuanpan)
        {
            dazhuanpan = false;
            dazhuanpanPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 关卡信息
    /// </summary>
    /// <param name="id"></param>
    public void openLevelInfo(int id)
    {
        Music.Instance().playSound(0);
        levelID = id;
        levelName.text = GameData.levelData[id].name;
        levelInfo.text = GameData.levelData[id].info;
        // The recommended-hero buy button hides once any of heroes 2, 3 or 4 is owned.
        bool you = GameBean.heroBean[2].yongyou == 1 || GameBean.heroBean[3].yongyou == 1 || GameBean.heroBean[4].yongyou == 1;
        itemBuy[3].gameObject.SetActive(!you);
        tuijianZhuangbei.SetActive(you);
        //战斗力：主角+副武器+僚机
        GameData.power = GameData.heroData[GameData.zhuangbeiID[0]].power[GameBean.heroBean[GameData.zhuangbeiID[0]].lv];
        if (GameData.zhuangbeiID[1] >= 0)
        {
            GameData.power += GameData.fuwuqiData[GameData.zhuangbeiID[1]].power[GameBean.fuwuqiBean[GameData.zhuangbeiID[1]].lv];
        }
        if (GameData.zhuangbeiID[2] >= 0)
        {
            GameData.power += GameData.liaojiData[GameData.zhuangbeiID[2]].power[GameBean.liaojiBean[GameData.zhuangbeiID[2]].lv];
        }
        setItemNum();
        levelInfoPanel.SetActive(true);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void kaishiyouxi()
    {
        Music.Instance().playSound(1);
        Lobby.gameType = 0;
        GameData.guanID = levelID;
        LoadLevel.loadLevel("Level0_0");
    }

    /// <summary>
    /// 硬闯
    /// </summary>
    public void openYingchuang()
    {
        yingchuangPanel.SetActive(true);
    }

    /// <summary>
    /// 道具数量
    /// </summary>
    public void setItemNum()
    {
        // The text slots are shifted by one: text 0 shows itemNum[1] and text 1 shows itemNum[2].
        itemNum[0].text = GameData.itemNum[1] + "";
        itemNum[1].text = GameData.itemNum[2] + "";
        itemNum[2].text = GameData.choujiangjuan + "";
    }

    /// <summary>
    /// 转动大转盘（消耗一张抽奖券）
    /// </summary>
    public void choujiang()
    {
        // Stops a second spin while one is pending or its prize panel is still open.
        if (kaishi)
        {
            return;
        }
        if (GameData.choujiangjuan > 0)
        {
            // The ticket is spent and saved before the request starts.
            GameData.choujiangjuan--;
            kaishi = true;
            setItemNum();
            SaveData.save();
            StartCoroutine(MyHttp.Instance.GetLotteryPlay());
        }
        else
        {
            GameData.Instance.openTips("抽奖券不足！");
        }
    }

    /// <summary>
    /// 转盘停在中奖格（8格）
    /// </summary>
    /// <param name="index"></param>
    public void kaishichoujiang(int index)
    {
        zhongjiangID = index;
        // Resetting to zero first makes every spin start from the same angle, so the end angle
        // depends only on index.
        zhuanpan.localEulerAngles = Vector3.zero;
        // Four full turns plus 45 degrees per slot, clockwise. For example, index 3 ends at -(1440
        // + 135) = -1575 degrees after 3 seconds, slowing toward the end.
        zhuanpan.DOLocalRotate(new Vector3(0, 0, -(360 * 4 + index * 45)), 3, RotateMode.FastBeyond360).SetEase(Ease.OutQuart).OnComplete(openZhongjiang);
    }

    void openZhongjiang()
    {
        phone.text = string.Empty;
        zhongjiangPanel.SetActive(true);
    }

    /// <summary>
    /// 提交中奖电话
    /// </summary>
    public void tijiao()
    {
        // The phone number and slot index are sent as one string, separated by a semicolon.
        StartCoroutine(MyHttp.Instance.GetLotteryPhone(phone.text + ";" + zhongjiangID));
    }

    public void closeZhongjiang()
    {
        zhongjiangPanel.SetActive(false);
        // Clearing kaishi here is what allows the next spin.
        kaishi = false;
    }

    /// <summary>
    /// 切换普通/英雄关卡 0普通 1英雄
    /// </summary>
    public void tabLevelType(int type)
    {
        GameData.levelType = type;
        // Reloads the map scene so that it rebuilds with the new level type.
        LoadLevel.loadNewLevel(LoadLevel.SceneName.Map.ToString());
    }

    /// <summary>
    /// 返回机库
    /// </summary>
    public void backLobby()
    {
        Music.Instance().playSound(1);
        LoadLevel.loadLevel(LoadLevel.SceneName.Lobby + "");
    }
}
