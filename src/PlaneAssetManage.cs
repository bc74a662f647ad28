/*
 * Loads prefabs and animator controllers from Resources into public static fields, so any script
 * can read them without a reference to this component. Awake starts the Init coroutine, which
 * loads its first group at once and then yields twice. The remaining groups therefore arrive over
 * the next two frames. A field stays null until its load has run, and also when no asset of the
 * requested type exists at its path. The canvas is handled separately: its property loads it on
 * first read and caches it in a private field.
 */
using UnityEngine;
using System.Collections;

public class PlaneAssetManage : MonoBehaviour
{
    /// <summary>
    /// Backing store for PlanCanvas. Because it is private, other code can only read it through the
    /// getter, which fills it the first time it is read.
    /// </summary>
    private static GameObject planeCanvas;//canvas

    /// <summary>
    /// All of these fields are static, so every instance of this component writes the same slots. A
    /// second instance's Awake loads everything again and overwrites the values.
    /// </summary>
    public static GameObject bomb;//终结技大招炸弹特效预制体
    public static GameObject bombBaoZhaGuai;//爆炸怪
    public static GameObject bombTrigger;//爆炸的触发器
    public static GameObject bombTrigger1;//爆炸的触发器

    public static GameObject Shield;//护盾预制体
    public static GameObject shieldBomb;//爆炸出现护盾预制体
    public static GameObject qiangFen;//枪粉预制体

    public static GameObject tX_zhu2_BianShen;//2号变身特效
    public static GameObject tX_zhu1_BianShen;//1号变身特效
    public static GameObject tX_zhu3_BianShen;//3号变身特效
    public static GameObject tX_zhu4_BianShen;//4号变身特效
    public static GameObject tX_zhu5_BianShen;//5号变身特效

    public static GameObject player1ChangeHitEffect;//1号变身受击特效

    public static GameObject player2ChangeHitEffect;//2号变身受击特效

    public static GameObject player4ChangeHitEffect;//4号变身受击特效
    public static GameObject player4ChangeAtkEffect;//4号变身发射子弹特效

    public static GameObject flame;//火焰喷射

    public static GameObject player2_Change;//2号变身发射子弹

    public static GameObject TX_zhu3_BingDan;//3号变身发射子弹
    public static GameObject TX_zhu3_BingDan_Xiao;//3号变身发射子弹,变小版- -|||
    public static GameObject TX_zhu3_BingDan_hit;//3号变身子弹打到怪

    public static GameObject player3ChangeAtk;//3号变身攻击发射子弹

    public static GameObject player5ChangeSkill;//5号变身铁链发射器
    public static GameObject player5ChangeHit;//5号变身受击
    public static GameObject player5ChangeShiFang;//5号变身释放技能

    public static GameObject enemy1broken;//1号怪物破碎效果

    public static GameObject energySphere_2;//leader技能一，小范围冲击

    public static GameObject laser_1;//leader技能二，激光

    public static GameObject player1ChangeAtkEffect;//1号变身拳击效果

    //boss1
    public static GameObject boss1Missile;//导弹

    public static GameObject boss1Bullet_1;//子弹

    public static GameObject boss1Skill3_Bomb;//终结技，清小怪
    /// <summary>
    /// These are animator controllers rather than prefabs. Both load in the last group, two frames
    /// after Awake, so they are null before then.
    /// </summary>
    public static RuntimeAnimatorController boss4AtkAnim;
    public static RuntimeAnimatorController boss1AtkAnim;

    public static GameObject ballLightning;//电球

    public static GameObject drill;//钻头，打boss2的技能1

    public static GameObject arrowsCanvas;//箭头，boss2后退的提示

    public static GameObject bigSphere;//boss4技能5球体

    public static GameObject can;//能量罐

    public static GameObject boss1Skill4Xuli;//boss1技能4蓄力

    public static GameObject boss1Skill6Xuli;//boss1技能6蓄力

    public static GameObject boss1Skill6XuliXuli;//boss1技能六蓄力

    public static GameObject bombSkill;//boss1技能3炸弹

    //boss4
    public static GameObject boss4Skill1_FaShe;//技能1蓄力发射

    public static GameObject energySphere_1;//小球

