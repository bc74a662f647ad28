/*
 * Moves a pooled projectile along its forward axis, optionally steering it, and resolves each
 * trigger contact by tag and layer. OnEnable decides when motion may start: Normal bullets are
 * ready at once, Stop bullets after prepareTime through Invoke, and Falling or FallingTime bullets
 * once a DOTween drop finishes or they land. Update moves the bullet only while readyPre is true
 * and the level is not paused, and it can end the bullet early through AutoPush. OnTriggerEnter
 * chooses between damaging PlaneM targets, spawning effects or bounce copies, firing subShoot and
 * handing the object to BulletPool.Push, while Collect restores hp and the auto-push countdown.
 */
using UnityEngine;
using DG.Tweening;

public class Bullet : MonoBehaviour {

    public bool isPenetrate;
    public float speed;
    public int damage;
    public BulletType bulletType;
    public bool autoPush = false; // 无需撞击，自动回弹对象池
    public float autoPushTime;
    public bool canDestroy = false; //  可以被炸弹爆炸
    public int maxHp;//  自身血量
    public int curHp;

    /// <summary>
    /// When true the bullet turns toward target each frame; player bullets find targets through
    /// CheckEnemy, and enemy bullets receive the player in SetLayer.
    /// </summary>
    public bool isHoming;
    public float rotSpeed;
    public Transform target;

    /// <summary>
    /// Pool id passed to BulletPool.Push and handed on to subShoot.objId.
    /// </summary>
    [HideInInspector]
    public int objID;

    /// <summary>
    /// With isSub set, subShoot fires instead of this bullet going to the pool; isHitShoot chooses
    /// whether that happens on hitting a Player or Enemy, or when the autoPush countdown ends.
    /// </summary>
    public bool isSub;
    public BaseShoot subShoot;
    public bool isHitShoot;

    /// <summary>
    /// Selects how OnEnable makes the bullet ready: at once, after prepareTime, or after a falling
    /// tween.
    /// </summary>
    public BulletPre bulletPre;
    public float prepareTime;

    public float aoeRadius = 0f;
    public bool groundAoe = false;
    public GameObject explosionEffect;

    private Collider[] enemies;
    /// <summary>
    /// Seconds between homing searches, set to 0.1 in Start.
    /// </summary>
    private float checkTime;
    private float timer;

    private float pushTimer;
    private bool readyPre;

    /// <summary>
    /// True only until the first OnEnable, which then skips SetLayer.
    /// </summary>
    private bool firstInstance = true;
    /// <summary>
    /// Update clears autoPush when the countdown fires, and Collect restores it from this value.
    /// </summary>
    private bool defaultAutoPush;
    private Tween fallTween;
    private Transform myTransform;

    private bool isGrounded;
    public Bullet bounceBullet;//反弹子弹
    /// <summary>
    /// Number of bounce copies spawned per bound contact; copy i is turned a further i*10 degrees
    /// about x.
    /// </summary>
    public int bulletNum;
    /// <summary>
    /// Reflects this bullet once on a bound contact, then clears itself, so the next bound contact
    /// removes the bullet.
    /// </summary>
    public bool isBounce;
    void Awake()
    {
        // Captured in Awake, before Update or Collect can change autoPush.
        defaultAutoPush = autoPush;
        readyPre = false;
        isGrounded = false;
    }

    public string clipName;
    // Use this for initialization
    void Start()
    {
        // Start runs after the first OnEnable; from here on myTransform is cached and curHp and
        // pushTimer hold their configured values.
        isGrounded = false;
        checkTime = 0.1f;
        timer = 0;
        myTransform = this.transform;
        curHp = maxHp;
        pushTimer = autoPushTime;
    }

