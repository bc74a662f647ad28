/*
 * Drives the hangar screen for the hero, secondary weapon and wingman. Tab methods fill panels
 * from the GameData tables and the GameBean save records; upgrade methods spend gold or diamonds
 * through shengji; equip methods move the zhuangbei flag and write GameData.zhuangbeiID, then call
 * SaveData.save. zhuangbeiID holds the equipped hero, secondary weapon and wingman at indexes 0, 1
 * and 2, and a negative value in slot 1 or 2 means nothing is equipped. A level lv indexes the
 * per-level arrays, so the maximum level is the array length minus one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 机库（大厅）
/// </summary>
public class Lobby : MonoBehaviour {

    /// <summary>
    /// Set in Awake so that other panels can call back into the hangar.
    /// </summary>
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

    /// <summary>
    /// 副武器、僚机面板：名字、介绍、等级、战斗力、升级价格、装备按钮、已装备标记
    /// </summary>
    [System.Serializable]
    public class ZhuangbeiPanel
    {
        public Text name;
        public Text info;
        public Text lv;
        public Text power;
        public Text upPrice;
        public GameObject zhuangbeiButton;
        public GameObject yizhuangbei;
    }
    /// <summary>
    /// One shared layout class lets showZhuangbei fill either panel.
    /// </summary>
    public ZhuangbeiPanel fuwuqiPanel;
    public ZhuangbeiPanel liaojiPanel;

    /// <summary>
    /// 当前显示的副武器、僚机ID
    /// </summary>
    public int fuwuqiID;
    public int liaojiID;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The equipped hero is shown first. Secondary weapon and wingman ids of -1 are clamped to
        // 0, so those panels show the first entry, which then reads as not equipped.
        tabHero(GameData.zhuangbeiID[0]);
        tabFuwuqi(Mathf.Max(GameData.zhuangbeiID[1], 0));
        tabLiaoji(Mathf.Max(GameData.zhuangbeiID[2], 0));
        setHongdian(0);
        // up is a one-shot flag, cleared before use so that a later return to the hangar does not
        // reopen the panel.
        if (up)
        {
            up = false;
            openXiangqing(GameData.zhuangbeiID[0]);
        }
        // The ad panel opens only when kaiguan_guanggao is 1 and an ad image is available.
        if (GameData.kaiguan_guanggao == 1 && AdManager.Instance.getImage() != null)
        {
            Shop.Instance.openGuanggao(AdManager.Instance.getImage());
        }
        //公告（每次启动一次），关闭后接大转盘公告或礼包
        if (Libao.gonggaoNum > 0 && GameData.notice.Count > 0)
        {
            // All notice lines are joined with newlines into one text block.
            Libao.Instance.gonggaoText.text = string.Join("\n", GameData.notice.ToArray());
            Libao.Instance.openGonggao();
        }
        //新手引导第100步：机库的对话
        if (GameData.guideProgress == 100)
        {
            // The coroutine runs on this behaviour, so the dialog sequence stops if the hangar
            // object is destroyed.
            StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
        }
    }

    /// <summary>
    /// 是否拥有（初始主角默认拥有）
    /// </summary>
    bool yongyou(int id)
    {
        // Hero 0 counts as owned without its record being checked.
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
        // The button and the marker are opposites: exactly one of them is active.
        zhuangbeiButton.SetActive(GameData.zhuangbeiID[0] != id);
        yizhuangbei.SetActive(GameData.zhuangbeiID[0] == id);
        // Viewing a new hero clears its new flag, refreshes the red dots and saves at once.
        if (GameBean.heroBean[id].isNew == 1)
        {
            GameBean.heroBean[id].isNew = 0;
            setHongdian(0);
            SaveData.save();
        }
        showUpdataHero(0);
        // With either switch on, just browsing to an unowned hero opens its pack.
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
        // The old hero is unflagged before the new one is flagged; if both are the same hero, the
        // second write leaves it flagged.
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
        // Only heroes 1 to 4 have a pack; any other id does nothing.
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
            // Dots map one to one onto hero ids, so hongdian must not be longer than heroBean.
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
        // The displayed level is one-based: lv 0 shows Lv.1.
        lvText.text = "Lv." + (lv + 1);
        attText.text = data.att[lv] + "";
        hpText.text = data.hp[lv] + "";
        // The maximum level is att.Length - 1. For example, with 10 entries, lv 9 shows the
        // max-level text instead of a price.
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
    /// 升级当前主角
    /// </summary>
    public void updataHero()
    {
        HeroData data = GameData.heroData[heroID];
        // Passing att.Length as maxLv ties the hero's level cap to its attack table.
        if (shengji(GameBean.heroBean[heroID].lv, data.att.Length, data.upType, data.upPrice))
        {
            GameBean.heroBean[heroID].lv++;
            showUpdataHero(0);
            SaveData.save();
        }
    }

    /// <summary>
    /// 升级一级：未满级时花费upPrice[lv]（upType 0金币 1钻石），不足时打开购买窗口
    /// </summary>
    bool shengji(int lv, int maxLv, int[] upType, int[] upPrice)
    {
        Music.Instance().playSound(0);
        // At maxLv - 1 it returns false without charging or opening a shop.
        if (lv >= maxLv - 1)
        {
            return false;
        }
        // upType and upPrice are indexed by the current level, so each level has its own currency
        // and cost. For example, lv 2 with upType[2] = 1 and upPrice[2] = 50 spends 50 diamonds.
        if (upType[lv] == 0)
        {
            if (GameData.gold < upPrice[lv])
            {
                // When funds are short, the purchase window opens and nothing is charged.
                GameData.openGold();
                return false;
            }
            GameData.gold -= upPrice[lv];
        }
        else
        {
            if (GameData.diamond < upPrice[lv])
            {
                GameData.openDiamond();
                return false;
            }
            GameData.diamond -= upPrice[lv];
        }
        return true;
    }

    /// <summary>
    /// 切换显示的副武器
    /// </summary>
    public void tabFuwuqi(int id)
    {
        fuwuqiID = id;
        showZhuangbei(fuwuqiPanel, GameData.fuwuqiData[id], GameBean.fuwuqiBean[id], GameData.zhuangbeiID[1] == id);
    }

    /// <summary>
    /// 切换显示的僚机
    /// </summary>
    public void tabLiaoji(int id)
    {
        liaojiID = id;
        showZhuangbei(liaojiPanel, GameData.liaojiData[id], GameBean.liaojiBean[id], GameData.zhuangbeiID[2] == id);
    }

    /// <summary>
    /// Shared by both tabs. As on the hero panel, the level shown is lv + 1, and the cap is the
    /// last index of power.
    /// </summary>
    void showZhuangbei(ZhuangbeiPanel panel, ZhuangbeiData data, ZhuangbeiBean bean, bool isZhuangbei)
    {
        panel.name.text = data.name;
        panel.info.text = data.info;
        panel.lv.text = "Lv." + (bean.lv + 1);
        panel.power.text = data.power[bean.lv] + "";
        if (bean.lv >= data.power.Length - 1)
        {
            panel.upPrice.text = "已满级";
        }
        else
        {
            panel.upPrice.text = data.upPrice[bean.lv] + "";
        }
        panel.zhuangbeiButton.SetActive(!isZhuangbei);
        panel.yizhuangbei.SetActive(isZhuangbei);
    }

    /// <summary>
    /// 装备当前显示的副武器（已拥有）；引导提起的装备按钮放回原处
    /// </summary>
    public void zhuangbeiFuwuqi()
    {
        Music.Instance().playSound(0);
        // The button sits under targetParent only while the tutorial has lifted it. It is put back
        // and the guide camera is closed before equipping, whether or not equipping succeeds.
        if (yindao_fuwuqiZhuangbei.parent == GuideControl.instance.targetParent)
        {
            GuideControl.instance.setTargetParentOld(yindao_fuwuqiZhuangbei);
            GuideControl.instance.p_guideCamera.SetActive(false);
        }
        if (zhuangbei(GameBean.fuwuqiBean, 1, fuwuqiID))
        {
            tabFuwuqi(fuwuqiID);
        }
    }

    /// <summary>
    /// 装备当前显示的僚机（已拥有）
    /// </summary>
    public void zhuangbeiLiaoji()
    {
        Music.Instance().playSound(0);
        if (zhuangbei(GameBean.liaojiBean, 2, liaojiID))
        {
            tabLiaoji(liaojiID);
        }
    }

    /// <summary>
    /// 装备 type 1副武器 2僚机
    /// </summary>
    bool zhuangbei(List<ZhuangbeiBean> beans, int type, int id)
    {
        // Unowned items are refused without feedback, and the caller then skips the panel refresh.
        if (beans[id].yongyou != 1)
        {
            return false;
        }
        // A negative id means nothing of this type is equipped, so there is no old flag to clear.
        if (GameData.zhuangbeiID[type] >= 0)
        {
            beans[GameData.zhuangbeiID[type]].zhuangbei = 0;
        }
        beans[id].zhuangbei = 1;
        GameData.zhuangbeiID[type] = id;
        SaveData.save();
        return true;
    }

    /// <summary>
    /// 升级当前副武器
    /// </summary>
    public void updataFuwuqi()
    {
        if (updataZhuangbei(GameData.fuwuqiData[fuwuqiID], GameBean.fuwuqiBean[fuwuqiID]))
        {
            tabFuwuqi(fuwuqiID);
        }
    }

    /// <summary>
    /// 升级当前僚机
    /// </summary>
    public void updataLiaoji()
    {
        if (updataZhuangbei(GameData.liaojiData[liaojiID], GameBean.liaojiBean[liaojiID]))
        {
            tabLiaoji(liaojiID);
        }
    }

    /// <summary>
    /// 升级副武器、僚机（未拥有不能升级）
    /// </summary>
    bool updataZhuangbei(ZhuangbeiData data, ZhuangbeiBean bean)
    {
        // Ownership is checked first, and the check short-circuits: an unowned item never reaches
        // shengji, so no sound plays and nothing is charged.
        if (bean.yongyou != 1 || !shengji(bean.lv, data.power.Length, data.upType, data.upPrice))
        {
            return false;
        }
        bean.lv++;
        SaveData.save();
        return true;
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
        // Jumps straight to the last index of att, the same cap that showUpdataHero uses.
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
        // Hero 0 has no trial. For example, hero 3 loads Level007, since 3 * 2 + 1 = 7.
        if (heroID > 0)
        {
            Music.Instance().playSound(1);
            // gameType 1 marks a launch from the hangar, so the level returns here when it ends.
            gameType = 1;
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
