using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 机库（大厅）
/// </summary>
public class Lobby : MonoBehaviour {

    public static Lobby Instance;

    /// <summary>
    /// 游戏模式 0从地图进入关卡 大于0从机库进入关卡（结束后返回机库）
    /// </summary>
    public static int gameType;
    /// <summary>
    /// 返回机库时打开升级面板
    /// </summary>
    public static bool up;

    /// <summary>
    /// 提示框父物体
    /// </summary>
    public Transform parent;
    /// <summary>
    /// 引导：副武器装备按钮
    /// </summary>
    public Transform yindao_fuwuqiZhuangbei;

    /// <summary>
    /// 当前显示的主角ID
    /// </summary>
    public int heroID;

    public Text heroName;
    public Text heroInfo;
    /// <summary>
    /// 装备按钮、已装备标记
    /// </summary>
    public GameObject zhuangbeiButton;
    public GameObject yizhuangbei;
    /// <summary>
    /// 主角红点
    /// </summary>
    public GameObject[] hongdian;

    /// <summary>
    /// 详情（升级）面板
    /// </summary>
    public GameObject xiangqingPanel;
    public Text lvText;
    public Text attText;
    public Text hpText;
    public Text upPriceText;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        tabHero(GameData.zhuangbeiID[0]);
        setHongdian(0);
        if (up)
        {
            up = false;
            openXiangqing(GameData.zhuangbeiID[0]);
        }
        if (GameData.kaiguan_guanggao == 1 && AdManager.Instance.getImage() != null)
        {
            Shop.Instance.openGuanggao(AdManager.Instance.getImage());
        }
        //公告（每次启动一次），关闭后接大转盘公告或礼包
        if (Libao.gonggaoNum > 0 && GameData.noitce.Count > 0)
        {
            Libao.Instance.gonggaoText.text = string.Join("\n", GameData.noitce.ToArray());
            Libao.Instance.openGonggao();
        }
    }

    /// <summary>
    /// 是否拥有（初始主角默认拥有）
    /// </summary>
    bool yongyou(int id)
    {
        return id == 0 || GameBean.heroBean[id].yongyou == 1;
    }

    /// <summary>
    /// 切换显示的主角
    /// </summary>
    /// <param name="id"></param>
    public void tabHero(int id)
    {
        heroID = id;
        heroName.text = GameData.heroData[id].name;
        heroInfo.text = GameData.heroData[id].info;
        zhuangbeiButton.SetActive(GameData.zhuangbeiID[0] != id);
        yizhuangbei.SetActive(GameData.zhuangbeiID[0] == id);
        if (GameBean.heroBean[id].isNew == 1)
        {
            GameBean.heroBean[id].isNew = 0;
            setHongdian(0);
            SaveData.save();
        }
        showUpdataHero(0);
        if ((GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) && !yongyou(id))
        {
            buyHero();
        }
    }

    /// <summary>
    /// 装备当前显示的主角，未拥有则打开该主角的礼包
    /// </summary>
    public void zhuangbeiHero()
    {
        Music.Instance().playSound(0);
        if (!yongyou(heroID))
        {
            buyHero();
            return;
        }
        GameBean.heroBean[GameData.zhuangbeiID[0]].zhuangbei = 0;
        GameBean.heroBean[heroID].zhuangbei = 1;
        GameData.zhuangbeiID[0] = heroID;
        zhuangbeiButton.SetActive(false);
        yizhuangbei.SetActive(true);
        SaveData.save();
    }

    /// <summary>
    /// 主角1-4的礼包
    /// </summary>
    void buyHero()
    {
        switch (heroID)
        {
            case 1:
                Libao.Instance.openLibao3();
                break;
            case 2:
                Libao.Instance.openLibao4();
                break;
            case 3:
                Libao.Instance.openLibao5();
                break;
            case 4:
                Libao.Instance.openLibao6();
                break;
        }
    }

    /// <summary>
    /// 红点 0主角（新获得）
    /// </summary>
    /// <param name="type"></param>
    public void setHongdian(int type)
    {
        if (type == 0)
        {
            for (int i = 0; i < hongdian.Length; i++)
            {
                hongdian[i].SetActive(GameBean.heroBean[i].isNew == 1);
            }
        }
    }

    /// <summary>
    /// 刷新当前主角的升级面板 show 1同时打开面板
    /// </summary>
    /// <param name="show"></param>
    public void showUpdataHero(int show)
    {
        if (show == 1)
        {
            xiangqingPanel.SetActive(true);
        }
        HeroData data = GameData.heroData[heroID];
        int lv = GameBean.heroBean[heroID].lv;
        lvText.text = "Lv." + (lv + 1);
        attText.text = data.att[lv] + "";
        hpText.text = data.hp[lv] + "";
        if (lv >= data.att.Length - 1)
        {
            upPriceText.text = "已满级";
        }
        else
        {
            upPriceText.text = data.upPrice[lv] + "";
        }
    }

    /// <summary>
    /// 打开主角详情
    /// </summary>
    /// <param name="id"></param>
    public void openXiangqing(int id)
    {
        tabHero(id);
        showUpdataHero(1);
    }

    /// <summary>
    /// 打开礼包
    /// </summary>
    public void openLibao()
    {
        Libao.Instance.openLibao12();
    }

    /// <summary>
    /// 一键满级（计费）
    /// </summary>
    public void buyAll()
    {
        SdkControl.onBilling(15);
    }

    /// <summary>
    /// 一键满级成功：当前主角升到最高级
    /// </summary>
    public void yijianmanjiOK()
    {
        GameBean.heroBean[heroID].lv = GameData.heroData[heroID].att.Length - 1;
        showUpdataHero(0);
        GameData.openHuode(0, heroID);
        SaveData.save();
    }

    /// <summary>
    /// 试玩当前显示的主角（主角1-4的试玩关卡3、5、7、9）
    /// </summary>
    public void shiwan()
    {
        if (heroID > 0)
        {
            Music.Instance().playSound(1);
            LoadLevel.loadLevel("Level00" + (heroID * 2 + 1));
        }
    }

    /// <summary>
    /// 进入地图
    /// </summary>
    public void goMap()
    {
        Music.Instance().playSound(1);
        LoadLevel.loadLevel(LoadLevel.SceneName.Map + "");
    }
}
