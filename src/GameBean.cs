/*
 * Builds the player's save records as four static lists, each sized to the row count of the
 * matching GameData table. Start registers the first instance and runs init, which fills defaults
 * and then calls SaveData.read. It reads the GameData lists, so GameData.Awake must have loaded
 * them first. Unity runs every Awake in a scene before any Start, which gives that order for
 * objects placed together; with an empty table the matching list stays empty.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 存档数据
/// </summary>
public class GameBean : MonoBehaviour {

    private static GameBean _instance;

    /// <summary>
    /// 英雄
    /// </summary>
    public static List<HeroBean> heroBean = new List<HeroBean>();

    /// <summary>
    /// 副武器
    /// </summary>
    public static List<ZhuangbeiBean> fuwuqiBean = new List<ZhuangbeiBean>();

    /// <summary>
    /// 僚机
    /// </summary>
    public static List<ZhuangbeiBean> liaojiBean = new List<ZhuangbeiBean>();

    /// <summary>
    /// 关卡
    /// </summary>
    public static List<LevelBean> levelBean = new List<LevelBean>();


    #region 构造函数
    public static GameBean Instance
    {
        get {
            if (_instance == null)
            {
                _instance = new GameBean();
            }
            return _instance;
        }
    }

    public void Start()
    {
        // While a registered instance exists, a later copy destroys its own GameObject before
        // init, so the static lists are not appended a second time.
        if (_instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        _instance = this;

        init();
    }
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    private void init()
    {
        newHero();
        newFuwuqi();
        newLiaoji();
        newLevel();
        // Runs after the four new* calls, so each list already holds its full set of default
        // entries when it is called.
        SaveData.read();
    }
    /// <summary>
    /// 实例化主角
    /// </summary>
    private void newHero()
    {
        for (int i = 0; i < GameData.heroData.Count; i++)
        {
            HeroBean h = new HeroBean();
            h.isLock = 1;
            // Only the first hero gets zhuangbei 1, which lines up with GameData.zhuangbeiID
            // starting with 0 in its hero slot.
            if (i == 0)
                h.zhuangbei = 1;

            heroBean.Add(h);
        }
        Debug.Log("主角bean长度============="+ heroBean.Count);
    }
    /// <summary>
    /// 实例化副武器
    /// </summary>
    private void newFuwuqi()
    {
        for (int i = 0; i < GameData.fuwuqiData.Count; i++)
        {
            ZhuangbeiBean h = new ZhuangbeiBean();
            h.isLock = 1;
            fuwuqiBean.Add(h);
        }
        Debug.Log("副武器bean长度=============" + fuwuqiBean.Count);
    }
    /// <summary>
    /// 实例化僚机
    /// </summary>
    private void newLiaoji()
    {
        for (int i = 0; i < GameData.liaojiData.Count; i++)
        {
            ZhuangbeiBean h = new ZhuangbeiBean();
            h.isLock = 1;
            liaojiBean.Add(h);
        }
        Debug.Log("僚机bean长度=============" + liaojiBean.Count);
    }
    /// <summary>
    /// 实例化关卡
    /// </summary>
    private void newLevel()
    {
        for (int i = 0; i < GameData.levelData.Count; i++)
        {
            LevelBean l = new LevelBean();
            // Only the first level gets star and starYX set to 1; every other entry keeps the
            // LevelBean defaults.
            if (i == 0)
            {
                l.star = 1;
                l.starYX = 1;
            }
            levelBean.Add(l);
        }
        Debug.Log("关卡bean长度=============" + levelBean.Count);
    }

}
