/*
 * Maps a plane id to a hit-handling strategy and implements those strategies, each turning one
 * incoming damage value into hp changes, HUD updates and effects. HitStrategy creates a new
 * handler on every call, and handlers cache the plane's parts and their own state (shield hp, QTE
 * flag) on their first hit, so a handler belongs to one plane. The player, shield and boss
 * handlers read global singletons (QTEManager, LevelManage, GameData, GameHUD) to skip or cap
 * damage, and the boss handlers hold a boss at 1 hp until its QTE has started.
 */
using UnityEngine;
public class HitManage   {
    /// <summary>
    /// Ranges are tested in order and share their edges: 200 passes the first test and gets
    /// PlayerHit, and 250 gets EnemyHit. Ids 250–300 other than 251 and 254, and ids outside
    /// 100–300, fall through and return null.
    /// </summary>
    public HitInterFace HitStrategy(int id)
    {
        HitInterFace hitStrategy = null;
        if(id>=100&&id<=200)
        {
            
            hitStrategy = new PlayerHit();
        }
        else
        if (id >= 200 && id <= 250)
        {
            switch(id)
            {
                case 201:
                    hitStrategy = new ShieldEnemyHit();
                    break;
                case 213:
                    hitStrategy = new NullHit();
                    break;
                default:
                    hitStrategy = new EnemyHit();
                    break;
            }
            

        }
        else
        if (id >= 250 && id <= 300)
        {
            switch (id)
            {
                case 254:
                    hitStrategy = new Boss4Hit();
                    break;
                case 251:
                    hitStrategy = new Boss1Hit();
                    break;
            }

        }
        return hitStrategy;
    }
}

public class NullHit :HitInterFace
{
    public  void Hit(PlaneM planeBase, int damage)
    {
      
     
    }


  
    }

public class PlayerHit : HitInterFace
{
    public  void Hit(PlaneM planeBase, int damage)
    {
        // Any of these states drops the hit completely: no sound, no hp change, no HUD refresh.
        if (PresentPlayer._Instance.isInvincible|| (QTEManager.Instance!=null&&QTEManager.Instance.isRunning)|| LevelManage._instance.isEnemyAllDeath || LevelManage._instance.isTry) 
            return;
        
        if (!planeBase.IsDeath) Music.Instance().PlayCombatMusic("sd_hurt");
        
        // In teaching mode damage is skipped once hp is under 20% of maxHp (maxHp 100, hp 19 takes
        // nothing), and when it does apply, teaching hp is clamped to 1 so the player cannot reach
        // 0.
        if (!((GameData.isteaching && planeBase.plane.hp < planeBase.plane.maxHp * 0.2) || (LevelManage._instance.isTry&&(planeBase.plane.hp - damage)<planeBase.plane.maxHp*0.1)))
        {
            GameHUD.Instance.setBiaoqing(1);
            planeBase.plane.hp -= damage;
            if(GameData.isteaching&&planeBase.plane.hp<=0)
            {
                planeBase.plane.hp = 1;
            }
        }
        GameHUD.Instance.setHeroHp(planeBase.HpValue());
       
        // The invincibility call is made only while the player is still alive after this hit.
        if(planeBase.plane.hp>0)
        PresentPlayer._Instance.Invincible(0.1f);
    }
   
}

