/*
 * Drives a boss's attacks as a three-phase state machine that is polled through AttackAI. The
 * first call caches the plane, finds the shield, opens the boss health bar and sets the skill
 * interval. Later calls run the current phase. Phase 1 casts a random skill from four. Phase 2
 * raises the shield, drops cans every 3 s and repeats Skill_6. Phase 3 casts from five skills.
 * While planeBase.isSkill is set, the skill timer is paused.
 */
using UnityEngine;

public class Boss1Atk : AttackAiInterface
{
    PlaneM planeBase;
    Transform tran;

    float timer;

    Animator shieldAnim;

    GameObject shield;
    
    Boss1Hit boss1Hit;

    /// <summary>
    /// Current phase, from 1 to 3. A boss whose hp is already below max on its first call starts at
    /// 3 and never looks up a shield.
    /// </summary>
    public int levelCount = 1;

    float canTime;

    /// <summary>
    /// Seconds between random skills. It is replaced by plane.cd when that value is nonzero.
    /// </summary>
    float skillInterval = 1.5f;

    /// <summary>
    /// Number of the last skill cast. It starts at 0, so the first roll is never rerolled.
    /// </summary>
    int currentSkill;
    public void AttackAI(PlaneM planeBase)
    {
        // tran is only assigned at the end of this block, so the setup runs once, on the first
        // call.
        if (tran == null)
        {
            if (planeBase.hitFun is Boss1Hit)
            {
                boss1Hit = planeBase.hitFun as Boss1Hit;
            }
            if (planeBase.plane.hp != planeBase.plane.maxHp)
            {
                levelCount = 3;
            }
            else
            {
                // The shield is a child named Dun under the instantiated model, which is found by
                // the name model + "(Clone)".
                shield = planeBase.transform.Find(planeBase.plane.model + "(Clone)").Find("Dun").gameObject;

                shieldAnim = shield.GetComponent<Animator>();
            }
            
            planeBase.normalanim.Play("idle");
            tran = planeBase.transform;

            this.planeBase = planeBase;

            GameHUD.Instance.openBossHp();
            // Player bullets restart only if the player is alive and not shapeshifting
            // (isShapeshifting 0).
            if (!PresentPlayer._Instance.IsDeath && PresentPlayer._Instance.isShapeshifting==0)
            {
                PresentPlayer._Instance.StartAllBullet();
            }
			SkillStraight.damage = planeBase.plane.attack;
			planeBase.normalanim.runtimeAnimatorController = PlaneAssetManage.boss1AtkAnim;

            if(planeBase.plane.cd != 0)
            {
                skillInterval = planeBase.plane.cd;
            }
            // The first skill fires one full interval after setup, e.g. 1.5 s when cd is 0.
            timer = skillInterval;
        }

        // Phase 2 begins once hp drops below 70% of max, e.g. below 700 for maxHp 1000. This runs
        // once, because levelCount no longer equals 1 afterwards.
        if (levelCount == 1 && planeBase.plane.hp < planeBase.plane.maxHp * 0.7f)
        {
            levelCount = 2;
            shieldAnim.SetTrigger("OpenDun");
            shield.GetComponent<Collider>().enabled = true;
            if (boss1Hit == null)
            {
                boss1Hit = planeBase.hitFun as Boss1Hit;
            }
            boss1Hit.isShield = true;
            planeBase.isBulletNull = true;
            shield.transform.Find("Canvas").gameObject.SetActive(true);
        }

        if (levelCount == 2)
        {
            // The can timer advances before the isSkill return below, so cans keep falling while a
            // skill plays.
            canTime += Time.deltaTime;
            if (canTime >= 3)
            {
                GameObject can = GameObject.Instantiate(PlaneAssetManage.can);
                can.transform.position = new Vector3(Random.Range(-3.9f, 1.5f), 6,0);
                canTime = 0;
            }
        }
        
        if (levelCount == 1)
        {
            if (planeBase.isSkill)
            {
                return;
            }
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                // Integer Random.Range excludes its upper bound, so this picks 1 to 4. The loop
                // rerolls until the result differs from the last skill.
                int num = Random.Range(1, 5);
                while (num == currentSkill)
                {
                    num = Random.Range(1, 5);
                }

                currentSkill = num;
                if (num == 1)
                {
                    Skill_1();
                }
                if (num == 2)
                {
                    Skill_2();
                }
                if (num == 3)
                {
                    Skill_3();
                }
                if (num == 4)
                {
                    Skill_4();
                }

                timer = skillInterval;
            }
        }
        else if(levelCount == 2)
        {

            if (planeBase.isSkill)
            {
                return;
            }
            // Phase 3 begins once the shield's hp is used up. This check is skipped on frames
            // where a skill is playing.
            if (boss1Hit.shieldHp <= 0)
            {
                levelCount = 3;
            }

            timer -= Time.deltaTime;
            if (timer < 0)
            {
                Skill_6();
                // Skill_6 repeats on a fixed 7 s period instead of skillInterval.
                timer = 7;
            }
        }else if(levelCount == 3)
        {

            if (planeBase.isSkill)
            {
                return;
            }

            timer -= Time.deltaTime;
            if (timer < 0)
            {
                // The first roll here covers 1 to 5, so Skill_5 can only be cast in phase 3.
                int num = Random.Range(1, 6);
                while (num == currentSkill)
                {
                    num = Random.Range(1, 5);
                }

                currentSkill = num;
                if (num == 1)
                {
                    Skill_1();
                }
                else if (num == 2)
                {
                    Skill_2();
                }
                else if (num == 3)
                {
                    Skill_3();
                }
                else if (num == 4)
                {
                    Skill_4();

                }
                else if (num == 5)
                {
                    Skill_5();
                }
                
                timer = skillInterval;
            }
        }
    }

    /// <summary>
    /// Each of Skill_1 to Skill_6 forwards to SkillManage's Skill_7 to Skill_12 with a fixed
    /// position offset.
    /// </summary>
    void Skill_1()
    {
        SkillManage._Instance.Skill_7(planeBase, new Vector3(-1.29f, 2.05f, 0));
    }

    void Skill_2()
    {
        SkillManage._Instance.Skill_8(planeBase, new Vector3(-1.29f, 1.8f, 0));
    }

    void Skill_3()
    {
        SkillManage._Instance.Skill_9(planeBase, new Vector3(-1.509302f, 1.23f, 0));
    }

    void Skill_4()
    {
        SkillManage._Instance.Skill_10(planeBase, new Vector3(-1.29f, 1.8f, 0));
    }

    void Skill_5()
    {
        SkillManage._Instance.Skill_11(planeBase, new Vector3(0, 0, 0));
    }

    void Skill_6()
    {
        SkillManage._Instance.Skill_12(planeBase, new Vector3(-0.98f, 3.04f, 0));
    }
}