    /// <summary>
    /// Runs on every activation from the pool, so readiness and the landing flag are reset here
    /// rather than in Start.
    /// </summary>
    void OnEnable()
    {
        readyPre = false;
        isGrounded = false;
        if (bulletPre == BulletPre.Normal)
        {
            readyPre = true;
        }
        else if (bulletPre == BulletPre.Stop)
        {
            // Invoke finds SetPreTrue by its string name, so renaming that method leaves Stop
            // bullets never moving.
            Invoke("SetPreTrue", prepareTime);
        }
        else if (bulletPre == BulletPre.Falling)
        {

            Falling();
        }
        else if (bulletPre == BulletPre.FallingTime)
        {

            FallingTime();
        }

        // The first activation happens at instantiation and skips SetLayer; every later activation
        // sets layer and target.
        if (firstInstance)
        {
            firstInstance = false;
            return;
        }
        SetLayer();

    }

    // 修改子弹的layer  当子弹开始发射，修改子弹的目标目前为敌机飞机
    void SetLayer()
    {
        // Enemy bullets take a layer chosen by canDestroy and aim at the current PresentPlayer if
        // one exists; player bullets take their own layer and drop target so homing searches
        // afresh.
        if (bulletType == BulletType.Enemy)
        {
            if (!canDestroy)
            {
                gameObject.layer = 17;
            }
            else
            {
                gameObject.layer = 22; //EnemyBulletCanDestroy
            }

            if (PresentPlayer._Instance != null)
            {
                target = PresentPlayer._Instance.transform;
            }
            else
            {
                target = null;
            }

        }
        else if (bulletType == BulletType.Player)
        {
            gameObject.layer = 16;
            target = null;
        }
    }

    /// <summary>
    /// Resets hp and the countdown so a bullet pooled in mid-flight starts fresh next time.
    /// </summary>
    void OnDisable()
    {
        isGrounded = false;
        curHp = maxHp;
        pushTimer = autoPushTime;
    }

    void SetPreTrue()
    {
        readyPre = true;
    }

