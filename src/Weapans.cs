/*
 * Configures a player weapon from its data. Start looks up the WeapansInfo for this ID, builds its
 * bullet nodes through planePlant.BulletPlus, marks them as player bullets, and sets level and
 * bullet rotation to 0 before stopping fire with EndBullet. BulletAI switches each bullet node to
 * the child chosen by its level and pushes an attack value into every shooter component on that
 * child. currentBullet records which child is shown, so each call hides the old child and shows
 * the new one.
 */
using System.Collections.Generic;
using UnityEngine;
public class Weapans :PlaneM
{
    WeapansInfo weapans;
    protected override void Start()
    {
        // If ID is missing from weapansDic, weapans stays null and the next line throws.
        PlaneManage._Instance.weapansDic.TryGetValue(ID, out weapans);
        BulletList = PlaneManage._Instance.planePlant.BulletPlus(weapans.barrageList,transform);
        bulletType = BulletType.Player;
        Level(0);
        ChangeBulletRot(0);
        EndBullet();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    void OnDestroy()
    {
    }
    /// <summary>
    /// Left empty so that the base class's per-frame logic does not run for weapons.
    /// </summary>
    protected override void Update()
    {
    }
    protected override void BulletAI()
    {
        for (int i = 0; i < BulletList.Count; i++)
        {
            Transform tr = BulletList[i].transform.GetChild(levelBullet[i]);
            // Hiding the old child before showing the new one keeps the node visible when both
            // indices are equal.
            BulletList[i].transform.GetChild(currentBullet[i]).gameObject.SetActive(false);
            tr.gameObject.SetActive(true);
            BaseShoot[] baseShootTemp = tr.GetComponents<BaseShoot>();//一层子弹组件
            // wayAtk counts the bullet streams on this child: a BulletShoot adds its nWay and any
            // other shooter adds 1. Two BulletShoot with nWay 3 plus one LaserShoot give 7.
            int wayAtk = 0;//小卡拉ok理解 每一个节点N 路武器打击力，
            for (int j = 0; j < baseShootTemp.Length; j++)//可能有n路子弹，这些子弹是同个样式
            {
                if (baseShootTemp[j] is BulletShoot)
                {
                    wayAtk += (baseShootTemp[j] as BulletShoot).nWay;
                }
                else
                {
                    wayAtk += 1;
                }
            }
            //获取一层子弹节点上的子弹脚本
            for (int j = 0; j < tr.GetComponents<BaseShoot>().Length; j++)
            {
                //主角战机武器攻击力根据 武器强化等级算法N/小怪战机血量 ✖ 升级强化属性 ➗ 武器子弹宽度➗
                if (weapans.id >= 300 && weapans.id < 400)
                {
                    int atkTemp = 0;
                    // Reached only for ids 300 to 399; weapans.id - 301 maps id 301 to index 0 of
                    // this table and of the upgrade tables below.
                    float hp = PlaneManage._Instance.planeTypeValue[1, weapans.id - 301];//怪物平均血量
                    //根据子弹等级提升提升武器攻击力
                    float rate = 1;
                    // Level 0, and any level above 3, keeps rate 1; levels 1, 2 and 3 give 1.2,
                    // 1.4 and 2.
                    if (levelBullet[i] == 1)
                    {
                        rate = 1.2f;
                    }
                    else if (levelBullet[i] == 2)
                    {
                        rate = 1.4f;
                    }
                    else if (levelBullet[i] == 3)
                    {
                        rate = 2f;
                    }
                    // The first component decides which delay field is averaged, so every shooter
                    // on this child must share its type. Attack is upgrade value / wayAtk *
                    // average delay / hp * rate, truncated: 1000 / 5 * 0.5 / 2 * 1.2 = 60. A first
                    // component of none of the four types leaves atkTemp at 0.
                    if (baseShootTemp[0] is BulletShoot)//子弹特殊类型
                    {
                        float delays = 0;
                        for (int k = 0; k < baseShootTemp.Length; k++)//子弹武器的时间求平均值，根据不用的延时子弹会有不同的攻击力
                        {
                            delays += (baseShootTemp[k] as BulletShoot).groupDelay;
                        }
                        delays /= baseShootTemp.Length;
                        Debug.Log(GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] + "/" + wayAtk + "*" + delays + "/" + hp + "*" + rate);
                        atkTemp = (int)((1f * GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] / wayAtk) * delays / (hp) * rate);
                    }
                    else if (baseShootTemp[0] is LaserShoot)
                    {
                        float delays = 0;
                        for (int k = 0; k < baseShootTemp.Length; k++)
                        {
                            delays += (baseShootTemp[k] as LaserShoot).damageInterval;
                        }
                        delays /= baseShootTemp.Length;
                        atkTemp = (int)((1f * GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] / wayAtk) * delays / (hp) * rate);
                    }
                    else if (baseShootTemp[0] is PunchShoot)
                    {
                        float delays = 0;
                        for (int k = 0; k < baseShootTemp.Length; k++)
                        {
                            delays += (baseShootTemp[k] as PunchShoot).interval;
                        }
                        delays /= baseShootTemp.Length;
                        atkTemp = (int)((1f * GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] / wayAtk) * delays / (hp) * rate);
                    }
                    else if (baseShootTemp[0] is LightningShoot)
                    {
                        float delays = 0;
                        for (int k = 0; k < baseShootTemp.Length; k++)
                        {
                            delays += (baseShootTemp[k] as LightningShoot).interval;
                        }
                        delays /= baseShootTemp.Length;
                        Debug.Log(GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] + "/" + wayAtk + "*" + delays + "/" + hp + "*" + rate);
                        atkTemp = (int)((1f * GameData.fuwuqiData[weapans.id - 301].tishengAtt[GameBean.fuwuqiBean[weapans.id - 301].lv] / wayAtk) * delays / (hp) * rate);
                    }
                    // Every shooter on the child gets the same value, since atkTemp does not
                    // depend on j.
                    baseShootTemp[j].SetToShooter(atkTemp, bulletType);
                }
                else//武器攻击力根据怪物攻击力标签
                {
                    baseShootTemp[j].SetToShooter(weapans.attack, bulletType);
                }
            }
            // Recorded last so that the next call hides the child shown now.
            currentBullet[i] = levelBullet[i];
        }
    }
    public override void Level(int level = 1)
    {
        base.Level(level);
    }
}
/// <summary>
/// 武器信息类
/// </summary>
public class WeapansInfo
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// 战机名称
    /// </summary>
    public string name;
    /// <summary>
    /// 战机模型
    /// </summary>
    public string model;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int attack;
    /// <summary>
    /// 攻击间隔
    /// </summary>
    public float atkInterval;

    /// <summary>
    /// 弹幕-[1,0,2]
    /// </summary>
    public List<int> barrageList = new List<int>();
    /// <summary>
    /// Logs the five scalar fields; barrageList is not printed.
    /// </summary>
    public void printInfo()
    {
        Debug.Log(id);
        Debug.Log(name);
        Debug.Log(model);
        Debug.Log(attack);
        Debug.Log(atkInterval);
    }
}
