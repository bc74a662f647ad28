/*
 * Moves an enemy skill projectile each frame in the pattern chosen by skillType and damages the
 * player on trigger contact in the way chosen by atkType. damage and isBomb are static, so one
 * value serves every projectile, and setting isBomb detonates every armed TagetPosBomb projectile
 * at once. Update does nothing while LevelControl reports a pause. It removes the projectile while
 * a QTE runs or once it is 100 pixels past the left screen edge; ground contact removes it too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SkillStraight : MonoBehaviour
{
    public SkillType skillType;
    public AtkType atkType;
    public float moveSpeed=3;
    public bool isBulletAtk;
    [HideInInspector]
    public Vector3 tagetPos;
    private bool isLockTaget;
    public  static int damage ;
    public GameObject effect;
    public GameObject hitEffect;
    [HideInInspector]
    public bool isStartBomb = false;
    public static bool isBomb;
    private bool isBombyet;//如果炸弹生成则为true 作为标志位 让炸弹生成一次
    void Start()
    {
        if(effect!=null)
        {
            // The spawn effect is parented to the boss plane so it follows the boss during its
            // half-second life.
            GameObject effects = Instantiate(effect);
            effects.transform.position = transform.position;
            effects.transform.parent = LevelManage._instance.bossPlane.transform;
            Destroy(effects,0.5f);
        }
    }

    void Update()
    {
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            return;
        }
        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            // Destroy takes effect at the end of the frame, so the movement below still runs once.
            Destroy(gameObject);
        }
        switch (skillType)
        {
            case SkillType.Straight:
                Straight();
                break;
            case SkillType.ChangeStraight:
                ChangeStraight();
                break;
            case SkillType.TagetStraight:
                TagetStraight();
                break;
            case SkillType.LocalStraight:
                LocalStraight();
                break;
            case SkillType.TagetPosBomb:
                TagetPosBomb();
                break;
            case SkillType.TagetPosTrace:
                TagetPosTrace();
                break;
        }
        // Only the left edge is checked; a projectile leaving by any other edge lives until a
        // collision removes it.
        if(Camera.main.WorldToScreenPoint(transform.position).x<=-100)
        {
            Destroy(gameObject);
        }
    }
    //跟踪目标
    private void TagetPosTrace()
    {
        // Starts a new one-second look-at tween toward the player every frame and moves along the
        // current facing, so the heading bends toward the player gradually.
        transform.DOLookAt(PresentPlayer._Instance.transform.position,1f);
        transform.Translate(Vector3.forward* Time.deltaTime* moveSpeed,Space.Self);
    }
    /// <summary>
    /// 直线
    /// </summary>
    private void Straight()
    {
        transform.Translate(Vector3.left * Time.deltaTime * moveSpeed,Space.World);
    }
    private void ChangeStraight()
    {
        // Speed grows per frame rather than per second and is capped at 10; from the default 3 it
        // reaches the cap after 70 frames.
        moveSpeed += 0.1f;
        if(moveSpeed>=10)
        {
            moveSpeed = 10;
        }
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
    }
    /// <summary>
    /// 目标直线
    /// </summary>
    private void TagetStraight()
    {
        // Aims once at the player's position on the first moving frame and keeps that direction
        // afterwards, unlike TagetPosTrace.
        if (!isLockTaget)
        {
            transform.forward = (PresentPlayer._Instance.transform.position - transform.position).normalized;
            isLockTaget = true;
        }
        transform.Translate(transform.forward * Time.deltaTime * moveSpeed, Space.World);
    }
    private void LocalStraight()
    {
        transform.Translate(transform.forward * Time.deltaTime * moveSpeed, Space.World);
    }
    /// <summary>
    /// 目标领域炸弹OP
    /// </summary>
    private void TagetPosBomb()
    {
        // Flies toward tagetPos at scale 0.4 until within 0.1, then pulses between 0.4 and 0.6 in
        // an endless yoyo and waits for the shared isBomb flag.
        Vector3 direction = (tagetPos - transform.position).normalized;
        float distance = Vector3.Distance(tagetPos, transform.position);
        if(distance >=0.1f && !isStartBomb)
        {
            transform.Translate(direction*moveSpeed*Time.deltaTime,Space.World);
            transform.localScale =new Vector3(0.4f, 0.4f, 0.4f) ;
        }
        if(distance<=0.1f && !isStartBomb)
        {
            isStartBomb = true;
            transform.DOScale(new Vector3(0.6f,0.6f,0.6f),1f).SetLoops(-1, LoopType.Yoyo);
        }
        if(isBomb && !isBombyet)
        {
            GameObject bomb =Instantiate(PlaneAssetManage.boss4Skill5_Bomb);
            bomb.transform.position = transform.position;
            if(transform.GetComponent<Collider>()!=null)
            {
                transform.GetComponent<Collider>().enabled = true;
            }
            Destroy(transform.GetComponent<Collider>(), 0.02f);
            Destroy(gameObject, 0.2f);
            Destroy(bomb,1f);
            isBombyet = true;
        }
    }
    /// <summary>
    /// 与玩家、地面、子弹的碰撞事件
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Player contact applies damage according to atkType. Player bullets, recognized by the
        // Bullet tag or the PlayerBullet layer, shoot down only projectiles that have isBulletAtk
        // set and type OneNull.
        if(other.CompareTag("Player"))
        {
            switch (atkType)
            {
                case AtkType.One:
                    OneAtk(other);
                    break;
                case AtkType.Last:
                    LastAtk();
                    break;
                case AtkType.OneNull:
                    OneNull();
                    break;
            }
        }
        if(other.CompareTag("Ground"))
        {
            if(hitEffect!=null)
            {
                GameObject hitEffects =Instantiate(hitEffect);
                hitEffects.transform.position = transform.position;
                Destroy(hitEffects, 0.5f);
            }
            Destroy(gameObject);
        }
        if(other.CompareTag("Bullet") || other.gameObject.layer==LayerMask.NameToLayer("PlayerBullet"))
        {
            if(isBulletAtk)
            {
                switch (atkType)
                {
                    case AtkType.OneNull:
                        GameObject hit = null;
                        if (hitEffect != null)
                        {
                            hit = Instantiate(hitEffect);
                        }
                        else
                        {
                            hit = Instantiate(PlaneAssetManage.bomb);
                        }
                        hit.transform.position = transform.position;
                        Destroy(hit, 0.5f);
                        Destroy(gameObject);
                        return;
                }
            }
        }

    }
    /// <summary>
    /// 一个攻击量纲
    /// </summary>
    private void OneAtk(Collider other)
    {
       
        // Deals damage without removing the projectile, so it keeps flying and hits again on a new
        // contact.
        PresentPlayer._Instance.Hit(damage);
        if(hitEffect!=null)
        {
            GameObject hit = Instantiate(hitEffect);
            hit.transform.position = other.transform.position;
            Destroy(hit,0.5f);
        }
    }
    /// <summary>
    /// 一次攻击后消失
    /// </summary>
    private void OneNull()
    {
        GameObject hit = null;
        if (hitEffect != null)
        {
            hit = Instantiate(hitEffect);
        }
        else
        {
            // Falls back to the shared bomb asset when no hitEffect is set, so an impact visual
            // always plays.
            hit = Instantiate(PlaneAssetManage.bomb);
        }
        hit.transform.position = transform.position;
        PresentPlayer._Instance.Hit(damage);
        Destroy(hit, 0.5f);
        Destroy(gameObject);
    }
    /// <summary>
    /// 碰撞子弹消失
    /// </summary>
    private void BulletNull()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// 最后一个攻击量纲没有消失
    /// </summary>
    private void LastAtk()
    {
        PresentPlayer._Instance.Hit(damage);
        // Damages once now; the coroutine then cycles the collider so that contact can register
        // again.
        StartCoroutine(LastAtkIE());
    }
    /// <summary>
    /// 间隔若干秒钟再次攻击
    /// </summary>
    /// <returns></returns>
    IEnumerator LastAtkIE()
    {
        // Waits out any pause, then one frame, and disables the collider. It then waits out a
        // pause again plus 0.3 seconds and re-enables the collider. Re-enabling while the player
        // is still inside lets the trigger fire again, repeating damage about every 0.3 seconds.
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return null;
        Collider co = GetComponent<Collider>();
        co.enabled = false;
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        co.enabled = true;
    }
    //技能量纲类型
    public enum SkillType
    {
        Straight,//直线
        ChangeStraight,//直线加速行驶
        TagetStraight,//目标直线
        LocalStraight,//相对角色为直线
        TagetPosBomb,//目标领域炸弹
        TagetPosTrace,//目标位置跟踪

        /// <summary>
        /// Null has no case in Update's switch, so a projectile of this type does not move.
        /// </summary>
        Null,//没有攻击量纲
    }
    public enum AtkType
    {
        /// <summary>
        /// One damages and stays, OneNull damages and is removed, and Last damages repeatedly while
        /// contact lasts.
        /// </summary>
        One,
        OneNull,
        Last
    }
}
