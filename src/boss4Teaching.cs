/*
 * Scripted tutorial version of the boss AI, branching on GameData.guideProgress. First it flies to
 * a fixed point and bumps the guide progress once. At step 11 it repeatedly fires Skill_4 with
 * type 1. At step 16 it counts levelCount up to 3, then advances the guide. At step 20 it runs the
 * same random skill rotation as Boss4Atk. At step 24 it turns around, flies off and is destroyed.
 * levelCount is reused as a small state counter inside each step.
 */
using UnityEngine;

public class boss4Teaching : AttackAiInterface
{
    Boss4Move boss4Move;
    private PlaneM planeBase;
    Transform tran;

    bool isPos;
    bool isEndBian;
    /// <summary>
    /// -1 means the boss is still approaching the target point; arrival sets it to 0.
    /// </summary>
    int levelCount = -1;
    int currentSkill;
    float skillInterval = 1.5f;

    Vector3 target = new Vector3(4.77f,0.18f,0);
    public void AttackAI(PlaneM planeBase)
    {
        if (tran==null)
        {
            planeBase.normalanim.Play("idle");
            tran = planeBase.transform;
            this.planeBase = planeBase;
            // A missing Boss4Move does not stop setup here; the null check only guards the isMove
            // write.
            boss4Move = planeBase.moveFun as Boss4Move;
            SkillStraight.damage = planeBase.plane.attack;

            planeBase.normalanim.runtimeAnimatorController = PlaneAssetManage.boss4AtkAnim;

            if (boss4Move != null)
            {
                boss4Move.isMove = false;
            }
        }
        // Moves at moveSpeed straight toward target until within 0.1 units. isPos makes sure
        // arrival increments guideProgress only once.
        if (Vector3.Distance(tran.position, target) >= 0.1f&&!isPos&&levelCount==-1)
        {
            Vector3 direction = (target - tran.position).normalized;
            tran.Translate(direction * planeBase.plane.moveSpeed * Time.deltaTime);
        }
        else if(!isPos && levelCount == -1) 
        {
            GameData.guideProgress++;
            levelCount++;
            isPos = true;
        }

        if (GameData.guideProgress == 11)
        {
            if (levelCount==0)
            {
                if (!PresentPlayer._Instance.IsDeath&&PresentPlayer._Instance.isShapeshifting==0)
                {
                    PresentPlayer._Instance.StartAllBullet();
                }
                GameHUD.Instance.openBossHp();
                levelCount++;
                GuideControl.instance.p_guideCamera.SetActive(false);
            }
           
            // skillInterval is used as a countdown here, starting from the field's 1.5 seconds.
            skillInterval -= Time.deltaTime;
            if (skillInterval <= 0 && !planeBase.isSkill)
            {
                // levelCount ends at 0, so the next frame reruns the opening block above.
                // skillInterval is not reset, so Skill_4 fires again whenever isSkill is false.
                Skill_4(1);
                levelCount++;
                levelCount = 0;
            }
            

        }
        else if(GameData.guideProgress == 16)
        {
            if (levelCount == 0)
            {
                PresentPlayer._Instance.StartAllBullet();
                GameHUD.Instance.openBossHp();
                levelCount++;
                planeBase.isBulletNull = false;
                PresentPlayer._Instance.isMove = true;

                // Zeroing the interval lets levelCount start counting on the very next frame.
                skillInterval = 0;
            }
            else if (levelCount == 3 && !planeBase.isSkill)
            {
                GameData.guideProgress++;
            }

            skillInterval -= Time.deltaTime;
            // Each eligible frame raises levelCount by one, from 1 to 3. After that, the next
            // frame with no skill running advances guideProgress to 17, which leaves this branch.
            if (skillInterval <= 0 && !planeBase.isSkill&& levelCount<=2)
            {
               
                    levelCount++;
                
            }
            

        }
        else if (GameData.guideProgress == 20)
        {
   
            // At 15% HP (300 of 2000, for example) a shapeshifted player is forced out of the
            // form. isEndBian makes this happen only once.
            if (planeBase.plane.hp <= planeBase.plane.maxHp * 0.15f && PresentPlayer._Instance.isShapeshifting > 0 &&!isEndBian)
            {
                PresentPlayer._Instance.EndIE();
                isEndBian = true;
            }

            if (planeBase.isSkill)
            {
                return;
            }

            boss4Move.MoveIntervalChange(3f);
            boss4Move.isMove = true;

            skillInterval -= Time.deltaTime;

            if (skillInterval < 0)
            {
                int value = UnityEngine.Random.Range(1, 5);

                while (value == currentSkill)
                {
                    value = UnityEngine.Random.Range(1, 5);
                }

                currentSkill = value;

                if (value == 1)
                    Skill_1();
                if (value == 2)
                    Skill_2();
                if (value == 3)
                    Skill_3();
                if (value == 4 && !planeBase.isSkill)
                    Skill_4(-1);
                // This step uses a fixed 3 second interval rather than plane.cd.
                skillInterval = 3f;
            }
        }
        else if (GameData.guideProgress == 24)
        {
            // Rotating 180 degrees about y flips local right, so Translate moves the boss away in
            // the opposite direction. Destroy is requested every frame, but the object goes 2 s
            // after the first request.
            planeBase.transform.rotation = Quaternion.Euler(0,180,0);
            planeBase.transform.Translate(Vector3.right * planeBase.plane.moveSpeed * Time.deltaTime);
            Object.Destroy(planeBase.gameObject,2f);
        }
    }

    void Skill_1()
    {


        SkillManage._Instance.Skill_1(planeBase, new Vector3(0, 0.1f, 0));
        boss4Move.MoveIntervalChange(0);
    }
    void Skill_2()
    {
        boss4Move.isMove = false;
        SkillManage._Instance.Skill_2(planeBase);
    }

    void Skill_3()
    {

        boss4Move.isMove = false;
        SkillManage._Instance.Skill_3(planeBase, new Vector3(0, 2, 0));
    }
    void Skill_4(int type=-1)
    {

        boss4Move.isMove = false;
        // Passes a zero offset together with the type: 1 for the scripted step 11 shot, and the
        // default -1 in the random rotation.
        SkillManage._Instance.Skill_4(planeBase,new Vector3(0,0,0),type);
    }

    void Skill_5()
    {

        boss4Move.isMove = false;
        planeBase.isSkill = true;
        SkillManage._Instance.Skill_5(planeBase);
    }

    void Skill_6()
    {

        boss4Move.isMove = false;
        SkillManage._Instance.Skill_6(planeBase);
    }
}
