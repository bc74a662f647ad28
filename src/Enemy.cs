/*
 * Enemy plane. It fires enemy-type bullets that are rotated 180 degrees and starts with firing
 * stopped. Each Enemy registers itself with LevelManage when it starts. Movement and attack
 * strategies are built lazily on first use, from moveType and plane.id. An enemy cannot attack or
 * be damaged until it has first come into view past the right screen edge. Ids 250 to 299 are
 * treated as bosses for the HP bar and for stopping skills.
 */
using UnityEngine;
using DG.Tweening;

public class Enemy : PlaneM
{
    public PlaneMoveType moveType;
    bool isStartAttack;
    public float shieldTimer;
    protected override void Awake()
    {
        base.Awake();
        bulletType = BulletType.Enemy;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    /// <summary>
    /// Resets the enemy for reuse. It restarts any DOTweenPath, returns to its local origin,
    /// revives with full HP, and re-arms the on-screen check.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();

        DOTweenPath doTweenPath = GetComponent<DOTweenPath>();
        if (doTweenPath!=null)
        {
            doTweenPath.DORestart(true);
        }
        transform.localPosition = Vector3.zero;
        isDeath = false;
        plane.hp = plane.maxHp;
        isStartAttack = false;
    }

    protected override void Start()
    {
        base.Start();
        ChangeBulletRot(180);
        EndBullet();
        if (LevelManage._instance != null)
        {
            LevelManage._instance.enemyList.Add(this.gameObject);
        }
    }


    protected override void Update()
    {
        base.Update();
    }

    protected override void Move()
    {


        if (moveFun==null)
        {
            MoveManage moveMg = new MoveManage();

            moveFun = moveMg.MoveStrategy(this,moveType);
        }

        if (isMove)
        {
            moveFun.Move(this);
        }
        
    }

    protected override void AttackAI()
    {

        // A screen x at or beyond Screen.width means the enemy is still right of the visible area.
        // Once isStartAttack is set, attacking continues even if the enemy leaves the screen
        // again.
        if (Camera.main.WorldToScreenPoint(transform.position).x >= Screen.width&& !isStartAttack)
        {
            return;
        }

        // If AttackStrategy returns null, isStartAttack stays true and the build is retried the
        // next frame.
        if (attackFun == null)
        {
            isStartAttack = true;
            AttackAIManage attackMg = new AttackAIManage();

            attackFun = attackMg.AttackStrategy(plane.id,moveType);
        }
       

        if (attackFun!= null)
        {

            attackFun.AttackAI(this);
        }

    }


    public override void SetHp(float percentage)
    {
        if (planeCanvas!=null)
        {
            PlaneCanvasManage._instance.ShowText("增加血量");
        }
        // Example: maxHp 500 and percentage 0.2 adds 100 hp, clamped to maxHp.
        int addHp = ((int)(plane.maxHp * percentage));

        plane.hp += addHp;

        if (plane.hp>=plane.maxHp)
        {
            plane.hp = plane.maxHp;
        }

        if (plane.id>=250&&plane.id<300)
        {
            GameHUD.Instance.setBossHp(HpValue());
        }

    }

    public override void Hit(int damage)
    {

        // Hits are ignored until the enemy has started attacking, so enemies still off screen
        // cannot be damaged.
        if (!isStartAttack)
        {
            return;
        }
        base.Hit(damage);
    }

    private void OnDestroy()
    {
        if (plane.id>=250&&plane.id<300&&SkillManage._Instance!=null)
        {      
                 SkillManage._Instance.StopIE();     
        }
    }
}
