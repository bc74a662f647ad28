/*
 * Holds the single PlaneManage instance that every craft reads its data from. Awake fills the
 * dictionaries from tab-separated text tables loaded by MyTools.loadTxt: weapons first, then
 * player, enemy, enemy-hero and boss craft through the shared LoadString parser, then the
 * planeTypeValue numbers used by PlaneM.BulletAI. It also creates the PlanePlant and BulletManage
 * helpers that PlaneM reaches through _Instance to assemble models and bullet patterns. The tables
 * must be loaded before any PlaneM.Start runs, because assembly only looks entries up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaneManage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later PlaneManage replaces the reference.
    /// </summary>
    private static PlaneManage _instance;                                                  //该对象的访问口
    [HideInInspector]
    public PlanePlant planePlant;                                                          //飞机制作类
    [HideInInspector]
    public BulletManage bulletMange;
    public static PlaneManage _Instance
    {
        get
        {
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }
    /// <summary>
    /// Player rows are keyed by numeric id. The enemy, enemy-hero and boss tables are keyed by the
    /// full first-column text, such as "205_3", which AssemblePlane rebuilds from the id and
    /// GameData.guanID.
    /// </summary>
    public Dictionary<int, PlaneInfo> playerPlaneDic = new Dictionary<int, PlaneInfo>();   //玩家飞机数据字典表
    public Dictionary<string, PlaneInfo> enemyPlaneDic = new Dictionary<string, PlaneInfo>();//敌机数据字典表
    public Dictionary<string, PlaneInfo> enemyHeroPlaneDic = new Dictionary<string, PlaneInfo>();//敌机数据字典表
    public Dictionary<string, PlaneInfo> bossPlaneDic = new Dictionary<string, PlaneInfo>();//Boss 敌机数据字典表
    public Dictionary<int, WeapansInfo> weapansDic = new Dictionary<int, WeapansInfo>();   //副武器数据字典表
    /// <summary>
    /// Three rows of up to five values read from BulletChange; BulletAI uses row 0, indexed by hero
    /// id - 101.
    /// </summary>
    public float[,] planeTypeValue = new float[3, 5];
   #region Init
    private void Awake()
    {
        _Instance = this;
        planePlant = new PlanePlant();
        bulletMange = new BulletManage();
        LoadWeapans();
        LoadPlayerPlane();
        LoadEnemyPlane();
        LoadEnemyHeroPlane();
        LoadBossPlane();
        LoadPlaneTypeValue();
    }

    /// <summary>
    /// 加载玩家飞机数据（字典表）
    /// </summary>
    private void LoadPlayerPlane()
    {
        string str = MyTools.loadTxt("Player");
        LoadString(str, 0);
    }

    /// <summary>
    /// 加载敌机飞机数据（字典表）
    /// </summary>
    private void LoadEnemyPlane()
    {
        string str = MyTools.loadTxt("Enemy");
        LoadString(str, 1);
    }

    /// <summary>
    /// 加载敌人打死累加器数据（字典表）
    /// </summary>
    private void LoadEnemyHeroPlane()
    {
        string str = MyTools.loadTxt("EnemyHero");
        LoadString(str, 3);
    }

    /// <summary>
    /// 加载Boss飞机数据（字典表）
    /// </summary>
    private void LoadBossPlane()
    {
        string str = MyTools.loadTxt("Boss");
        LoadString(str, 2);
    }
    
    /// <summary>
    /// 加载副武器数据（字典表）
    /// </summary>
    public void LoadWeapans()
    {
        // The first line is a header and is skipped. Columns are id, name, model, attack,
        // atkInterval and comma-separated barrage ids; a repeated id makes Dictionary.Add throw.
        string str = MyTools.loadTxt("Weapans");
        string[] strList = str.Split('\n');
        for (int i = 1; i < strList.Length; i++)
        {
            string[] info = strList[i].Split('\t');
            WeapansInfo wi = new WeapansInfo();
            wi.id = int.Parse(info[0]);
            wi.name = info[1];
            wi.model = info[2];
            wi.attack = int.Parse(info[3]);
            wi.atkInterval = int.Parse(info[4]);
            string[] infoBarrage = info[5].Split(',');
            for (int j = 0; j < infoBarrage.Length; j++)
            {
                wi.barrageList.Add(int.Parse(infoBarrage[j]));
            }
            Debug.Log("读取副武器id为：" + wi.id);
            Debug.Log("读取副武器攻击为" + wi.attack);
            weapansDic.Add(wi.id, wi);
        }
    }

    private void LoadPlaneTypeValue()
    {
        // Only the second line is read: each tab column fills one row and its comma values fill
        // that row's columns, so more than three columns or five values throws
        // IndexOutOfRangeException.
        string str = MyTools.loadTxt("BulletChange");
        string[] strList = str.Split('\n');
        string[] info = strList[1].Split('\t');
        for (int i = 0; i < info.Length; i++)
        {
            string[] infoValue = info[i].Split(',');
            for (int j = 0; j < infoValue.Length; j++)
            {
                planeTypeValue[i, j] = float.Parse(infoValue[j], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

    }


    #endregion
    /// <summary>
    /// 加载表
    /// </summary>
    /// <param name="str">一行文字内容</param>
    /// <param name="type">那个表 0:玩家，1: 敌机，2：Boss</param>
    private void LoadString(string str, int type)
    {
        // Rows after the header are parsed by column: 0 id with optional _suffix, 1 name, 2 hp
        // (also used as maxHp), 3 model, 4 transformed model, 5 camp, 6 weapon ids, 7 barrage ids,
        // 8 speed, 9 attack, 10 transform barrage ids, 11 movement type, 12 loot, 13 cd.
        string[] strList = str.Split('\n');             //表中的一行数据     
        for (int i = 1; i < strList.Length; i++)
        {
            string[] info = strList[i].Split('\t');
            PlaneInfo pi = new PlaneInfo();
            // Only the part before the underscore becomes pi.id, so "205_3" gives 205.
            string[] idParts = info[0].Split('_');
            pi.id = int.Parse(idParts[0]);
            pi.name = info[1];
            pi.hp = int.Parse(info[2]);
            pi.maxHp = pi.hp;
            pi.model = info[3];
            pi.modelChange = info[4];
            pi.planeCamp = LoadCamp(info[5]);
            string[] weapansId = info[6].Split(',');
            for (int j = 0; j < weapansId.Length; j++)
            {
                if (weapansId[j] != string.Empty && !string.IsNullOrEmpty(weapansId[j]))
                {
                    pi.weapansList.Add(int.Parse(weapansId[j]));
                }
            }
            string[] infoBarrage = info[7].Split(',');
            for (int j = 0; j < infoBarrage.Length; j++)
            {
                // Empty entries from a blank cell or a trailing comma are skipped.
                if (infoBarrage[j] != string.Empty)
                {
                    pi.barrageList.Add(int.Parse(infoBarrage[j]));
                }
            }
            pi.moveSpeed = float.Parse(info[8], System.Globalization.CultureInfo.InvariantCulture);
            pi.attack = int.Parse(info[9]);
            string[] changeBarrage = info[10].Split(',');
            for (int j = 0; j < changeBarrage.Length; j++)
            {
                // Entries are trimmed first, so a stray space or line-end character never reaches
                // int.Parse.
                changeBarrage[j] = changeBarrage[j].Trim();
                if (changeBarrage != null && changeBarrage[j] != string.Empty)
                {
                    pi.barrageChangeList.Add(int.Parse(changeBarrage[j]));
                }
            }
            // The cd column is optional and is read only when a 14th column exists.
            if (info.Length > 13)
            {
                pi.cd = float.Parse(info[13], System.Globalization.CultureInfo.InvariantCulture);
                if (type == 0)
                {
                    Debug.Log(info[13]);
                }
            }
            #region 移动类型
            // Any other text leaves planType at its default.
            switch (info[11])
            {
                case "AERIAL":
                    pi.planType = PlanType.AERIAL;
                    break;
                case "FLOOR":
                    pi.planType = PlanType.FLOOR;
                    break;
            }
            #endregion
            // The loot column is read when at least 13 columns exist; otherwise goodsID keeps its
            // initial value.
            if (info.Length >= 13)
            {
                pi.goodsID = LoadGoods(info[12]);
            }  
            // Type 3 fills the enemy-hero table; Dictionary.Add throws on a repeated key in any
            // table.
            switch (type)
            {
                case 0:
                    playerPlaneDic.Add(pi.id, pi);
                    break;
                case 1:
                    enemyPlaneDic.Add(info[0], pi);
                    break;
                case 2:
                    bossPlaneDic.Add(info[0], pi);
                    break;
                case 3:
                    enemyHeroPlaneDic.Add(info[0], pi);
                    break;
            }
        }

    }

    /// <summary>
    /// 加载阵营
    /// </summary>
    /// <param name="campStr"> 阵营表里的字符串数据 </param>
    /// <returns></returns>
    private PlaneCamp LoadCamp(string campStr)
    {
        switch (campStr)
        {
            case "Player":
                return PlaneCamp.PLAYER;
            case "Enemy":
                return PlaneCamp.ENEMY;
            default:
                return PlaneCamp.PLAYER;
        }
    }
  
    /// <summary>
    /// 加载物品
    /// </summary>
    /// <param name="goodsStr"> goods字符串数据 </param>
    /// <returns></returns>
    private List<int> LoadGoods(string goodsStr)
    {
        List<int> goods = new List<int>();
        // An empty or null string returns null rather than an empty list.
        if (goodsStr == null || goodsStr == string.Empty || goodsStr == string.Empty)
        {
            return null;
        }
        // Each comma entry is either an item id or id*count, which expands into count copies:
        // "7*3,9" gives [7, 7, 7, 9].
        string[] info = goodsStr.Split(',');
        for (int i = 0; i < info.Length; i++)
        {
            string[] num = info[i].Split('*');
            if (num.Length < 2)
            {
                num[0]=num[0].Trim();
                if (num[0] != null && num[0] != string.Empty)
                {
                    goods.Add(int.Parse(num[0]));
                }
            }
            else
            {
                for (int j = 0; j < int.Parse(num[1]); j++)
                {
                    goods.Add(int.Parse(num[0]));
                }
            }
        }
        return goods;
    }

}
