/*
 * Keeps global game state in static fields, and on the registered instance's Awake fills static
 * lists from tab-separated text tables fetched through MyTools. Every loader skips row 0, trims
 * each row, splits it on tabs and parses fixed column positions; multi-value cells are split on
 * commas into int arrays. Other scripts read these fields directly; GameBean sizes its save lists
 * from heroData, fuwuqiData, liaojiData and levelData. The static helpers send low-currency
 * prompts, sound toggles and popup tips to other singletons, and the toggles persist through
 * SaveData.save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 全局数据
/// </summary>
public class GameData : MonoBehaviour {
    
    /// <summary>
    /// Prefab cloned by both openTips overloads; its first child must carry a Text component, which
    /// receives the message.
    /// </summary>
    public GameObject tips;

    private static GameData _instance;
    public static int guanID ;
    public static int levelType;
    public static int power;


    public static int kaiguan_2 ;
    public static int kaiguan_3 ;
    public static int xinshoulibao ;
    public static int kaiguan_4 ;
    public static int kaiguan_5 ;
    public static int kaiguan_6 ;
    public static int kaiguan_7 ;
    public static int kaiguan_8 ;
    public static int kaiguan_9 ;
    public static int kaiguan_10 ;
    public static int kaiguan_11 ;
    public static int kaiguan_12 ;
    public static int kaiguan_choujiang_20 ;
    public static int kaiguan_qiangjinbi_21 ;
    public static int kaiguan_SDK_MM_22 ;
    public static int kaiguan_wobilibao_23 ;

    public static int netWorkState = 0;//1--有网络   2--wifi  3-流量

    public static long ram = 0;

    public static string oldVer = "0.00.001";//游戏本来版本号

    public static int oneGame = 0; //第一次摧毁游戏

    /// <summary>
    /// Stays null until initData assigns five zeroed ints, the same count as the entries in
    /// zaixianTime.
    /// </summary>
    public static int[] zaixian = null;

    /// <summary>
    /// Assigned together with zaixian in initData at the same length of five.
    /// </summary>
    public static int[] zaixianLingqu = null;

    public static int qiandaoNum;
    public static int buqianNum;
    public static string oneTime;
    public static string qiandaoTime;
    public static int lianxuqiandaoNum;
    public static int jinriqiandao;
    public static int jifeicishu;

    /// <summary>
    /// 音乐 1开 0关
    /// </summary>
    public static int yinyue = 0;
    /// <summary>
    /// 音效 1开 0关
    /// </summary>
    public static int yinxiao = 0;

    /// <summary>
    /// 金币
    /// </summary>
    public static int gold = 888888;
    /// <summary>
    /// 钻石
    /// </summary>
    public static int diamond = 888888;
    /// <summary>
    /// 抽奖卷
    /// </summary>
    public static int choujiangjuan = 0;

    /// <summary>
    /// 当前装备的英雄ID 0主角  1副武器  2僚机
    /// </summary>
    public static int[] zhuangbeiID = { 0, -1, -1 };

    /// <summary>
    /// 在线奖励时间
    /// </summary>
    public static int[] zaixianTime = { 1, 2, 3, 4, 5 };

    /// <summary>
    /// 新手引导进度   -1-- 结束
    /// </summary>
    public static int guideProgress = 0;

    public static int guideProgressUI = 0;

    /// <summary>
    /// 复活价格
    /// </summary>
    public static int fuhuoPrice = 200;
    /// <summary>
    /// 补签最大次数
    /// </summary>
    public static int buqianNumMax = 7;
    /// <summary>
    /// 补签价格
    /// </summary>
    public static int buqianPrice = 20;

    /// <summary>
    /// 背景移动速度基准
    /// </summary>
    public static float bgSpeed = 3;

    /// <summary>
    /// 服务器时间
    /// </summary>
    public static string severTime = "01/01/2016";

    /// <summary>
    /// kaiguan_MM_shenhe is checked first, so it wins even when kaiguan_1 is 1. With the defaults
    /// below (both 1) the result is opaque red (1,0,0,1). With MM_shenhe at 0, kaiguan_1 == 1 gives
    /// opaque white, and any other value gives grey at half alpha (0.5, 0.5, 0.5, 0.5).
    /// </summary>
    public static Color getColor()
    {
        Color col = new Color(1, 1, 1, 1);
        if (kaiguan_MM_shenhe == 1)
        {
            col = new Color(1,0,0,1);
        }
        else if (kaiguan_1 == 1)
        {
            col = new Color(1, 1, 1, 1);
        }
        else
        {
            col = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        return col;
    }

    /// <summary>
    /// 是否为新的一天
    /// </summary>
    public static bool isNewDay = false;

    /// <summary>
    /// 选中引导关卡
    /// </summary>
    public static int tryOnMapID = 0;

    public static bool isteaching = false;

    /// <summary>
    /// 金币商城数据
    /// </summary>
    public static List<GoldData> goldData = new List<GoldData>();

    /// <summary>
    /// 钻石商城数据
    /// </summary>
    public static List<DiamondData> diamondData = new List<DiamondData>();

    /// <summary>
    /// 主角数据
    /// </summary>
    public static List<HeroData> heroData = new List<HeroData>();

    /// <summary>
    /// 副武器数据
    /// </summary>
    public static List<ZhuangbeiData> fuwuqiData = new List<ZhuangbeiData>();
    /// <summary>
    /// 僚机数据
    /// </summary>
    public static List<ZhuangbeiData> liaojiData = new List<ZhuangbeiData>();
    /// <summary>
    /// 签到数据
    /// </summary>
    public static List<QiandaoData> qiandaoData = new List<QiandaoData>();

    /// <summary>
    /// 在线奖励数据
    /// </summary>
    public static List<ZaixianjiangliData> zaixianjiangliData = new List<ZaixianjiangliData>();

    /// <summary>
    /// 关卡数据
    /// </summary>
    public static List<LevelData> levelData = new List<LevelData>();

    /// <summary>
    /// 战斗胜利抽奖数据
    /// </summary>
    public static List<Choujiang1Data> winChoujiang1Data = new List<Choujiang1Data>();
    /// <summary>
    /// winChoujiang2Data and winChoujiang3Data share the Choujiang2Data type. They are filled from
    /// the jiangli2 and jiangli3 tables by loaders that parse identically.
    /// </summary>
    public static List<Choujiang2Data> winChoujiang2Data = new List<Choujiang2Data>();
    public static List<Choujiang2Data> winChoujiang3Data = new List<Choujiang2Data>();



    /// <summary>
    /// 商城道具数量
    /// </summary>
    public static int[] itemNum = { 0, 0, 0 };
    /// <summary>
    /// 商城道具价格
    /// </summary>
    public static int[] itemPrice = { 20, 100, 50 };

    /// <summary>
    /// 邮件数据
    /// </summary>
    public static List<MailData> mails = new List<MailData>();

    /// <summary>
    /// 滚动公告
    /// </summary>
    public static List<string> notice = new List<string>();
    /// <summary>
    /// 旧的邮件ID
    /// </summary>
    public static string oldMailIDs = string.Empty;


    /// <summary>
    /// 是否开启全关卡锁定
    /// </summary>
    public static int kaiguan_1 = 1;

    public static int kaiguan_SDK_other_13 = 0;
    public static int kaiguan_SDK_YD_14 = 0;
    public static int kaiguan_SDK_DX_15 = 0;
    public static int kaiguan_SDK_LT_16 = 0;
    public static int kaiguan_moni1_17 = 0;
    public static int kaiguan_moni2_18 = 0;
    public static int kaiguan_yifu_19 = 0;

    /// <summary>
    /// 是否MM审核
    /// </summary>
    public static int kaiguan_MM_shenhe = 1;


    public static int kaiguan_3cijifei = 0;

    public static int kaiguan_guanggao = 0;

    public static GameData Instance
    {
        get {
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The first GameData to wake registers itself and loads the tables. A later one destroys its
    /// own GameObject and returns before initData. The static lists are not cleared here, so
    /// running initData a second time would append every row again.
    /// </summary>
    public void Awake()
    {
        if (_instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        _instance = this;
        initData();
        Debug.Log("GameData-->Start");
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private void initData()
    {
        zaixian = new int[5];
        zaixianLingqu = new int[5];
        // Each call names the text table handed to MyTools.loadTxt. Nothing here catches
        // exceptions, so a malformed row in one table throws out of Awake and the tables after it
        // are not loaded.
        loadGold("Gold");
        loadDiamond("Diamond");
        loadHero("Hero");
        loadFuwuqi("Fuwuqi");
        loadLiaoji("Liaoji");
        loadQiandao("Qiandao");//签到奖励
        loadZaixianjiangli("Zaixianjiangli");//在线奖励
        loadLevel("Level");
        loadWinChoujiang1("jiangli1");
        loadWinChoujiang2("jiangli2");
        loadWinChoujiang3("jiangli3");

    }
    /// <summary>
    /// 加载金币
    /// </summary>
    /// <param name="txt"></param>
    private void loadGold(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        string[] p = MyTools.splitTxt(str);
        // Starting at 1 skips the first row, which is treated as a header and never parsed.
        for (int i = 1; i < p.Length; i++)
        {
            GoldData data = new GoldData();
            // Trimming the row also strips tabs at its ends, so an empty last column vanishes. For
            // example, "100\t6\t1\t" becomes three fields and g[3] throws
            // IndexOutOfRangeException. A blank row gives a single empty field, and int.Parse
            // throws on it.
            var g = p[i].Trim().Split('\t');
            // Columns map in order: num, price, tuijian, then info as raw text. For example,
            // "100\t6\t1\tabc" gives num 100, price 6, tuijian 1 and info "abc".
            data.num           = int.Parse(g[0]);
            data.price         = int.Parse(g[1]);
            data.tuijian       = int.Parse(g[2]);
            data.info          = g[3];

            goldData.Add(data);
        }
        Debug.Log("金币商城长度============="+goldData.Count);
    }
    /// <summary>
    /// 加载钻石
    /// </summary>
    /// <param name="txt"></param>
    private void loadDiamond(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // Reads the same four-column layout as loadGold, into diamondData.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            DiamondData data = new DiamondData();
            var g = p[i].Trim().Split('\t');
            data.num = int.Parse(g[0]);
            data.price = int.Parse(g[1]);
            data.tuijian = int.Parse(g[2]);
            data.info = g[3];
           
            diamondData.Add(data);
        }
        Debug.Log("钻石商城长度=============" + diamondData.Count);
    }

    /// <summary>
    /// 加载主角数据
    /// </summary>
    /// <param name="txt"></param>
    private void loadHero(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // Reads columns 0, 1, 2, 5, 6, 7, 8, 9 and 13, so a row needs at least 14 tab fields;
        // columns 3, 4 and 10 to 12 are not read. Each array takes its length from its own cell,
        // so att, hp, buyPrice, upType, upPrice and power may differ in length.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            HeroData data = new HeroData();
            var g = p[i].Trim().Split('\t');
            data.name           = g[0];
            data.info           = g[1];
          
            // Each list cell is trimmed and split on commas. int.Parse accepts spaces around
            // digits, so "10, 20,30" gives {10, 20, 30}. An empty cell or a trailing comma yields
            // an empty piece, which throws FormatException.
            var g1 = g[2].Trim().Split(',');
            data.att = new int[g1.Length];
            for (int j = 0; j < g1.Length; j++)
            {
                data.att[j] = int.Parse(g1[j]);
            }
            
            var g5 = g[5].Trim().Split(',');
            data.hp = new int[g5.Length];
            for (int j = 0; j < g5.Length; j++)
            {
                data.hp[j] = int.Parse(g5[j]);
            }
            data.buyType        = int.Parse(g[6]);
            var g7 = g[7].Trim().Split(',');
            data.buyPrice = new int[g7.Length];
            for (int j = 0; j < g7.Length; j++)
            {
                data.buyPrice[j] = int.Parse(g7[j]);
            }
            var g8 = g[8].Trim().Split(',');
            data.upType = new int[g8.Length];
            for (int j = 0; j < g8.Length; j++)
            {
                data.upType[j] = int.Parse(g8[j]);
            }

            var g9 = g[9].Trim().Split(',');
            data.upPrice = new int[g9.Length];
            for (int j = 0; j < g9.Length; j++)
            {
                data.upPrice[j] = int.Parse(g9[j]);
            }

            var g13 = g[13].Trim().Split(',');
            data.power = new int[g13.Length];
            for (int j = 0; j < g13.Length; j++)
            {
                data.power[j] = int.Parse(g13[j]);
            }

            heroData.Add(data);
        }
        Debug.Log("主角data长度=============" + heroData.Count);
    }

    /// <summary>
    /// Reads columns 0, 1, 3, 4, 5, 6, 7 and 11, so a row needs at least 12 tab fields; columns 2
    /// and 8 to 10 are not read. Comma cells become tishengAtt, buyPrice, upType, upPrice and
    /// power, each sized to its own cell.
    /// </summary>
    private void loadFuwuqi(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            ZhuangbeiData data = new ZhuangbeiData();
            var g = p[i].Trim().Split('\t');
            data.name = g[0];
            data.info = g[1];

            var g3 = g[3].Trim().Split(',');
            data.tishengAtt = new int[g3.Length];
            for (int j = 0; j < g3.Length; j++)
            {
                data.tishengAtt[j] = int.Parse(g3[j]);
            }
            data.buyType = int.Parse(g[4]);
            var g5 = g[5].Trim().Split(',');
            data.buyPrice = new int[g5.Length];
            for (int j = 0; j < g5.Length; j++)
            {
                data.buyPrice[j] = int.Parse(g5[j]);
            }
            var g6 = g[6].Trim().Split(',');
            data.upType = new int[g6.Length];
            for (int j = 0; j < g6.Length; j++)
            {
                data.upType[j] = int.Parse(g6[j]);
            }

            var g7 = g[7].Trim().Split(',');
            data.upPrice = new int[g7.Length];
            for (int j = 0; j < g7.Length; j++)
            {
                data.upPrice[j] = int.Parse(g7[j]);
            }


            var g11 = g[11].Trim().Split(',');
            data.power = new int[g11.Length];
            for (int j = 0; j < g11.Length; j++)
            {
                data.power[j] = int.Parse(g11[j]);
            }

            fuwuqiData.Add(data);
        }
        Debug.Log("副武器data长度=============" + fuwuqiData.Count);
    }

    /// <summary>
    /// Parses the same columns in the same way as loadFuwuqi, but into liaojiData.
    /// </summary>
    private void loadLiaoji(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            ZhuangbeiData data = new ZhuangbeiData();
            var g = p[i].Trim().Split('\t');
            data.name = g[0];
            data.info = g[1];

            var g3 = g[3].Trim().Split(',');
            data.tishengAtt = new int[g3.Length];
            for (int j = 0; j < g3.Length; j++)
            {
                data.tishengAtt[j] = int.Parse(g3[j]);
            }
            data.buyType = int.Parse(g[4]);
            var g5 = g[5].Trim().Split(',');
            data.buyPrice = new int[g5.Length];
            for (int j = 0; j < g5.Length; j++)
            {
                data.buyPrice[j] = int.Parse(g5[j]);
            }

            var g6 = g[6].Trim().Split(',');
            data.upType = new int[g6.Length];
            for (int j = 0; j < g6.Length; j++)
            {
                data.upType[j] = int.Parse(g6[j]);
            }

            var g7 = g[7].Trim().Split(',');
            data.upPrice = new int[g7.Length];
            for (int j = 0; j < g7.Length; j++)
            {
                data.upPrice[j] = int.Parse(g7[j]);
            }


            var g11 = g[11].Trim().Split(',');
            data.power = new int[g11.Length];
            for (int j = 0; j < g11.Length; j++)
            {
                data.power[j] = int.Parse(g11[j]);
            }

            liaojiData.Add(data);
        }
        Debug.Log("僚机data长度=============" + liaojiData.Count);
    }

    /// <summary>
    /// 签到数据
    /// </summary>
    /// <param name="txt"></param>
    private void loadQiandao(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // Three integer columns in order: type, num, vipshuangbei. A row with fewer than three
        // fields throws.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            QiandaoData data = new QiandaoData();
            var g = p[i].Trim().Split('\t');
            data.type       = int.Parse(g[0]);
            data.num       = int.Parse(g[1]);
            data.vipshuangbei = int.Parse(g[2]);

            qiandaoData.Add(data);
        }
        Debug.Log("签到data长度=============" + qiandaoData.Count);
    }

    /// <summary>
    /// 在线奖励数据
    /// </summary>
    /// <param name="txt"></param>
    private void loadZaixianjiangli(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // The first column is kept as text for name; the next three are parsed as ints into type,
        // jilv and num.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            ZaixianjiangliData data = new ZaixianjiangliData();
            var g = p[i].Trim().Split('\t');
            data.name       = g[0];
            data.type       = int.Parse(g[1]);
            data.jilv       = int.Parse(g[2]);
            data.num        = int.Parse(g[3]);
            
            zaixianjiangliData.Add(data);
        }
        Debug.Log("在线奖励data长度=============" + zaixianjiangliData.Count);
    }

    /// <summary>
    /// 加载关卡数据
    /// </summary>
    /// <param name="txt"></param>
    private void loadLevel(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // Eight columns: name and info as text, then type, power, mubiao, gold, zhang and
        // shoushengNum as ints. The row count here becomes the length of GameBean.levelBean.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            LevelData data = new LevelData();
            var g = p[i].Trim().Split('\t');
            data.name           = g[0];
            data.info           = g[1];
            data.type           = int.Parse(g[2]);
            data.power          = int.Parse(g[3]);
            data.mubiao         = int.Parse(g[4]);
            data.gold           = int.Parse(g[5]);
            data.zhang          = int.Parse(g[6]);
            data.shoushengNum   = int.Parse(g[7]);


            levelData.Add(data);
        }
        Debug.Log("关卡data长度=============" + levelData.Count);
    }
    /// <summary>
    /// 加载战斗胜利抽奖数据1
    /// </summary>
    /// <param name="txt"></param>
    private void loadWinChoujiang1(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        // Columns alternate between an ID and a comma list: 0, 2, 4 and 6 are IDs, and 1, 3, 5 and
        // 7 are lists. So "3\t1,2\t4\t5\t..." gives zhang1ID 3, zhang1Num {1, 2} and zhang2ID 4. A
        // row needs at least eight fields.
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            Choujiang1Data data = new Choujiang1Data();
            var g = p[i].Trim().Split('\t');
            data.zhang1ID = int.Parse(g[0]);
            data.zhang2ID = int.Parse(g[2]);
            data.zhang3ID = int.Parse(g[4]);
            data.zhang4ID = int.Parse(g[6]);
            var g1 = g[1].Trim().Split(',');
            data.zhang1Num = new int[g1.Length];
            for (int j = 0; j < g1.Length; j++)
            {
                data.zhang1Num[j] = int.Parse(g1[j]);
            }

            var g3 = g[3].Trim().Split(',');
            data.zhang2Num = new int[g3.Length];
            for (int j = 0; j < g3.Length; j++)
            {
                data.zhang2Num[j] = int.Parse(g3[j]);
            }

            var g5 = g[5].Trim().Split(',');
            data.zhang3Num = new int[g5.Length];
            for (int j = 0; j < g5.Length; j++)
            {
                data.zhang3Num[j] = int.Parse(g5[j]);
            }

            var g7 = g[7].Trim().Split(',');
            data.zhang4Num = new int[g7.Length];
            for (int j = 0; j < g7.Length; j++)
            {
                data.zhang4Num[j] = int.Parse(g7[j]);
            }
            winChoujiang1Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据1=============" + winChoujiang1Data.Count);
    }
    /// <summary>
    /// 加载战斗胜利抽奖数据2
    /// </summary>
    /// <param name="txt"></param>
    private void loadWinChoujiang2(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            Choujiang2Data data = new Choujiang2Data();
            var g = p[i].Trim().Split('\t');
            data.id         = int.Parse(g[0]);
            data.num        = int.Parse(g[1]);
            // Parsing with InvariantCulture reads "0.5" with a dot as the decimal mark on every
            // device. Under the current culture, a locale that uses a comma for decimals would
            // reject it or read it differently.
            data.jiazhi     = float.Parse(g[2], System.Globalization.CultureInfo.InvariantCulture);

            winChoujiang2Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据2=============" + winChoujiang2Data.Count);
    }
    /// <summary>
    /// 加载战斗胜利抽奖数据3
    /// </summary>
    /// <param name="txt"></param>
    private void loadWinChoujiang3(string txt)
    {
        //读取Data文件夹内文件
        var str = MyTools.loadTxt(txt);
        string[] p = MyTools.splitTxt(str);
        for (int i = 1; i < p.Length; i++)
        {
            Choujiang2Data data = new Choujiang2Data();
            var g = p[i].Trim().Split('\t');
            data.id         = int.Parse(g[0]);
            data.num        = int.Parse(g[1]);
            // Uses the same culture-independent parse as loadWinChoujiang2.
            data.jiazhi     = float.Parse(g[2], System.Globalization.CultureInfo.InvariantCulture);

            winChoujiang3Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据3=============" + winChoujiang3Data.Count);
    }
    /// <summary>
    /// 弹出购买金币窗口
    /// </summary>
    public static void openGold()
    {
        // With kaiguan_3 at 1 the gold pack popup from Libao opens; otherwise a tip is shown
        // through the registered instance's openTips.
        if (kaiguan_3 == 1)
        {
            Libao.Instance.openLibao1();
        }
        else
        {
            GameData.Instance.openTips("金币不足！");
        }
    }

    /// <summary>
    /// 弹出购买钻石窗口
    /// </summary>
    public static void openDiamond()
    {
        // Same switch as openGold, opening the second Libao popup or a tip about diamonds.
        if (kaiguan_3 == 1)
        {
            Libao.Instance.openLibao2();
        }
        else
        {
            GameData.Instance.openTips("钻石不足！");
        }
    }

    /// <summary>
    /// 获取物品  0金币 1钻石 2主角 3副武器 4僚机
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    public static void openHuode(int type,int id)
    {
        // Passes type and id through unchanged; the mapping of type values is the one listed
        // above.
        Shop.Instance.openHuode(type, id);
    }

    /// <summary>
    /// 音乐
    /// </summary>
    /// <param name="obg"></param>
    public static void setYinyue(Toggle obg)
    {
        // Plays sound 0 before reading the toggle. It then sets yinyue and resumes Music.musicID
        // or pauses playback, and saves so the setting persists.
        Music.Instance().playSound(0);
        if (obg.isOn)
        {
            yinyue = 1;
            Music.Instance().playMusic(Music.musicID);
        }
        else
        {
            Music.Instance().PauseMusic();
            yinyue = 0;
            
        }
        SaveData.save();
    }

    /// <summary>
    /// 音效
    /// </summary>
    /// <param name="obg"></param>
    public static void setYinxiao(Toggle obg)
    {
        // Only the yinxiao flag changes here; nothing is stopped or started. The value is saved
        // straight away.
        Music.Instance().playSound(0);
        if (obg.isOn)
        {
           
            yinxiao = 1;
        }
        else
        {
            
            yinxiao = 0;
        }
        SaveData.save();
    }

    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="str"></param>
    public void openTips(string str)
    {
        // The clone is parented to getParent(). If none of the four screens exists, that is null
        // and the popup stays at the scene root.
        GameObject t = Instantiate(tips, Vector3.zero, Quaternion.identity);
        t.transform.parent = getParent();
        // Scale and local position are set after parenting because assigning transform.parent
        // keeps the world transform. The popup therefore starts at (0, 100) in the parent's space.
        t.transform.localScale = new Vector3(1, 1, 1);
        t.GetComponent<RectTransform>().localPosition = new Vector3(0, 100, 0);
        // Moves the anchored Y to 300 over 1.5 s with InExpo easing. The object is destroyed at 2
        // s, half a second after the move ends.
        t.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f).SetEase(Ease.InExpo);
        t.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(t, 2);
    }
    /// <summary>
    /// 提示框
    /// </summary>
    /// <param name="str"></param>
    public void openTips(Transform parent,string str)
    {
        // Same popup as the overload above, but under a caller-supplied parent instead of the one
        // getParent picks.
        GameObject t = Instantiate(tips, Vector3.zero, Quaternion.identity);
        t.transform.parent = parent;
        t.transform.localScale = new Vector3(1, 1, 1);
        t.GetComponent<RectTransform>().localPosition = new Vector3(0, 100, 0);
        t.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f).SetEase(Ease.InExpo);
        t.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(t, 2);
    }

    /// <summary>
    /// Returns the parent of the first screen singleton found, in the order StartHUD, Lobby, Map,
    /// GameHUD. If several exist, the earlier one wins; if none exists, the result is null.
    /// </summary>
    public static Transform getParent()
    {
        Transform parent = null;
        if (StartHUD.Instance != null)
        {
            parent = StartHUD.Instance.parent;
        }
        else if (Lobby.Instance != null)
        {
            parent = Lobby.Instance.parent;
        }
        else if (Map.Instance != null)
        {
            parent = Map.Instance.parent;
        }
        else if (GameHUD.Instance != null)
        {
            parent = GameHUD.Instance.parent;
        }
        return parent;
    }
    /// <summary>
    /// 添加旧邮件
    /// </summary>
    /// <param name="id"></param>
    public void addOldMailID(int id)
    {
        
        // oldMailIDs holds comma-separated IDs with no duplicates. When it is empty, the ID is
        // stored alone, so adding 7 gives "7".
        if (oldMailIDs.Equals(string.Empty))
        {
            oldMailIDs += string.Empty + id;
        }
        else
        {
            // Each stored piece is parsed back to int for comparison. For "3,7", adding 7 returns
            // without change and adding 9 gives "3,7,9". A non-numeric piece makes int.Parse
            // throw.
            string[] ids = oldMailIDs.Split(',');
            //判断邮件是否存在
            for (int i = 0; i < ids.Length; i++)
            {
                if (id == int.Parse(ids[i])) { return; }

            }
            oldMailIDs += "," + id;

        }
    }
}