    // Update is called once per frame
    void Update()
    {
        // While paused nothing moves and neither countdown advances.
        if (LevelControl._Instance != null)
        {
            if (LevelControl._Instance.isPause)
            {
                return;
            }

        }
        if (readyPre)
        {
            if (autoPush)
            {
                pushTimer -= Time.deltaTime;
                // The countdown runs only once readyPre is true: with autoPushTime 2 on a Stop
                // bullet with prepareTime 1, the bullet ends about 3 seconds after activation.
                // autoPush is cleared first so AutoPush runs once per countdown.
                if (pushTimer <= 0)
                {
                    autoPush = false;
                    AutoPush();
                }
            }
            // Forward motion happens every ready frame; homing only changes the rotation used on
            // the next frame.
            myTransform.position += transform.forward * speed * Time.deltaTime;
            if (isHoming)
            {
                if (bulletType == BulletType.Player)
                {
                    if (target == null)
                    {
                        // A missing target triggers a sphere search at most once every checkTime
                        // seconds; a found target is kept until it compares equal to null.
                        if (timer <= 0)
                        {
                            target = CheckEnemy();
                            timer = checkTime;
                        }
                        else
                        {
                            timer -= Time.deltaTime;
                        }
                    }
                    if (target != null)
                    {
                        Vector3 direction = target.position - transform.position;

                        // Only the x and y offsets matter: a target straight above (dx 0, dy 1)
                        // gives rotZ -90, so the goal is Euler(-90, 90, 0), and RotateTowards
                        // turns at most rotSpeed degrees per second toward it.
                        float rotZ = -Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(rotZ, 90, 0),
                            rotSpeed * Time.deltaTime);
                    }
                }
                else if (target != null)
                {
                    // Enemy bullets never search; they steer only toward the target set in
                    // SetLayer.
                    Vector3 direction = target.position - transform.position;

                    float rotZ = -Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                    myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(rotZ, 90, 0),
                        rotSpeed * Time.deltaTime);
                }
            }
        }
    }
    void Falling()
    {
        // Speed-based, so 10 is units per second: the bullet eases down to local y -4 and becomes
        // ready when the tween completes.
        fallTween = this.transform.DOLocalMoveY(-4, 10).SetSpeedBased(true).SetEase(Ease.InSine).OnComplete(SetPreTrue);
    }
    void FallingTime()
    {
        // Relative move: the drop ends 1 unit below the starting local y.
        fallTween = this.transform.DOLocalMoveY(-1f, 10).SetSpeedBased(true).SetEase(Ease.InSine).OnComplete(SetPreTrue).SetRelative(true);
    }

    void AutoPush()
    {
        // Collect runs first, then with isSub and not isHitShoot subShoot receives this bullet's
        // id and type and fires; this bullet is not pushed in that branch.
        Collect();
        target = null;
        if (isSub && !isHitShoot)
        {
            subShoot.isSub = isSub;
            subShoot.objId = objID;
            subShoot.bulletType = bulletType;
            subShoot.Shoot(0);
            subShoot.damage = damage;
        }
        else
        {
            Debug.Log(objID);
            BulletPool.Instance.Push(this.gameObject, objID);
        }
    }
    /// <summary>
    /// Checks run in order and many return early, so moving a block changes which rule wins for a
    /// given collider.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {

        if (bulletType == BulletType.Enemy)
        {
            if (col.tag == "Shield")
            {
                BulletPool.Instance.Push(this.gameObject, objID);
            }
        }

        if (bulletType == BulletType.Player)
        {

            // A player bullet meeting a destroyable enemy bullet takes that bullet's damage
            // through OnDamage, and the enemy bullet is pushed with its own objID.
            if (col.gameObject.layer == LayerMask.NameToLayer("EnemyBulletCanDestroy")
                && col.GetComponent<Bullet>().canDestroy)
            {
                OnDamage(col.gameObject.GetComponent<Bullet>().damage);
                if (explosionEffect != null)
                {
                    EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
                }
                BulletPool.Instance.Push(col.gameObject, col.gameObject.GetComponent<Bullet>().objID);
            }
            if (col.tag == "EnemyShield")
            {
                if (explosionEffect != null)
                {
                    EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
                }
                BulletPool.Instance.Push(this.gameObject, objID);
                return;
            }
            // Cans take a CanHit.Hit and end the bullet without an effect.
            if (col.tag == "Can")
            {
                col.GetComponent<CanHit>().Hit();
                BulletPool.Instance.Push(this.gameObject, objID);
                return;
            }
        }
        

        if (bulletPre == BulletPre.Falling)
        {
            // A Falling bullet without groundAoe stops its drop on its first Ground or Bound
            // contact and starts moving forward.
            if (col.tag == "Ground" || col.tag == "Bound")
            {
                if (!isGrounded && !groundAoe)
                {
                    myTransform.DOKill();
                    readyPre = true;
                    isGrounded = true;
                }
            }

        }
        // Once landed, further Ground contacts are ignored, so the ground a Falling bullet rests
        // on does not remove it.
        if (bulletPre == BulletPre.Falling && col.tag == "Ground"
            && isGrounded)
        {
            return;
        }
        if (bulletPre == BulletPre.FallingTime)
        {
            // A FallingTime drop stops on Ground or Obstacle, but no return follows, so the bound
            // and obstacle rules below still apply to the same contact.
            if (col.tag == "Ground" || col.tag == "Obstacle")
            {
                if (!isGrounded)
                {
                    fallTween.Pause();
                    fallTween.Kill();
                    readyPre = true;
                    isGrounded = true;
                }
            }
        }
        // A groundAoe Falling bullet detonates on any contact except Shield: every PlaneM on the
        // Enemy layer within aoeRadius that is not isBulletNull takes damage, then the bullet is
        // pushed.
        if (bulletPre == BulletPre.Falling && groundAoe && col.tag != "Shield")
        {
            if (explosionEffect != null)
            {
                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }
            fallTween.Pause();
            fallTween.Kill();
            var hits = Physics.OverlapSphere(myTransform.position, aoeRadius, 1 << LayerMask.NameToLayer("Enemy"));
            if (hits.Length > 0)
            {
                for (int i = 0; i < hits.Length; i++)
                {
                    var plane = hits[i].GetComponent<PlaneM>();
                    if (plane != null)
                    {
                        if (!plane.isBulletNull)
                        {
                            plane.Hit(damage);
                        }
                    }

                }
            }
            BulletPool.Instance.Push(this.gameObject, objID);
            return;
        }

        if (col.tag == "Bound" || col.tag == "LeftBound" || col.tag == "Ground")
        {
            // A FallingTime bullet that cannot bounce is pushed on bound or ground contact without
            // an effect.
            if (bounceBullet == null && !isBounce && bulletPre == BulletPre.FallingTime)
            {
                BulletPool.Instance.Push(this.gameObject, objID);
                return;
            }
        }

        if (col.tag == "Bound" || col.tag == "LeftBound" || col.tag == "Ground")
        {
            if (bounceBullet != null || isBounce)
            {
                if (bounceBullet != null)
                {
                    // ColliderType 0 reflects across Vector3.right and 1 across Vector3.up,
                    // applied to the Euler angles themselves; eulerAngles (30, 90, 0) reflected
                    // across right gives (-30, 90, 0), and with bulletNum 3 the copies get x of
                    // -30, -20 and -10.
                    if (col.GetComponent<ColliderType>() != null)
                    {
                        if (col.GetComponent<ColliderType>().type == 0)
                        {
                            for (int i = 0; i < bulletNum; i++)
                            {

                                // Copies come from pool id 30 and take this bullet's position,
                                // speed and damage; the original is pushed afterwards.
                                Bullet tempBullet = BulletPool.Instance.Pop(30).GetComponent<Bullet>();
                                tempBullet.transform.position = myTransform.position;
                                tempBullet.transform.eulerAngles = Vector3.Reflect(myTransform.eulerAngles, Vector3.right) + new Vector3(i * 10, 0, 0);
                                tempBullet.speed = speed;
                                tempBullet.damage = damage;

                            }

                            BulletPool.Instance.Push(this.gameObject, objID);

                        }
                        else if (col.GetComponent<ColliderType>().type == 1)
                        {
                            for (int i = 0; i < bulletNum; i++)
                            {
                                Bullet tempBullet = BulletPool.Instance.Pop(30).GetComponent<Bullet>();
                                tempBullet.transform.position = myTransform.position;
                                tempBullet.transform.eulerAngles = Vector3.Reflect(myTransform.eulerAngles, Vector3.up) + new Vector3(i * 10, 0, 0);
                                tempBullet.speed = speed;
                                tempBullet.damage = damage;
                            }

                            BulletPool.Instance.Push(this.gameObject, objID);

                        }
                    }
                    // Without a ColliderType on the collider nothing spawns and the bullet stays
                    // active.
                    return;
                }

                if (isBounce)
                {
                    // Uses the same reflection axes as the copies; isBounce clears only when a
                    // ColliderType was found.
                    if (col.GetComponent<ColliderType>() != null)
                    {
                        if (col.GetComponent<ColliderType>().type == 0)
                        {
                            myTransform.eulerAngles = Vector3.Reflect(myTransform.eulerAngles, Vector3.right);
                        }
                        else if (col.GetComponent<ColliderType>().type == 1)
                        {
                            myTransform.eulerAngles = Vector3.Reflect(myTransform.eulerAngles, Vector3.up);
                        }
                        isBounce = false;
                    }
                    return;
                }
                BulletPool.Instance.Push(this.gameObject, objID);
                return;
            }
        }

        if (col.tag == "Bound" || col.tag == "LeftBound" || col.tag == "Ground")
        {
            // Bound, LeftBound and Ground contacts that reach this point end the bullet with its
            // explosion effect.
            BulletPool.Instance.Push(this.gameObject, objID);
            if (explosionEffect != null)
            {
                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }

            return;
        }
        else if (col.tag == "Ground" && bulletPre != BulletPre.Falling
            && bulletPre != BulletPre.FallingTime)
        {
            if (explosionEffect != null)
            {

                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }

            BulletPool.Instance.Push(this.gameObject, objID);
            return;
        }
        else if (col.tag == "Obstacle")
        {
            if (explosionEffect != null)
            {
                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }
            BulletPool.Instance.Push(this.gameObject, objID);
            return;
        }
        else if (col.tag == "Player")
        {
            // Collect resets hp and countdown before the hit, so a penetrating or sub-shooting
            // bullet goes on with fresh values.
            Collect();

            if (!col.GetComponent<PlaneM>().isBulletNull)
            {
                col.GetComponent<PlaneM>().Hit(damage);
            }
            if (explosionEffect != null)
            {
                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }
            if (isSub && isHitShoot)
            {
                subShoot.isSub = isSub;
                subShoot.objId = objID;
                subShoot.bulletType = bulletType;
                subShoot.Shoot(0);
            }
            else
            {
                // A penetrating bullet is not pushed and keeps flying.
                if (!isPenetrate)
                {
                    BulletPool.Instance.Push(this.gameObject, objID);
                }
            }
        }
        else if (col.tag == "Enemy")
        {
            if (explosionEffect != null)
            {
                EffManager.Instance.CreateObject(explosionEffect, myTransform.position, Quaternion.identity);
            }
            Collect();
            // With aoeRadius above zero, every PlaneM on the Enemy layer within the radius that is
            // not isBulletNull is hit, the struck collider included if it sits on that layer;
            // otherwise only the struck collider's PlaneM is hit.
            if (aoeRadius > 0)
            {
                var hits = Physics.OverlapSphere(myTransform.position, aoeRadius, 1 << LayerMask.NameToLayer("Enemy"));
                if (hits.Length > 0)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        var plane = hits[i].GetComponent<PlaneM>();
                        if (plane != null)
                        {
                            if (!plane.isBulletNull)
                            {
                                plane.Hit(damage);
                            }
                        }
                    }
                }
            }
            else
            {
                if (!col.GetComponent<PlaneM>().isBulletNull)
                {
                    col.GetComponent<PlaneM>().Hit(damage);
                }
            }

            if (isSub && isHitShoot)
            {
                subShoot.isSub = isSub;
                subShoot.objId = objID;
                subShoot.bulletType = bulletType;
                subShoot.Shoot(0);
            }
            else
            {
                if (!isPenetrate)
                {
                    BulletPool.Instance.Push(this.gameObject, objID);
                }
            }
        }
    }

    // 检测敌机，在自动追踪弹道使用
    Transform CheckEnemy()
    {

        // Searches a fixed 7-unit sphere on the Enemy layer and keeps the nearest by squared
        // distance, which orders the same as true distance without a square root; ties keep the
        // earlier collider, and no hits returns null.
        enemies = Physics.OverlapSphere(transform.position, 7, 1 << LayerMask.NameToLayer("Enemy"));
        if (enemies.Length > 0)
        {
            int id = 0; //最近敌机的下表
            float dis = Vector3.SqrMagnitude(transform.position - enemies[0].transform.position); // 计算平方长度
            for (int i = 1; i < enemies.Length; i++)
            {
                float curDis = Vector3.SqrMagnitude(transform.position - enemies[i].transform.position);
                if (dis > curDis)
                {
                    dis = curDis;
                    id = i;
                }
            }
            return enemies[id].transform;
        }
        return null;
    }

    void OnDamage(int damage)
    {
        // Example: maxHp 3 and an incoming damage of 2 leaves 1; a second such hit gives -1, which
        // plays clipName if set, resets through Collect and pushes the bullet.
        curHp -= damage;
        if (curHp <= 0)
        {//播放音效
            if (clipName != null && clipName != "")
            {
                Music.Instance().PlayCombatMusic(clipName);
            }


            Collect();
            BulletPool.Instance.Push(this.gameObject, objID);

        }
    }

    void Collect()
    {
        // Restores autoPush, hp and countdown to their configured values before the bullet is
        // reused, handed to subShoot or kept alive after a penetrating hit.
        autoPush = defaultAutoPush;
        curHp = maxHp;
        pushTimer = autoPushTime;
    }
}
