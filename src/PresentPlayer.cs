/*
 * Player plane built on PlaneM and reached through the static _Instance. Start reads the equipped
 * IDs to set the plane, wing plane and weapon, then sets HP from hero data. Level, EndAllBullet
 * and StartAllBullet pass each change to the plane's bullets, its weapon objects and
 * WingPlaneManager. Invincible blinks the model in a coroutine, AnewFormPlane rebuilds the plane
 * from new IDs, and LoadEnemyFighting reads a tab-separated table to scale enemies by the gap
 * between player power and level power.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 玩家飞机
/// </summary>
public class PresentPlayer : PlaneM
{
    static PresentPlayer _instance;
    /// <summary>
    /// 撞击次数
    /// </summary>
    public int collider = 0;
    [HideInInspector]
    public Rigidbody myRig;
    [HideInInspector]
    public bool isInvincible;//无敌
    //当前战斗力与默认设定战斗力的比值
    public float EnemyFighting;
    public static PresentPlayer _Instance
    {
        get { return PresentPlayer._instance; }
        set { PresentPlayer._instance = value; }
    }
    public List<SkinnedMeshRenderer[]> planeMeshRen;
    public MeshRenderer weaoansMe;
    protected override void Awake()
    {
        // _Instance and EnemyFighting are set before base.Awake runs.
        _Instance = this;

        EnemyFighting = LoadEnemyFighting();
        bulletType = BulletType.Player;
        base.Awake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    protected override void Start()
    {
        // zhuangbeiID slot 0 gives the plane ID, slot 1 the weapon and slot 2 the wing plane, each
        // plus a fixed offset.
        ID = GameData.zhuangbeiID[0] + 101;
        WingPlaneManager.Instance.CreateWingPlane(GameData.zhuangbeiID[2] + 501);
        weapansList.Clear();
        weapansList.Add(GameData.zhuangbeiID[1] + 301);
        base.Start();


        // HP comes from the hero data row at plane id minus 101, indexed by that hero's level; id
        // 103 reads row 2.
        plane.hp = GameData.heroData[plane.id - 101].hp[GameBean.heroBean[plane.id - 101].lv];
        plane.maxHp = plane.hp;

        weapansObjs = PlaneManage._Instance.planePlant.WeapansPlus(weapansList, transform);
        if (LevelControl._Instance != null)
        {
            transform.position = new Vector3(-10, 0, 0);
        }
       
        weiYan = transform.Find(plane.model + "(Clone)").Find("weiyan").GetComponent<ParticleSystem>();
        myRig = GetComponent<Rigidbody>();
    }

    protected override void Update()
    {
        myRig.velocity = Vector3.zero;
        base.Update();
    }

    private void CanvasInstan()
    {
        planeCanvas = GameObject.Instantiate(PlaneAssetManage.PlanCanvas);
        planeCanvas.transform.SetParent(transform);
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="level"></param>
    public override void Level(int level = 1)
    {
        // Ignored while shapeshifting, in rampage or before BulletList exists. Otherwise weapons
        // get the same level, and wing planes follow the first current bullet entry, or 0 if there
        // is none.
        if (isShapeshifting > 0 || isRampage || BulletList == null)
        {
            return;
        }

        base.Level(level);
        WeapansLevel(level);
        if (currentBullet.Count == 0 && WingPlaneManager.Instance != null)
        {
            WingPlaneManager.Instance.WingplaneLevel(0);
        }
        else if (WingPlaneManager.Instance != null)
        {
            WingPlaneManager.Instance.WingplaneLevel(currentBullet[0]);
        }
    }

    /// <summary>
    /// 武器等级
    /// </summary>
    /// <param name="level"></param>
    private void WeapansLevel(int level = 1)
    {
        if (weapansObjs == null)
        {
            return;
        }

        for (int i = 0; i < weapansObjs.Count; i++)
        {
            // A weapon object holds its Weapans on child 0 or, failing that, on each child from
            // index 1 up.
            Weapans weapans = weapansObjs[i].transform.GetChild(0).GetComponent<Weapans>();
            if (weapans == null)
            {
                for (int j = 1; j < weapansObjs[i].transform.childCount; j++)
                {
                    weapans = weapansObjs[i].transform.GetChild(j).GetComponent<Weapans>();
                    weapans.Level(level);
                }
            }
            else
            {
                weapans.Level(level);
            }
        }
    }

    /// <summary>
    /// 僚机随等级
    /// </summary>
    private void WingplaneLevel()
    {
        // Sets every wing plane's weapon from the first current bullet, or 0 when there is none.
        if (WingPlane.WingPlanes == null)
        {
            return;
        }

        for (int i = 0; i < WingPlane.WingPlanes.Count; i++)
        {
            if (currentBullet.Count == 0)
            {
                WingPlane.WingPlanes[i].ChangeWeapon(0);
            }
            else
            {
                WingPlane.WingPlanes[i].ChangeWeapon(currentBullet[0]);
            }
        }
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence()
    {
        // Revives the plane: shows the model and weapons, refills HP and the HUD bar, applies
        // StartShield(6), reactivates wing planes and resumes fire.
        isDeath = false;
        normalModel.SetActive(true);

        // The null check in the loop condition skips the loop when there is no weapon list.
        for (int i = 0; weapansObjs != null && i < weapansObjs.Count; i++)
        {
            weapansObjs[i].SetActive(true);
        }

        plane.hp = plane.maxHp;
        GameHUD.Instance.setHeroHp((float)plane.hp / plane.maxHp);

         StartShield(6);
        WingPlaneManager.Instance.Active();
        StartAllBullet();
    }

    /// <summary>
    /// 取消所有攻击
    /// </summary>
    public void EndAllBullet()
    {
        // Weapon objects that are null or have no children are skipped.
        EndBullet();
        WingPlaneManager.Instance.DisableAllWeapons();
        if (weapansObjs != null && weapansObjs.Count != 0)
        {
            for (int i = 0; i < weapansList.Count; i++)
            {
                if (weapansObjs[i] != null && weapansObjs[i].transform.childCount > 0)
                {
                    weapansObjs[i].transform.GetChild(0).GetComponent<PlaneM>().EndBullet();
                }
            }
        }
    }

    /// <summary>
    /// 启动所有攻击
    /// </summary>
    public void StartAllBullet()
    {
        // Own fire and wing-plane weapons start first; when there is no weapon list, the method
        // stops there.
        StartBullet();
        WingPlaneManager.Instance.EnableWeapon();
        if (weapansObjs == null)
        {
            return;
        }
        if (weapansObjs != null && weapansObjs.Count != 0)
        {
            for (int i = 0; i < weapansList.Count; i++)
            {
                if (weapansObjs != null && weapansObjs.Count > 0)
                {
                    weapansObjs[i].transform.GetChild(0).GetComponent<PlaneM>().StartBullet();
                }
            }
        }
    }

    /// <summary>
    /// 玩家无敌
    /// </summary>
    /// <param name="timer"></param>
    public void Invincible(float timer = 0.1f)
    {
        // A timer of 0 ends invincibility at once and restores visibility.
        StartCoroutine(Invincible_IE(timer));
    }

    //当身体变为形变的时候
    private IEnumerator Invincible_IE(float timer)
    {
        // With a nonzero timer, five cycles hide the model and the first weapon's renderer, wait,
        // show them again unless shapeshifting, and wait again. The total is 10 times timer, so
        // 0.1 gives 1 s.
        isInvincible = true;
        if (normalModel == null)//一般只有在维天宇的大招的时候会用
        {
            normalModel =transform.GetChild(0).gameObject;

        }
        Transform weapansParent = null;
        if (weapansObjs != null && weapansObjs.Count > 0)
        {
            // The first weapon sits under this transform during the blink and returns to its old
            // parent afterwards.
            weapansParent=weapansObjs[0].transform.parent;
            weapansObjs[0].transform.SetParent(transform);
        }
        if (timer != 0)
        {
        
            for (int j = 0; j < 5; j++)
            {
                normalModel.SetActive(false);
              
                if (weapansObjs != null && weapansObjs.Count> 0)
                {
                    weapansObjs[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                }
                yield return new WaitForSeconds(timer);
               
                if (isShapeshifting<=0)
                {
                    normalModel.SetActive(true);
                    if (weapansObjs != null && weapansObjs.Count > 0)
                    {
                        weapansObjs[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                    }
                   
                }
                yield return new WaitForSeconds(timer);
              
            }
            if (weapansObjs != null && weapansObjs.Count > 0)
            {
             weapansObjs[0].transform.SetParent(weapansParent);
            }
        
            isInvincible = false;
        }
        else
        {
            normalModel.SetActive(true);
            if (weapansObjs != null && weapansObjs.Count > 0)
            {
                weapansObjs[0].transform.SetParent(weapansParent);
                weapansObjs[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            }
            isInvincible = false;
        }
    }

    /// <summary>
    /// 重新组装模型
    /// </summary>
    /// <param name="planeID"></param>
    /// <param name="weapansID"></param>
    public void AnewFormPlane(int planeID, int weapansID, int wingPlanID)
    {
        // Destroys every child, then rebuilds the plane, bullets and wing plane from the given
        // IDs; a weapon is added only when its ID is above 300.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        ID = planeID;
        weapansList.Clear();
        if (weapansID > 300)
        {
            weapansList.Add(weapansID);
        }

        plane = PlaneManage._Instance.planePlant.AssemblePlane(ID, transform);
        // Try mode sets attack to 99999.
        if (LevelManage._instance && LevelManage._instance.isTry)
        {
            plane.attack = 99999;
        }
        BulletList = PlaneManage._Instance.planePlant.BulletPlus(plane.barrageList, transform);

        StartCoroutine(weapansCreate());

        WingPlaneManager.Instance.Clear();
        WingPlaneManager.Instance.CreateWingPlane(wingPlanID);

        Level(-10);
        isRampage = false;
        isShapeshifting = 0;
        // Clearing the behaviour delegates drops handlers bound to the previous plane.
        moveFun = null;
        deathFun = null;
        attackFun = null;
        rampageFun = null;
        shapeshifting = null;
        triggerFun = null;
        hitFun = null;
        // normalanim is replaced only when the new model has a child; otherwise the old reference
        // stays.
        if (transform.Find(plane.model + "(Clone)").childCount >0)
        {
            normalanim = transform.Find(plane.model + "(Clone)").GetChild(0).GetComponent<Animator>();
        }
        

        EndAllBullet();
    }

    IEnumerator weapansCreate()
    {
        // Waits one frame before building the weapons; until then weapansObjs still holds the
        // previous list.
        yield return null;
        weapansObjs = new List<GameObject>();
        weapansObjs = PlaneManage._Instance.planePlant.WeapansPlus(weapansList, transform);
    }

    /// <summary>
    /// 主角关卡结束时，掉血为0
    /// </summary>
    public override void EndIE()
    {
        // Clears invincibility at once and destroys the live attack object held by a Player1Atk,
        // Player3Atk or Player2Atk attack.
        base.EndIE();
        if (isInvincible)//如果是无敌状态就回复正常
        {
            Invincible(0);
        }

        if (attackFun is Player1Atk)
        {
            Player1Atk atk = attackFun as Player1Atk;
            if (atk.obj != null)
            {
                Destroy(atk.obj);
            }
        }
        else if (attackFun is Player3Atk)
        {
            Player3Atk atk = attackFun as Player3Atk;
            Destroy(atk.atkLear);

        }
        else if (attackFun is Player2Atk)
        {
            Player2Atk atk = attackFun as Player2Atk;
            Destroy(atk.flame);

        }
    }

    //返回敌机的战斗力比值-case:在战斗力等于主角战斗力的1.2倍时返回0.5,4.6倍时返回1.5
    public float LoadEnemyFighting()
    {
        if (GameData.isteaching || (LevelManage._instance != null && LevelManage._instance.isTry))//在引导关卡和试练模式下显示固定的敌人战斗力
        {
            return 1;
        }

        // Each row gives an exclusive lower bound in column 0, an inclusive upper bound in column
        // 1 and the ratio in column 2.
        string str = MyTools.loadTxt("EnemyFighting");
        string[] steps = MyTools.splitTxt(str);

        int guanID = GameData.guanID;//关卡ID

        string[] strBottom = steps[1].Split('\t');//第一行数据

        string[] strTop = steps[steps.Length - 1].Split('\t');//倒数第一行的数据

        for (int i = 1; i < steps.Length; i++)//第0行是注释，从第一行开始使用 
        {
            string[] strArray = steps[i].Split('\t');
            //Power=当前战斗力-关卡推荐战斗力

            int Power = GameData.power - GameData.levelData[guanID].power;
            Debug.Log(GameData.levelData[guanID].power + "关卡战斗力");
            Debug.Log(Power + "差的战斗力为===============");

            // Power is clamped so that some row holds it. With row 1 as 1000,99999,1.5 and the
            // last row as -99999,-1000,0.5, a gap of 120000 becomes 99999 and returns 1.5, while a
            // gap of -200000 becomes -99998 and returns 0.5.
            if (Power > int.Parse(strBottom[1]))//最上面一行表格右边表格右边数据的意思是指大于等于这个值，如-99999,99999
            {
                Power = int.Parse(strBottom[1]);//战斗力差为正的时候
            }
            else if (Power <= int.Parse(strTop[0]))
            {
                Power = int.Parse(strTop[0]) + 1;//战斗力差为负的时候
            }
            //当战斗力差值大于当前行的战斗力差小值且小于等于此行的战斗力差大值时，该行的战斗力就是返回值
            if (Power > int.Parse(strArray[0]) && Power <= int.Parse(strArray[1]))
            {
                Debug.Log("增加的战斗力提成为================" + float.Parse(strArray[2], System.Globalization.CultureInfo.InvariantCulture));
                return float.Parse(strArray[2], System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        // Reached when no row's range contains Power.
        Debug.Log("增加的战斗力提成为================出错" + GameData.guanID);
        return 1;//出错就默认为1
    }
}