    public static GameObject boss4Skill2_FaShe;//技能2发射

    public static GameObject boss4Skill2_XuLi;//技能2蓄力

    public static GameObject knifeLight;//刀光

    public static GameObject boss4Skill3_XuLi;//技能3蓄力

    public static GameObject boss4Skill3_YuanQiDan;//技能3元气弹

    public static GameObject boss4Skill4_XuLi;//boss4技能4蓄力

    public static GameObject boss4Skill5_Bomb;//boss4技能5炸弹


    public static GameObject boss4Skill6_Ti;//boss4技能6

    /// <summary>
    /// Returns the cached canvas prefab, calling Resources.Load only when the cache is empty.
    /// </summary>
    public static GameObject PlanCanvas
    {
        get
        {
            // Unity's overloaded equality treats a destroyed object as null. This test is also
            // true when an earlier load found nothing, so a missing asset is looked up again on
            // every read instead of being cached as null.
            if(planeCanvas==null)
            {
                planeCanvas= Resources.Load<GameObject>("Prefabs/Other/Canvas");
            }
            return planeCanvas;
        }
    }

    /// <summary>
    /// Awake runs before the Start methods of objects loaded with the scene. StartCoroutine runs
    /// Init synchronously up to its first yield, so the first group is ready before any Start
    /// method reads it.
    /// </summary>
    void Awake()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Each Resources.Load blocks until its asset is loaded. The two yield statements split the
    /// work into three batches: the Awake frame, the next frame and the frame after.
    /// </summary>
    IEnumerator Init()
    {
        // Everything from here up to the first yield is assigned during Awake itself.
        bomb = Resources.Load<GameObject>("Prefabs/Effect/Bomb");
        bombBaoZhaGuai = Resources.Load<GameObject>("Prefabs/Effect/bombBaoZhaGuai");
        bombTrigger = Resources.Load<GameObject>("Prefabs/Other/BombTrigger");
        bombTrigger1 = Resources.Load<GameObject>("Prefabs/Other/BombTrigger1");

        Shield = Resources.Load<GameObject>("Prefabs/Other/Shield");
        shieldBomb = Resources.Load<GameObject>("Prefabs/Other/ShieldBomb");
        qiangFen = Resources.Load<GameObject>("Prefabs/Other/QiangFen");

        tX_zhu1_BianShen = Resources.Load<GameObject>("Prefabs/Effect/TX_zhu1_BianShen");
        tX_zhu2_BianShen = Resources.Load<GameObject>("Prefabs/Effect/TX_zhu2_BianShen");
        // Resources paths are matched by name, so the case of each path has to match the asset's
        // file name.
        tX_zhu3_BianShen = Resources.Load<GameObject>("Prefabs/Effect/tX_zhu3_BianShen");
        tX_zhu4_BianShen = Resources.Load<GameObject>("Prefabs/Effect/TX_zhu4_BianShen");
        tX_zhu5_BianShen = Resources.Load<GameObject>("Prefabs/Effect/TX_zhu5_BianShen");
        player1ChangeHitEffect = Resources.Load<GameObject>("Prefabs/Skill/player1ChangeHitEffect");
        player2ChangeHitEffect = Resources.Load<GameObject>("Prefabs/Skill/Player2ChangeHitEffect");
        player4ChangeHitEffect = Resources.Load<GameObject>("Prefabs/Skill/Player4ChangeHitEffect");  

        #region 发射子弹 资源放入内存
        TX_zhu3_BingDan = Resources.Load<GameObject>("Prefabs/Skill/TX_zhu3_BingDan");
        TX_zhu3_BingDan_Xiao = Resources.Load<GameObject>("Prefabs/Skill/TX_zhu3_BingDan_Xiao");
        TX_zhu3_BingDan_hit = Resources.Load<GameObject>("Prefabs/Skill/TX_zhu3_BingDan_hit");
        player4ChangeAtkEffect = Resources.Load<GameObject>("Prefabs/Skill/TX_zhu4_skill");
        // Pauses until the next frame. Code that reads flame, the player 2 and player 3 attack
        // prefabs, the player 5 skill prefabs, enemy1broken, bombSkill or the boss1 prefabs during
        // the first frame sees null.
        yield return null;
        flame = Resources.Load<GameObject>("Prefabs/Other/Segment");
        player2_Change = Resources.Load<GameObject>("Prefabs/Other/Player2_ChangeAtk");
        player3ChangeAtk = Resources.Load<GameObject>("Prefabs/Other/player3ChangeAtk");


        #endregion
        #region 技能1资源放入内存
        player5ChangeSkill = Resources.Load<GameObject>("Prefabs/Skill/Player5ChangeSkill");
        player5ChangeHit = Resources.Load<GameObject>("Prefabs/Skill/Player5ChangeHit");
        player5ChangeShiFang = Resources.Load<GameObject>("Prefabs/Skill/Player5ChangeShiFang");
        enemy1broken = Resources.Load<GameObject>("Prefabs/Other/Enemy1broken");
        player1ChangeAtkEffect= Resources.Load<GameObject>("Prefabs/Skill/Player1ChangeAtkEffect");
        bombSkill= Resources.Load<GameObject>("Prefabs/Skill/BombSkill");
        #endregion

        #region  boss1资源装载
        boss1Missile = Resources.Load<GameObject>("Prefabs/Skill/Boss1Missile");
        boss1Bullet_1 = Resources.Load<GameObject>("Prefabs/Skill/Boss1Bullet");
        boss1Skill3_Bomb = Resources.Load<GameObject>("Prefabs/Skill/Boss1Skill3_Bomb");
        ballLightning = Resources.Load<GameObject>("Prefabs/Skill/ballLightning");
        drill = Resources.Load<GameObject>("Prefabs/Skill/Drill");
        arrowsCanvas = Resources.Load<GameObject>("Prefabs/Skill/ArrowsCanvas");
        #endregion

        #region  boss4资源装载
        // Second pause. Everything below, including both animator controllers, is assigned two
        // frames after Awake, so readers in the first two frames find these fields null.
        yield return null;
        boss4Skill1_FaShe = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill1_FaShe");//技能1蓄力发射
        energySphere_1 = Resources.Load<GameObject>("Prefabs/Skill/energySphere_1");//小球
        can= Resources.Load<GameObject>("Prefabs/Other/Can");//能量罐
        boss4Skill2_FaShe = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill2_FaShe");//技能2发射
        boss4Skill2_XuLi = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill2_XuLi");//技能2蓄力
        knifeLight = Resources.Load<GameObject>("Prefabs/Skill/knifeLight");//刀光

        boss4Skill3_XuLi = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill3_XuLi");//技能3蓄力
        boss4Skill3_YuanQiDan = Resources.Load<GameObject>("Prefabs/Skill/boss4Skill3_YuanQiDan");//技能3元气弹环


        boss4Skill4_XuLi = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill4_XuLi");//boss4技能4蓄力
        laser_1 = Resources.Load<GameObject>("Prefabs/Skill/Laser");//激光


        boss4Skill5_Bomb= Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill5_Bomb");//boss4技能5炸弹
        energySphere_2 = Resources.Load<GameObject>("Prefabs/Skill/energySphere_2");//光球

  
        boss4Skill6_Ti = Resources.Load<GameObject>("Prefabs/Skill/Boss4Skill6_Ti");//boss4技能6提
 
        bigSphere = Resources.Load<GameObject>("Prefabs/Skill/BigSphere");//boss4技能5大光球
        

        boss1Skill4Xuli= Resources.Load<GameObject>("Prefabs/Skill/Boss1Skill4Xuli");//boss1技能蓄力
        boss1Skill6Xuli = Resources.Load<GameObject>("Prefabs/Skill/Boss1Skill6Xuli");//boss1技能蓄力
        boss1Skill6XuliXuli= Resources.Load<GameObject>("Prefabs/Skill/Boss1Skill6XuliXuli");//boss1技能蓄力

        // Uses the typed overload of Load. If the asset at this path is not a
        // RuntimeAnimatorController, the call returns null rather than some other object.
        boss4AtkAnim = Resources.Load<RuntimeAnimatorController>("Prefabs/Animator/Boss4Atk");
        boss1AtkAnim= Resources.Load<RuntimeAnimatorController>("Prefabs/Animator/Boss1Atk");
        #endregion
    }



}