public class EnemyHit : HitInterFace
{
    Transform tran;
    PlaneM planeBase;
    public  void Hit(PlaneM planeBase, int damage)
    {
        
            if (tran == null)
            {
               
                 tran = planeBase.transform;
                this.planeBase = planeBase;
            }
        // Damage is subtracted with no floor, so hp can go negative; this handler does no death
        // check of its own.
        planeBase.plane.hp -= damage;
        planeBase.Waggle();
    }

    
}
public class ShieldEnemyHit : HitInterFace
{
    private int shieldMaxHp;
    private int shieldHp;
    private GameObject shield;
    private GameObject shieldHit;
    private Texture crackedShieldTexture;
    private Transform tran;
    private Enemy enemy;
    private PlaneM planeBase;
    public  void Hit(PlaneM planeBase, int damage)
    {
        // First hit only: finds the shield mesh under the model, sets its hp to three times the
        // plane's maxHp (maxHp 10 gives 30) and loads the cracked texture.
        if (tran == null)
        {
            this.planeBase = planeBase;
            tran = planeBase.transform;
            shield= tran.Find("Enemy1(Clone)/Enemy1/Enemy_hudunguai_dun").gameObject;
            shieldMaxHp = planeBase.plane.maxHp*3;
            shieldHp = shieldMaxHp;
            crackedShieldTexture = Resources.Load<Texture>("Prefabs/Other/enemy_hudunguai_dun_liewen");
            if (planeBase is Enemy)
            {
                enemy = planeBase as Enemy;
            }
        }
        planeBase.Waggle();
        // The shield absorbs damage only while it has hp and enemy.shieldTimer is negative; in any
        // other case the full damage reaches hull hp below.
        if (shieldHp > 0&&enemy.shieldTimer<0)
        {
            // The test uses the shield hp before this hit is subtracted, so the cracked look
            // appears from the hit after the one that crosses half.
            if(shieldHp< shieldMaxHp/2)
            {
               shield.GetComponent<SkinnedMeshRenderer>().material.mainTexture= crackedShieldTexture;
            }
            if(shieldHit)
            {
                shieldHit.SetActive(false);
                shieldHit.SetActive(true);
            }
           
            // Overflow carries on to the hull: shieldHp 5 and damage 8 leave the shield at 0 and 3
            // for hull hp.
            if (shieldHp-damage>0)
            {
                shieldHp -= damage;
                
                return;
            }
            else
            {
                damage -= shieldHp;
                shieldHp = 0;
            }
         
        }
        // Runs once the shield is emptied: spawns a break effect that is removed after 0.3 s,
        // destroys the shield object and fires the CloseDun trigger; after the Destroy takes
        // effect, Unity's null comparison keeps this from running again.
        if (shield != null&&enemy.shieldTimer<0&&shieldHp<=0)
        {
            Music.Instance().PlayCombatMusic("emy_break");
            GameObject broken = GameObject.Instantiate(PlaneAssetManage.enemy1broken);
            broken.transform.position = shield.transform.position;
            GameObject.Destroy(broken, 0.3f);
            GameObject.Destroy(shield);
            planeBase.normalanim.SetTrigger("CloseDun");
        }
        planeBase.plane.hp -= damage;


        
    }

   

   
}
public class Boss4Hit : HitInterFace
{
    /// <summary>
    /// Set when the QTE starts; until then lethal hits are capped.
    /// </summary>
    bool isQte;
    public void Hit(PlaneM planeBase, int damage)
    {
        if (QTEManager.Instance.isRunning)
        {
            return;
        }
        // During the teaching guide up to step 16 the boss takes no damage once it is at or below
        // half hp.
        if(!(GameData.isteaching&&GameData.guideProgress<=16&& planeBase.plane.hp <= planeBase.plane.maxHp * 0.5f))
        {
            // Before the QTE, a hit that would kill leaves hp at 1, and int.MaxValue damage is the
            // one value that gets through: hp 40 and damage 50 set hp to 1.
            if(!isQte&&damage!= int.MaxValue && (planeBase.plane.hp - damage) <= 0)
            {
                planeBase.plane.hp = 1;
            }
            else
            planeBase.plane.hp -= damage;
        }
        GameHUD.Instance.setBossHp( planeBase.HpValue());
        // Switches the QTE manager back on while the boss still has at least 20% of maxHp.
        if (!(QTEManager.Instance).gameObject.activeSelf && planeBase.plane.hp >= planeBase.plane.maxHp * 0.2f)
        {
            (QTEManager.Instance).gameObject.SetActive(true);
        }
        // Starts the QTE once, when hp is above 0 and at most 10% of maxHp: maxHp 1000, hp 120 and
        // damage 30 leave 90, which triggers it. In teaching it waits until guideProgress passes
        // 17, and lethal hits stay capped until then.
        if (!isQte&&planeBase.plane.hp <= planeBase.plane.maxHp * 0.1f && (QTEManager.Instance).gameObject.activeSelf && planeBase.plane.hp>0)
        {
            if(GameData.isteaching&&GameData.guideProgress>17|| !GameData.isteaching)
            {
                QTEManager.Instance.BeginQTE();
                isQte = true;
            }
        }


    }

  
}

public class Boss1Hit : HitInterFace
{
    public Shield shield;
    public int shieldHp;
    public bool isShield;
    bool isQte;
   
    public void Hit(PlaneM planeBase, int damage)
    {
        if (QTEManager.Instance.isRunning)
        {
            return;
        }
        // The Shield component under the model is looked up on first use; isShield is public and
        // only set from outside, and it switches absorption on.
        if (shield == null&&!isShield)
        {
            shield = planeBase.transform.Find(planeBase.plane.model + "(Clone)/Dun").GetComponent<Shield>();
            shieldHp=shield.hp;
        }    
        // While shielded, the whole hit goes to the Shield and none reaches hull hp; when the
        // shield empties, the boss's Boss1Atk is set to levelCount 3 and isBulletNull is cleared.
        if (isShield&&shield.hp>0)
        {
            
            shield.Hit(damage);
            shieldHp = shield.hp;
            if(shieldHp<=0)
            {
                Boss1Atk atk=planeBase.attackFun as Boss1Atk;
                planeBase.isBulletNull = false;
                atk.levelCount = 3;
            }
            return ;
        }
        // Same lethal-hit cap and 20%/10% QTE thresholds as Boss4Hit, without the teaching-mode
        // checks.
        if (!isQte && damage!=int.MaxValue&& (planeBase.plane.hp - damage) <= 0)
        {
            planeBase.plane.hp = 1;
        }
        else
            planeBase.plane.hp -= damage;
        GameHUD.Instance.setBossHp(planeBase.HpValue());
        if (!(QTEManager.Instance).gameObject.activeSelf && planeBase.plane.hp >= planeBase.plane.maxHp * 0.2f)
        {
            (QTEManager.Instance).gameObject.SetActive(true);
        }
        if (!isQte && planeBase.plane.hp <= planeBase.plane.maxHp * 0.1f && (QTEManager.Instance).gameObject.activeSelf && planeBase.plane.hp > 0)
        {
            isQte=true;
            QTEManager.Instance.BeginQTE();
        }


    }


}
