/*
 * Copies the persistent fields of GameData and GameBean into a Cundang object, serializes it to
 * JSON with LitJson and stores it in PlayerPrefs under KEY; read does the reverse. save is called
 * after state changes elsewhere and also stamps GameData.ram with the current time. The component
 * itself only counts seconds online into miao, which is stored with the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 存档：需要保存的数据转成json，存在PlayerPrefs里；挂在启动场景FrameworkInit的物体上，每秒累计在线时间
/// </summary>
public class SaveData : MonoBehaviour {

    /// <summary>
    /// 存档的key
    /// </summary>
    public const string KEY = "SaveData";

    /// <summary>
    /// 今日在线秒数
    /// </summary>
    public static int miao = 0;

    /// <summary>
    /// 存档内容
    /// </summary>
    public class Cundang
    {
        /// <summary>
        /// Field names mirror GameData. save and read copy each field by hand, so a new persistent
        /// value needs a field here and a line in both methods.
        /// </summary>
        public int gold, diamond, choujiangjuan, guideProgress, guideProgressUI, yinyue, yinxiao, xinshoulibao, oneGame;
        public int qiandaoNum, buqianNum, lianxuqiandaoNum, jinriqiandao, jifeicishu, miao;
        public string oneTime, qiandaoTime, severTime, oldMailIDs;
        public long ram;
        public int[] itemNum, zhuangbeiID, zaixianLingqu;
        public List<HeroBean> heroBean;
        public List<ZhuangbeiBean> fuwuqiBean, liaojiBean;
        public List<LevelBean> levelBean;
    }

    void Start()
    {
        // First tick one second after Start, then once per second.
        InvokeRepeating("jishi", 1, 1);
    }

    /// <summary>
    /// 在线计时
    /// </summary>
    void jishi()
    {
        miao++;
    }

    /// <summary>
    /// 保存
    /// </summary>
    public static void save()
    {
        // Milliseconds since the Unix epoch in UTC, taken at each save.
        GameData.ram = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        Cundang c = new Cundang();
        c.gold = GameData.gold;
        c.diamond = GameData.diamond;
        c.choujiangjuan = GameData.choujiangjuan;
        c.guideProgress = GameData.guideProgress;
        c.guideProgressUI = GameData.guideProgressUI;
        c.yinyue = GameData.yinyue;
        c.yinxiao = GameData.yinxiao;
        c.xinshoulibao = GameData.xinshoulibao;
        c.oneGame = GameData.oneGame;
        c.qiandaoNum = GameData.qiandaoNum;
        c.buqianNum = GameData.buqianNum;
        c.lianxuqiandaoNum = GameData.lianxuqiandaoNum;
        c.jinriqiandao = GameData.jinriqiandao;
        c.jifeicishu = GameData.jifeicishu;
        c.miao = miao;
        c.oneTime = GameData.oneTime;
        c.qiandaoTime = GameData.qiandaoTime;
        c.severTime = GameData.severTime;
        c.oldMailIDs = GameData.oldMailIDs;
        c.ram = GameData.ram;
        c.itemNum = GameData.itemNum;
        c.zhuangbeiID = GameData.zhuangbeiID;
        c.zaixianLingqu = GameData.zaixianLingqu;
        c.heroBean = GameBean.heroBean;
        c.fuwuqiBean = GameBean.fuwuqiBean;
        c.liaojiBean = GameBean.liaojiBean;
        c.levelBean = GameBean.levelBean;
        // PlayerPrefs.Save writes to disk now instead of waiting for a normal quit.
        PlayerPrefs.SetString(KEY, JsonMapper.ToJson(c));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 读取，没有存档则保持默认值
    /// </summary>
    public static void read()
    {
        string str = PlayerPrefs.GetString(KEY, string.Empty);
        // With no save, read returns early and every field keeps its default.
        if (str.Equals(string.Empty))
        {
            return;
        }
        Cundang c = JsonMapper.ToObject<Cundang>(str);
        GameData.gold = c.gold;
        GameData.diamond = c.diamond;
        GameData.choujiangjuan = c.choujiangjuan;
        GameData.guideProgress = c.guideProgress;
        GameData.guideProgressUI = c.guideProgressUI;
        GameData.yinyue = c.yinyue;
        GameData.yinxiao = c.yinxiao;
        GameData.xinshoulibao = c.xinshoulibao;
        GameData.oneGame = c.oneGame;
        GameData.qiandaoNum = c.qiandaoNum;
        GameData.buqianNum = c.buqianNum;
        GameData.lianxuqiandaoNum = c.lianxuqiandaoNum;
        GameData.jinriqiandao = c.jinriqiandao;
        GameData.jifeicishu = c.jifeicishu;
        // miao gets back the saved online seconds, so jishi keeps counting from that total.
        miao = c.miao;
        GameData.oneTime = c.oneTime;
        GameData.qiandaoTime = c.qiandaoTime;
        GameData.severTime = c.severTime;
        GameData.oldMailIDs = c.oldMailIDs;
        GameData.ram = c.ram;
        GameData.itemNum = c.itemNum;
        GameData.zhuangbeiID = c.zhuangbeiID;
        GameData.zaixianLingqu = c.zaixianLingqu;
        // After a load, GameBean holds the lists rebuilt from JSON, replacing whatever it held
        // before.
        GameBean.heroBean = c.heroBean;
        GameBean.fuwuqiBean = c.fuwuqiBean;
        GameBean.liaojiBean = c.liaojiBean;
        GameBean.levelBean = c.levelBean;
    }
}
