/*
 * Drives a boss's attack pattern, called each frame through AttackAI with the owning PlaneM. The
 * first successful call sets things up: it stops the Boss4Move movement and swaps the animator,
 * opens the boss HP bar, restarts player bullets, sets the shared SkillStraight.damage, and takes
 * the skill interval from plane.cd. Once HP drops below 60% of max, the boss moves permanently
 * into a second phase with a different skill set. In each phase a countdown timer runs out, then a
 * random slot from 1 to 4 is picked that differs from the previous one, and the matching skill is
 * handed to SkillManage.
 */
using UnityEngine;

public class Boss4Atk : AttackAiInterface
{

    Boss4Move boss4Move;
    private PlaneM planeBase;
    Transform tran;
    float timer;
    int levelCount = 1;
    int currentSkill;
    float skillInterval=1.5f;
    public void AttackAI(PlaneM planeBase)
    {
       

        // A null tran marks the first call. If moveFun is not a Boss4Move, the method returns
        // before tran is set, so setup is tried again on the next call.
        if (tran==null)
        {
            boss4Move =planeBase.moveFun as Boss4Move;
            if (boss4Move==null)
            {
                return;
            }
            boss4Move.isMove = false;
            planeBase.normalanim.Play("idle");
            tran = planeBase.transform;
            this.planeBase = planeBase;
            GameHUD.Instance.openBossHp();
            if (!PresentPlayer._Instance.IsDeath&&PresentPlayer._Instance.isShapeshifting==0)
            {
                PresentPlayer._Instance.StartAllBullet();
            }
            SkillStraight.damage = planeBase.plane.attack;
            planeBase.normalanim.runtimeAnimatorController = PlaneAssetManage.boss4AtkAnim;
            // A cd of zero keeps the default 1.5 second interval.
            if (planeBase.plane.cd!=0)
            {
                skillInterval = planeBase.plane.cd;
            }
            timer = skillInterval;
        }
        // For example, with maxHp 1000 the second phase starts once hp falls below 600. levelCount
        // never goes back to 1, even if HP is restored later.
        if (planeBase.plane.hp < planeBase.plane.maxHp * 0.60f && levelCount == 1)
        {
            levelCount = 2;
        }
        if (levelCount == 1)
        {
            // While a skill is running, the countdown pauses and movement is left alone.
            if (planeBase.isSkill)
            {
                return;
            }

            if (boss4Move==null)
            {
                return;
            }

            boss4Move.MoveIntervalChange(3f);
            boss4Move.isMove = true;

            timer -= Time.deltaTime;

            if (timer < 0)
            {
                // The integer Random.Range excludes its upper bound, so this gives 1 to 4. The
                // reroll loop stops the same slot being picked twice in a row. currentSkill starts
                // at 0, so the first pick is free.
                int value = UnityEngine.Random.Range(1,5);
                
                while(value == currentSkill)
                {
                    value = UnityEngine.Random.Range(1,5);
                }

                currentSkill = value;

                if (value == 1)
                    Skill_1();
                if (value == 2)
                    Skill_2();
                if (value == 3)
                    Skill_3();
                if (value == 4 && !planeBase.isSkill)
                    Skill_4();
                timer = skillInterval;
            }


            
        }


        if (levelCount == 2)
        {
            if (planeBase.isSkill)
            {
                return;
            }

            if (boss4Move == null)
            {
                return;
            }


      
            boss4Move.MoveIntervalChange(3f);
            boss4Move.isMove = true;

            timer -= Time.deltaTime;

            if (timer < 0)
            {
                int value = UnityEngine.Random.Range(1, 5);
         
                while (value == currentSkill)
                {
                    value = UnityEngine.Random.Range(1, 5);
                }

                currentSkill = value;

                // In phase two, slots 1 to 4 map to Skill_3, Skill_4, Skill_5 and Skill_6.
                if (value == 1)
                    Skill_3();
                if (value == 2)
                    Skill_4();
              
                if (value == 3)
                    Skill_5();

                if (value == 4)
                    Skill_6();
                timer = skillInterval;
            }



        }
    }

    void Skill_1() {


        SkillManage._Instance.Skill_1(planeBase,new Vector3(0,0.1f,0));
        // Skill_1 leaves the boss moving, with a move interval of 0; every other skill sets isMove
        // to false.
        boss4Move.MoveIntervalChange(0);
    }
    void Skill_2()
    {
        boss4Move.isMove = false;
        SkillManage._Instance.Skill_2(planeBase);
    }

    void Skill_3() {

        boss4Move.isMove = false;
        SkillManage._Instance.Skill_3(planeBase,new Vector3(0,2,0));
    }
    void Skill_4()
    {

        boss4Move.isMove = false;
        SkillManage._Instance.Skill_4(planeBase);
    }

    void Skill_5()
    {

        boss4Move.isMove = false;
        // isSkill is set here before delegating, so AttackAI returns early for as long as it stays
        // true.
        planeBase.isSkill = true;
        SkillManage._Instance.Skill_5(planeBase);
    }

    void Skill_6()
    {

        boss4Move.isMove = false;
        SkillManage._Instance.Skill_6(planeBase);
    }
    
}
