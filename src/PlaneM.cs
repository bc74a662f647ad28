/*
 * Drives one combat craft each frame. On Start it builds its stats and bullet-pattern roots
 * through PlaneManage's PlanePlant; after that, Update runs the attack and movement strategies
 * unless the level is paused or a QTE is running. Movement, attack, rampage, transform, hit,
 * trigger and death behaviours are strategy objects that their manager classes create on first use
 * and that OnDisable clears. Weapon level is kept per pattern in levelBullet and currentBullet:
 * Level clamps it, and BulletAI swaps the visible child pattern, sets each shooter's damage and
 * starts rampage at the top level. Hp, shield, shake and item drops are also handled here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 飞机类的基类
/// (主要负责调用飞机的各项功能接口)
/// </summary>
public class PlaneM : MonoBehaviour
{
    /// <summary>
    /// Start looks this up to assemble the craft, and it is passed as-is to HitManage and
    /// TriggerManage; the other id checks read plane.id instead.
    /// </summary>
    public int ID;
    /// <summary>
    /// Start replaces this with a fresh copy from AssemblePlane, so hp changes here affect only
    /// this craft.
    /// </summary>
    public PlaneInfo plane = new PlaneInfo();                               //获取到的飞机数据类
    /// <summary>
    /// Passed unchanged to ItemManager.Spawn when the craft dies.
    /// </summary>
    public int scoure = 0;                                                  //该对象掉落道具的等级

    /// <summary>
    /// 飞机移动方式
    /// </summary>
    public MoveInterFace         moveFun;
    public DeathInterface        deathFun;
    public AttackAiInterface     attackFun;
    public RampageInterface      rampageFun;
    public ShapeshiftingInterFace   shapeshifting;
    public TriggerInterface      triggerFun;
    public HitInterFace          hitFun;
    #region 控制字段
    [HideInInspector]
    public List<GameObject>      BulletList;                                //弹幕列表
    /// <summary>
    /// Holds one entry per pattern root in BulletList, at the same index; Level grows the list to
    /// match and clamps each value to the range 0 to childCount-1.
    /// </summary>
    protected List<int>          levelBullet = new List<int>();             //关卡开始时的弹道等级
    [HideInInspector]
    public List<int>             currentBullet = new List<int>();           //当前的弹道等级
    /// <summary>
    /// Passed to EndShapeshifting when a transform starts, except in teaching mode.
    /// </summary>
    public float                 changeTime = 10;                           //变身时间
    protected List<int>          weapansList = new List<int>();             //副武器id列表
    [HideInInspector]
    public List<GameObject>      weapansObjs = new List<GameObject>();      //副武器物体列表
    [HideInInspector]
    public BulletType            bulletType;                                //玩家当前的弹幕类型
    [HideInInspector]
    public GameObject            normalModel;                               //默认的模型
    [HideInInspector]
    public GameObject            changeModel;                               //变素后模型
    [HideInInspector]
    public Animator              normalanim;                                //变身前的动画组件
    [HideInInspector]
    public Animation             changeAnim;                                //变身后的动画
    [HideInInspector]
    public int                   isShapeshifting = 0;                       //是否变身
    [HideInInspector]
    public bool                  isRampage = false;                         //是否暴走
    [HideInInspector]
    public GameObject            shieldObj;                                 //护盾的游戏物体
    [HideInInspector]
    public GameObject            planeCanvas;                               //飞机的UI
    [HideInInspector]
    public bool                  isSkill = false;                           //是否为QTE技能
    [HideInInspector]
    public ParticleSystem        weiYan;                                    //尾焰
    public bool isMove = true;
    public bool                  isBulletNull=false;                        //判断一个对象中的所有子弹是否全部都为空
    /// <summary>
    /// Set at the start of Death, so later hits, StartShield and StartShapeshifting calls are
    /// ignored.
    /// </summary>
    protected bool               isDeath;                                   //对象是否死亡
    /// <summary>
    /// Guards Waggle so a new shake cannot start until WaggleIE clears this after 0.5 s.
    /// </summary>
    public bool                  isWaggle;


    /// <summary>
    /// Becomes true when the attack strategy is first built; until then AttackAI waits for the
    /// craft to come within 20 pixels of the right screen edge.
    /// </summary>
    private bool isatk = false;
    #endregion

    public bool IsDeath
    {
        get
        {
            return isDeath;
        }
        private set
        {
        }
    }
    #region Init 初始化相关


    protected virtual void Awake()
    { 
    }

    protected virtual void OnEnable()
    {
        // BulletList is still null on the first enable, so Level returns at once there; on later
        // enables this drops every pattern back to level 0.
        Level(-10);
    }

    protected virtual void Start()
    {
        // Order matters: BulletList must exist before Level runs, otherwise Level returns without
        // creating the per-pattern level lists.
        this.plane = PlaneManage._Instance.planePlant.AssemblePlane(ID, transform);
        BulletList = PlaneManage._Instance.planePlant.BulletPlus(this.plane.barrageList,transform);
        Level(-10);
        // The assembled model is the first child; its own first child, when present, supplies the
        // Animator that Update freezes during pause.
        if (transform.GetChild(0).childCount > 0)
        {
            normalanim = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        }
    }

    protected virtual void OnDisable()
    {
        // Clearing the strategies makes Move, AttackAI, Hit and the others rebuild them on first
        // use after the object is enabled again.
        this.moveFun           = null;
        this.deathFun          = null;
        this.attackFun         = null;
        this.rampageFun        = null;
        this.shapeshifting     = null;
        this.triggerFun        = null;
        this.hitFun            = null;
    }

    protected virtual void Update()
    {
        // While paused, path movement is paused and the model animation is frozen with speed 0;
        // the next unpaused frame restores speed 1.
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            if (this.moveFun is PathMove)
            {
                PathMove pm = this.moveFun as PathMove;
                pm.Pause();
            }
            if (normalanim != null)
            {
                normalanim.speed = 0;
            }
            return;
        }
        if (normalanim != null && normalanim.speed == 0)
        {
            normalanim.speed = 1;
        }
        // During a QTE the attack and move strategies are dropped every frame, so AttackAI and
        // Move build fresh ones once the QTE ends.
        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            attackFun = null;
            moveFun = null;
            isSkill = false;
            return;
        }
        AttackAI();
        Move();
    }
    #endregion

    /// <summary>
    /// 飞机整体的移动
    /// </summary>
    protected virtual void Move()
    {
        // Movement always defaults to a PATH strategy; setting isMove to false stops movement
        // without discarding the strategy.
        if(moveFun==null)
        {
            MoveManage mm = new MoveManage();
            this.moveFun = mm.MoveStrategy(this, PlaneMoveType.PATH);
        }
        if (isMove)
        { 
            this.moveFun.Move(this);
        }
    }

    #region 暴走与变身
    /// <summary>
    /// 开始暴走  
    /// </summary>
    public virtual void StartRampage()
    {
        // Built once and then reused; ids 101 to 200 get RampagePlayer and all others get
        // OtherRampage.
        if (rampageFun == null)
        {
            RampageManage rm = new RampageManage();
            rampageFun = rm.RampageStrategy(plane);
        }
        if (rampageFun != null)
        {
            rampageFun.Rampage(this);
            // EndRampage runs with its default timer; for players it then clears isRampage and
            // calls Level(-1).
            StartCoroutine(rampageFun.EndRampage());
        }
    }

    /// <summary>
    /// 开始变身
    /// </summary>
    public void StartShapeshifting()
    {
        // No transform happens while dead or while a QTE runs.
        if (isDeath || (QTEManager.Instance!=null && QTEManager.Instance.isRunning))
        {
            return;
        }
        if (shapeshifting == null)
        {
            ShapeshiftingManage sm = new ShapeshiftingManage();
            shapeshifting = sm.ShapeshiftingStrategy(plane.id);
        }
        // Starts only when not already transformed; an active rampage is ended with a zero timer
        // before the transform coroutine starts.
        if (isShapeshifting == 0)
        {
            if (isRampage)
            {
                StartCoroutine(rampageFun.EndRampage(0));
            }
            StartCoroutine(shapeshifting.Shapeshifting(this));
            // Teaching mode passes int.MaxValue in place of changeTime.
            if (GameData.isteaching)
            {
                StartCoroutine(shapeshifting.EndShapeshifting(int.MaxValue));
            }
            else
            {
                StartCoroutine(shapeshifting.EndShapeshifting(changeTime));
            }

        }
    }
    #endregion 

    #region ShootAI 射击暴走相关

    /// <summary>
    /// 切换弹幕模式
    /// </summary>
    protected virtual void BulletAI()
    {
        // For each pattern root j: hide the child at currentBullet[j], show the child at
        // levelBullet[j], set every shooter on it, then record the new level. When both indices
        // are equal, the same child is hidden and shown again, so it ends up active.
        for (int j = 0; j < BulletList.Count; j++)
        {
            Transform tranBack = BulletList[j].transform.GetChild(currentBullet[j]);
            Transform tran = BulletList[j].transform.GetChild(levelBullet[j]);
            tranBack.gameObject.SetActive(false);
            tran.gameObject.SetActive(true);
            BaseShoot[] baseShoot = tran.GetComponents<BaseShoot>();      //弹幕集合
            //  重新规划，先计算出实际发射的子弹总量     ////
            int shotCount = 0;
            for (int i = 0; i < baseShoot.Length; i++)
            {
                if (baseShoot[i] is BulletShoot)
                {
                    shotCount += (baseShoot[i] as BulletShoot).nWay;
                }
                else
                {
                    shotCount++;
                }
            }

            for (int i = 0; i < tran.GetComponents<BaseShoot>().Length; i++)
            {
                // Player craft get damage derived from the hero's attack at its current level; all
                // other craft use the table attack unchanged. ammoInterval comes from row 0 of
                // planeTypeValue at column plane.id - 101, so id 103 reads column 2.
                if (plane.id >= 100 && plane.id <= 200)
                {
                    int attack = 0;
                    float ammoInterval= PlaneManage._Instance.planeTypeValue[0, plane.id - 101] ;
                    float changeTimes = 1;
                    // Pattern levels 1, 2 and 3 scale damage by 1.2, 1.4 and 2; level 0 and any
                    // higher level keep 1.
                    if (levelBullet[j] == 1)
                    {
                        changeTimes = 1.2f;
                    }
                    else if(levelBullet[j] == 2)
                    {
                        changeTimes = 1.4f;
                    }
                    else if(levelBullet[j] == 3)
                    {
                        changeTimes = 2;
                    }
                    // The type of the first shooter picks the formula, and every shooter is cast
                    // to that type. For bullets the damage is att / shotCount * average groupDelay /
                    // ammoInterval * changeTimes, truncated to int. Example: att 100, shotCount 4, average
                    // groupDelay 0.5, ammoInterval 0.25 at level 2 gives 100 / 4 * 0.5 / 0.25 *
                    // 1.4 = 70.
                    if (baseShoot[0] is BulletShoot)
                    {
                        float sum = 0;
                        for (int i1 = 0; i1 < baseShoot.Length; i1++)
                        {
                            sum += (baseShoot[i1] as BulletShoot).groupDelay;
                        }
                        sum = sum / baseShoot.Length;
                        Debug.Log((GameData.heroData[plane.id - 101]).att[(GameBean.heroBean[plane.id - 101]).lv] + "/" + shotCount + "*" + sum + "/" + ammoInterval + "*" + changeTimes);
                        attack = (int)(1f*((GameData.heroData[plane.id - 101]).att[(GameBean.heroBean[plane.id - 101]).lv]) / shotCount * sum / ammoInterval * changeTimes);
                    }
                    else if (baseShoot[0] is LaserShoot)
                    {
                        // Lasers average damageInterval over all shooters as bullets average
                        // groupDelay.
                        float sum = 0;
                        for (int i1 = 0; i1 < baseShoot.Length; i1++)
                        {
                            sum += (baseShoot[i1] as LaserShoot).damageInterval;
                        }
                        sum /= baseShoot.Length;
                        attack = (int)(1f * ((GameData.heroData[plane.id - 101]).att[(GameBean.heroBean[plane.id - 101]).lv]) / shotCount * sum / ammoInterval * changeTimes);
                    }
                    else if (baseShoot[0] is PunchShoot)
                    {
                        // Punch shooters average interval the same way lasers do.
                        float sum = 0;
                        for (int i1 = 0; i1 < baseShoot.Length; i1++)
                        {
                            sum += (baseShoot[i1] as PunchShoot).interval;
                        }
                        sum = sum / baseShoot.Length;
                        attack = (int)(1f * ((GameData.heroData[plane.id - 101]).att[(GameBean.heroBean[plane.id - 101]).lv]) / shotCount * sum / ammoInterval * changeTimes);
                    }
                    // Every shooter on the child gets the same value computed for the whole
                    // volley.
                    baseShoot[i].SetToShooter(attack, bulletType);
                }
                else
                {
                    baseShoot[i].SetToShooter(plane.attack, bulletType);
                }
            }
            currentBullet[j] = levelBullet[j];
            // Reaching the last child index means the top level, which starts rampage; for player
            // ids the canvas also shows the rampage text.
            if (currentBullet[j] >= BulletList[j].transform.childCount - 1)             //进入暴走状态
            {
                if (PlaneCanvasManage._instance != null && plane.id >= 100 && plane.id <= 200)
                    PlaneCanvasManage._instance.ShowText("暴走");
                isRampage = true;
                StartRampage();
            }
        }
    }

    /// <summary>
    /// 武器升级相关
    /// </summary>
    public virtual void Level(int level = 1)
    {
        // Ignored while transformed, while rampaging, or before Start has built BulletList.
        if (isShapeshifting > 0 || isRampage || BulletList == null)
        {
            return;
        }
        for (int j = 0; j < BulletList.Count; j++)
        {
            // Grows both level lists by one entry per pass until they match BulletList, so the
            // first call initialises them at 0.
            if (levelBullet.Count < BulletList.Count)
            {
                levelBullet.Add(0);
                currentBullet.Add(0);
            }
            // Clamp example with 4 children: level 2 plus 1 gives 3, the top, which triggers
            // rampage in BulletAI; adding 5 is clamped to 3, and -10 is clamped to 0.
            levelBullet[j] += level;
            if (levelBullet[j] < 0)
            {
                levelBullet[j] = 0;
            }
            else if (levelBullet[j] > BulletList[j].transform.childCount - 1)
            {
                levelBullet[j] = BulletList[j].transform.childCount - 1;
            }
        }
        // The upgrade text appears only for positive steps, so the -10 reset and the -1 after
        // rampage stay silent.
        if (planeCanvas != null && level>0 && PlaneCanvasManage._instance!=null)
        {
            PlaneCanvasManage._instance.ShowText("武器升级");
        }
        // BulletAI always runs, even when no level changed, and so re-applies damage to all
        // shooters.
        BulletAI();
    }

    /// <summary>
    /// 飞机的攻击方式（调用接口）
    /// </summary>
    protected virtual void AttackAI()
    {
        // A screen x beyond Screen.width + 20 means the craft is still off the right edge; this
        // wait applies only until isatk is set.
        if (Camera.main.WorldToScreenPoint(transform.position).x >= (Screen.width+20) && isatk==false)
        {
            return;
        }
        if(attackFun==null)
        {
            isatk = true;
            AttackAIManage atkmanager = new AttackAIManage();
            attackFun = atkmanager.AttackStrategy(plane.id, PlaneMoveType.PATH);
        }
        attackFun.AttackAI(this);
    }

    /// <summary>
    /// 开始火力
    /// </summary>
    public void StartBullet()
    {
        for (int i = 0; i < BulletList.Count; i++)
        {
            BulletList[i].SetActive(true);
        }
    }

    /// <summary>
    /// 暂停火力
    /// </summary>
    public void EndBullet()
    {
        for(int i = 0; i < BulletList.Count; i++)
        {
            BulletList[i].SetActive(false);
        }
    }

    #endregion

    #region ShieldAI  机体相关     

    /// <summary>
    /// 开启护盾
    /// </summary>
    public virtual void StartShield(int delayed=6)
    {
        if (IsDeath)
        {
            return;
        }
        // The shield object is created once, parented at the craft's origin and kept hidden
        // between uses.
        if (shieldObj == null)
        {
            shieldObj = Instantiate(PlaneAssetManage.Shield);
            shieldObj.transform.SetParent(this.transform);
            shieldObj.transform.localPosition = Vector3.zero;
            shieldObj.SetActive(false);
        }
        // A call while the shield is already up does nothing, so it does not extend the current
        // duration.
        if (shieldObj.activeSelf == false)
        {
            // Radius is reset to 0.5 because EndShield enlarges it to 2 before hiding the shield.
            shieldObj.GetComponent<SphereCollider>().radius = 0.5f;
            shieldObj.SetActive(true);
            StartCoroutine(EndShield(delayed));
        }
    }

    /// <summary>
    /// 关闭护盾协程
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator EndShield(float time)
    {
        // After the delay the collider grows to radius 2 for 0.1 s; then a shield still up hides
        // and a shieldBomb effect spawns at the craft and is destroyed after 0.3 s. The null
        // checks cover a shield destroyed while waiting.
        yield return new WaitForSeconds(time);
        if (shieldObj != null)
            shieldObj.GetComponent<SphereCollider>().radius = 2;
        yield return new WaitForSeconds(0.1f);
        if (shieldObj != null && shieldObj.activeSelf)
        {
            shieldObj.SetActive(false);
            GameObject shieldend = Instantiate(PlaneAssetManage.shieldBomb);
            shieldend.transform.SetParent(transform);
            shieldend.transform.localPosition = Vector3.zero;
            Destroy(shieldend,0.3f);
        }
    }

    /// <summary>
    /// 改变飞机弹幕的朝向
    /// </summary>
    /// <param name="y"></param>
    protected void ChangeBulletRot(int y)
    {
        // Sets a world rotation about Y on every pattern root, replacing any rotation inherited
        // from the craft.
        for (int i = 0; i < BulletList.Count; i++)
        {
            BulletList[i].transform.rotation = Quaternion.Euler(0, y, 0);
        }
    }

    /// <summary>
    /// 飞机受攻击的方式
    /// </summary>
    /// <param name="damage"> 伤害值 </param>
    public virtual void Hit(int damage)
    {
        // No damage is taken while the shield is visible or while transformed.
        if (shieldObj != null && shieldObj.activeSelf == true)
        {
            return;
        }
        if (isShapeshifting > 0)
        {
            return;
        }
        if (hitFun == null)
        {
            HitManage hitmanage = new HitManage();
            // The strategy is chosen by ID, not by plane.id.
            hitFun = hitmanage.HitStrategy(this.ID);
        }
        this.hitFun.Hit(this, damage);
        // Checking isDeath makes Death run once, even if more hits arrive before the craft is
        // removed.
        if (plane.hp <= 0 && isDeath==false)
        {
            if (isDeath == false)
                Death();
            return;
        }
    }

    /// <summary>
    /// 设置飞机的Hp值
    /// </summary>
    /// <param name="percentage"> Hp的百分比 </param>
    public virtual void SetHp(float percentage)
    {
        if (planeCanvas != null)
        {
            PlaneCanvasManage._instance.ShowText("增加血量");
        }
        // Heals a share of maxHp, truncated, then caps hp at maxHp: maxHp 1000 with 0.25 adds 250.
        // A negative percentage lowers hp with no floor.
        int count = (int)(plane.maxHp * percentage);
        plane.hp += count;
        if (plane.hp >= plane.maxHp)
        {
            plane.hp = plane.maxHp;
        }
        GameHUD.Instance.setHeroHp(HpValue());
    }

    /// <summary>
    /// 飞机的死亡
    /// </summary>
    private void Death()
    {
        // isDeath is set first, so any Hit during the death coroutine is skipped.
        isDeath = true;
        if (deathFun == null)
        {
            DeathManage dm = new DeathManage();
            deathFun = dm.DeathStrategy(this);
        }
        int value = 0;
        // Ids 211 and 212 pass 1 as Spawn's value argument and all others pass 0; bosses in 250 to
        // 300 pass true as the last argument.
        if (plane.id == 211 || plane.id == 212)
        {
            value = 1;
        }

        if (plane.id >= 250 && plane.id <= 300)
        {
            ItemManager.Instance.Spawn(plane.goodsID, transform.position, scoure, value, true);
        }
        else
        {
            ItemManager.Instance.Spawn(plane.goodsID, transform.position, scoure, value, false);
        }
        // The death coroutine runs on this component, so StopAllCoroutines or deactivating the
        // object stops it.
        StartCoroutine(deathFun.Death(this, transform));
    }


    #endregion

    #region others
    //其它的一些碰撞相关

    /// <summary>
    /// 飞机的碰撞
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Every contact goes to a trigger strategy that is built once from ID.
        if (triggerFun == null)
        {
            TriggerManage tm = new TriggerManage();
            triggerFun = tm.TriggerStrategy(ID);
        }
        this.triggerFun.TriggerEnter(this, other.gameObject);
    }

    /// <summary>
    /// 获取Hp相对于最大Hp的百分比
    /// </summary>
    /// <returns></returns>
    public float HpValue()
    {
        // The ratio is clamped at 0 for overkill damage, so hp -50 of 200 gives 0; there is no
        // upper clamp here, and SetHp caps hp at maxHp.
        float hpSlider = (float)this.plane.hp / this.plane.maxHp;
        if(hpSlider<0)
        {
            hpSlider = 0;
        }
        return hpSlider;
    }

    /// <summary>
    /// 销毁当前物体时候
    /// 由于Dotween动画点了没有回调
    /// 强杀所有协程
    /// </summary>
    public virtual void EndIE()
    {
        // StopAllCoroutines also stops any pending EndShield, EndShapeshifting, EndRampage or
        // WaggleIE, so the shield and transform endings are restarted with zero delay to run their
        // cleanup now.
        StopAllCoroutines();
        StartCoroutine(this.EndShield(0));
        if (shapeshifting != null)
        {
            StartCoroutine(this.shapeshifting.EndShapeshifting(0));
        }
        // Objects spawned by the Player1, Player2 and Player3 attack strategies are destroyed
        // here, chosen by the strategy's type.
        if(attackFun is Player1Atk)
        {
            Player1Atk pl = attackFun as Player1Atk;
            if (pl.obj != null)
            {
                Destroy(pl.obj);
            }
        }
        else if(attackFun is Player3Atk)
        {
            Player3Atk pl = attackFun as Player3Atk;
            Destroy(pl.atkLear);
        }
        else if (attackFun is Player2Atk)
        {
            Player2Atk pl = attackFun as Player2Atk;
            Destroy(pl.flame);
        }

    }

    /// <summary>
    /// 飞机震动
    /// </summary>
    public void Waggle()
    {
        if (!isWaggle)
        {
            isWaggle = true;
            this.StopCoroutine("WaggleIE");
            StartCoroutine(WaggleIE());
        }
    }

    private IEnumerator WaggleIE()
    {
        // Shakes the model child for 0.5 s with strength 0.1 per axis and 50 vibrations, then puts
        // it back at the local origin; isWaggle clears after the same 0.5 s.
        this.transform.GetChild(0).DOShakePosition(0.5f, new Vector3(0.1f, 0.1f, 0.1f), 50, 90, false).OnComplete(delegate ()
        {
            this.transform.GetChild(0).localPosition = Vector3.zero;
        });
        yield return new WaitForSeconds(0.5f);
        isWaggle = false;
    }
    #endregion
}
public enum PlanType
{
    AERIAL,//空中单位
    FLOOR,//地面单位
    OTHER,
}
public enum PlaneCamp
{
    PLAYER,
    ENEMY,
    OTHER,
}

public enum BulletType
{
    Player,//玩家子弹
    Enemy,//敌人子弹
    EnemyCanDestroy,//可被消除的敌人子弹
}
//子弹对象运动前状态
public enum BulletPre
{
    Normal,//立即运动
    None,//无操作
    Stop,//静止
    Falling,//受重力影响
    FallingTime,//重力影响指定时间后自动转None
}

public enum PlaneMoveType
{
    PATH,
    DEFAULT = PATH,
    GENERAL,//随机移动
    ELITE,//精英怪移动
    预留,
}
