/*
 * Runs scripted boss attack sequences as coroutines on one scene component, reached through a
 * static instance that Awake sets. Each public Skill_N method starts a matching coroutine that
 * sets the given PlaneM's isSkill flag, fires animator triggers, moves the plane, spawns effect
 * prefabs from PlaneAssetManage and waits between steps; isSkill goes false when the sequence
 * finishes. The sequences in Skill_1 to Skill_6 poll LevelControl's isPause flag at many steps, so
 * they freeze while the level is paused. Spawned effects are recorded in objList so that Update
 * can destroy them while a QTEManager run is active. Skill_1 to Skill_6 end by replacing that list
 * and calling StopAllCoroutines, which ends every coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake overwrites the static reference, so if several of these components exist, the last one to
/// wake is the one callers reach.
/// </summary>
public class SkillManage : MonoBehaviour
{
    //本类单例
    private static SkillManage _instance;

    //技能配置信息
    [HideInInspector]
    private Dictionary<int, SkillInfo> skillInfoDic = new Dictionary<int, SkillInfo>();

    //每关开始时生成的特效物体
    private List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// Read-only in practice: the private setter has an empty body, so assigning through the
    /// property changes nothing and only Awake sets the field.
    /// </summary>
    public static SkillManage _Instance
    {
        get { return SkillManage._instance; }
        private set{}
    }

    /// <summary>
    /// Callers that read _Instance before this runs get null.
    /// </summary>
    void Awake()
    {
        SkillManage._instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        // Each frame a QTE run is active, this halts every skill coroutine and destroys every
        // effect still listed in objList. Plane flags such as isSkill are left as they are.
        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            //停止技能协程，并销毁游戏中的特效对象
            this.StopIE();
            if (objList.Count > 0)
            {
                for (int i = 0; i < objList.Count; i++)
                {
                    Destroy(objList[i]);
                }
            }
        }
	}

    /// <summary>
    /// Stops every coroutine started on this MonoBehaviour, including helper coroutines such as
    /// Skill_4_IE1. It does not reset any plane's isSkill flag or animator.
    /// </summary>
    public void StopIE()
    {
        this.StopAllCoroutines();
    }

    /// <summary>
    /// The coroutine runs synchronously up to its first yield, so isSkill is already true when
    /// StartCoroutine returns.
    /// </summary>
    public void Skill_1(PlaneM planeBase, Vector3 skillPos)
    {
        StartCoroutine(Skill_1_IE(planeBase, skillPos));
    }

    IEnumerator Skill_1_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        planeBase.normalanim.SetTrigger("skill01_1");
        // Waits one frame at a time while the level is paused; a missing LevelControl counts as
        // unpaused. WaitForSeconds does not check the flag itself, so a pause that starts during a
        // timed wait takes hold only at the next check.
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.0f);
        // The integer overload excludes the upper bound, giving 3 to 5 volleys; for example, 4
        // volleys take about 4 × (0.1 + 1.5) = 6.4 seconds plus pause time.
        int range = Random.Range(3, 6);
        for (int i = 0; i < range; i++)
        {
            planeBase.normalanim.SetTrigger("skill01_2");
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.1f);
            //实例化发射特效
            GameObject objFa = Instantiate(PlaneAssetManage.boss4Skill1_FaShe);
            objFa.transform.position = planeBase.transform.position;
            objList.Add(objFa);
            //实例化球体特效
            GameObject obj = Instantiate(PlaneAssetManage.energySphere_1);
            // Each volley leaves a sphere at the plane plus the offset. Only the firing effect is
            // destroyed at the end of the volley.
            obj.transform.position = planeBase.transform.position + skillOffsetPos;
            objList.Add(obj);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return new WaitForSeconds(1.5f);
            Destroy(objFa);
        }
        // Replacing the list drops this run's references, so a later QTE no longer destroys the
        // spheres left in the scene.
        objList = new List<GameObject>();
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
        // Ends every coroutine on this component, not just this one, so any other skill running on
        // it at the same moment stops too.
        StopAllCoroutines();
    }

    public void Skill_2(PlaneM planeBase, Vector3 skillOffsetPos = default(Vector3))
    {
        StartCoroutine(Skill_2_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_2_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        planeBase.normalanim.SetTrigger("skill02_1");
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        GameObject objXu = Instantiate(PlaneAssetManage.boss4Skill2_XuLi);
        // The charge effect sits at a fixed offset below and ahead of the plane, independent of
        // skillOffsetPos, and is destroyed after about one second.
        objXu.transform.position = planeBase.transform.position + new Vector3(0.7f, -1.0f, 0);
        objList.Add(objXu);
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.0f);
        Destroy(objXu);
        planeBase.normalanim.SetTrigger("skill02_3");
        GameObject objFa = Instantiate(PlaneAssetManage.boss4Skill2_FaShe);
        objFa.transform.position = planeBase.transform.position;
        objList.Add(objFa);
        GameObject obj = Instantiate(PlaneAssetManage.knifeLight);
        objList.Add(obj);
        obj.transform.position = planeBase.transform.position + skillOffsetPos;
        // The list is replaced one second before isSkill clears, so a QTE in that window no longer
        // removes the firing effect or the knife light.
        objList = new List<GameObject>();
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
        StopAllCoroutines();
    }

    public void Skill_3(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // Unlike Skill_1 and Skill_2, this wrapper sets isSkill itself before starting the
        // coroutine.
        planeBase.isSkill = true;
        StartCoroutine(Skill_3_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_3_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // The plane first flies to a fixed world point at its own moveSpeed. The distance is
        // measured before each step, so the loop runs one extra frame after the plane comes within
        // 0.1.
        float dis = Vector3.Distance(planeBase.transform.position, new Vector3(4.27f, -1.46f, 0));
        while (dis > 0.1f)
        {
            Vector3 dir = (new Vector3(4.27f, -1.46f, 0) - planeBase.transform.position).normalized;
            dis = Vector3.Distance(planeBase.transform.position, new Vector3(4.27f, -1.46f, 0));
            // Translate with no Space argument moves along the plane's local axes, so the
            // world-space direction matches only while the plane is unrotated.
            planeBase.transform.Translate(dir * planeBase.plane.moveSpeed * Time.deltaTime);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        planeBase.normalanim.SetTrigger("skill03_1");
        yield return new WaitForSeconds(0.5f);
        //实例化蓄力球
        GameObject obj = Instantiate(PlaneAssetManage.boss4Skill3_XuLi);
        obj.transform.position = planeBase.transform.position + skillOffsetPos;
        objList.Add(obj);
        yield return new WaitForSeconds(0.7f);
        // Gives 10 to 20 shots. Each shot removes 1/range from every scale axis, so the whole loop
        // removes 1 per axis; for example, with 10 shots the ball loses 0.1 per shot.
        int range = Random.Range(10, 21);//10---20
        for (int i = 0; i < range; i++)
        {
            obj.transform.localScale -= new Vector3(1.0f / range, 1.0f / range, 1.0f / range);
            planeBase.normalanim.SetTrigger("skill03_3");
            GameObject objSmall = Instantiate(PlaneAssetManage.boss4Skill3_YuanQiDan);
            objList.Add(objSmall);
            // Small shots spawn at the charge ball's current position; otherwise they keep the
            // prefab's own position.
            if (obj != null)
            {
                objSmall.transform.position = obj.transform.position;
            }
            objSmall.transform.rotation = Quaternion.Euler(Random.Range(45, -45), -90, 0);
            // The shot prefab must carry a SkillStraight component, or GetComponent returns null
            // and this line throws.
            objSmall.GetComponent<SkillStraight>().skillType = SkillStraight.SkillType.LocalStraight;
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.4f);
        }
        // Squashes y by 0.2 and z by 0.1 each frame until y is no more than 0.3; for example, y
        // 1.0 goes to 0.8, 0.6, 0.4, 0.2 and stops after four frames. The speed depends on frame
        // rate, not time.
        while (obj.transform.localScale.y > 0.3f)
        {
            obj.transform.localScale -= new Vector3(0, 0.2f, 0.1f);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        Destroy(obj);
        objList = new List<GameObject>();
        planeBase.normalanim.SetTrigger("skill03End");
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
        StopAllCoroutines();
    }


    /// <summary>
    /// type -1 picks the side at random; 1 forces the upper lane, and any other value forces the
    /// lower lane.
    /// </summary>
    public void Skill_4(PlaneM planeBase, Vector3 skillOffsetPos = default(Vector3), int type = -1)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_4_IE(planeBase, skillOffsetPos, type));
    }

    IEnumerator Skill_4_IE(PlaneM planeBase, Vector3 skillOffsetPos,int type)
    {
        //随机上下偏移
        int random = Random.Range(0, 100);
        if (type != -1)
        {
            // Forcing random to 80 or 20 lands it on the wanted side of the threshold of 50 used
            // below.
            if (type == 1) random = 80;
            else random = 20;
        }
        Vector3 pos;
        // A value below 50 selects the lower start point (y -2.76); otherwise the upper one (y
        // 1.6). The same test later picks the sweep direction.
        if (random < 50)
        {
            pos = new Vector3(5, -2.76f, 0);
        }
        else
        {
            pos = new Vector3(5, 1.6f, 0);
        }
        //先移动到指定位置
        float dis = Vector3.Distance(pos, planeBase.transform.position);
        // Uses >= where the other approach loops use >; the movement works the same way, stepping
        // by moveSpeed times deltaTime each frame.
        while (dis >= 0.1f)
        {
            Vector3 dir = (pos - planeBase.transform.position).normalized;
            dis = Vector3.Distance(pos, planeBase.transform.position);
            planeBase.transform.Translate(dir * Time.deltaTime * planeBase.plane.moveSpeed);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        planeBase.normalanim.SetTrigger("skill04_1");
        //实例化蓄力云
        GameObject objXu = Instantiate(PlaneAssetManage.boss4Skill4_XuLi, planeBase.transform.position, Quaternion.identity);
        objList.Add(objXu);
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.2f);
        //实例化光柱、爆炸
        planeBase.normalanim.SetTrigger("skill04_2");
        // The charge cloud is removed 0.2 seconds later, so it briefly overlaps the beam.
        Destroy(objXu,0.2f);
        GameObject obj = Instantiate(PlaneAssetManage.laser_1);
        objList.Add(obj);
        obj.transform.position = planeBase.transform.position + skillOffsetPos;
        // Parenting the beam to the plane makes it follow the plane during the sweep that
        // Skill_4_IE1 performs.
        obj.transform.SetParent(planeBase.transform);
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(2.0f);
        // At guide step 11 the sequence advances the guide to 12 and pauses the level. The loop
        // below then holds the beam until something else clears isPause.
        if (GameData.guideProgress == 11)
        {
            GameData.guideProgress += 1;
            LevelControl._Instance.isPause = true;
        }
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        // Starting from the lower point sweeps upward (path 0), and starting from the upper point
        // sweeps downward (path 1), so the beam always crosses toward the other side.
        if (random < 50)
        {
            // Runs as a separate coroutine, so the sweep continues alongside the two-second wait
            // and the beam shrink that follow.
            StartCoroutine(Skill_4_IE1(planeBase.transform, 0));
        }
        else
        {
            StartCoroutine(Skill_4_IE1(planeBase.transform, 1));
        }
        yield return new WaitForSeconds(2.0f);
        // Shrinks beam height by 0.1 per frame until it is no more than 0.5, then destroys the
        // beam.
        while (obj.transform.localScale.y > 0.5f)
        {
            obj.transform.localScale -= new Vector3(0, 0.1f, 0);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        Destroy(obj);
        objList = new List<GameObject>();
        planeBase.normalanim.SetTrigger("skill04End");
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
        // A guide at step 15 moves on to 16 once the skill has finished.
        if (GameData.guideProgress == 15)
        {
            GameData.guideProgress += 1;
        }
        // Also ends Skill_4_IE1 if the sweep has not yet reached its screen limit.
        StopAllCoroutines();
    }

    /// <summary>
    /// Moves the given transform at 1.5 units per second along its local up or down axis until its
    /// screen position comes within 170 pixels of the top (path 0) or the bottom (path 1). The
    /// limit is in pixels, so the stopping point in world units depends on resolution and camera.
    /// </summary>
    IEnumerator Skill_4_IE1(Transform tran,int path)
    {
        if (path == 0)
        {
            //往上移动
            while (Camera.main.WorldToScreenPoint(tran.position).y <= Screen.height - 170)
            {
                tran.Translate(Vector3.up * Time.deltaTime * 1.5f);
                while (LevelControl._Instance != null && LevelControl._Instance.isPause)
                {
                    yield return null;
                }
                yield return null;
            }
        }
        else
        {
            //往下移动
            while (Camera.main.WorldToScreenPoint(tran.position).y >= 170)
            {
                tran.Translate(Vector3.down * Time.deltaTime * 1.5f);
                while (LevelControl._Instance != null && LevelControl._Instance.isPause)
                {
                    yield return null;
                }
                yield return null;
            }
        }
    }

    public void Skill_5(PlaneM planeBase, Vector3 skillOffsetPos = default(Vector3))
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_5_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_5_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // isBomb is static, so it is shared by every SkillStraight. It is cleared here and set
        // again only once every sphere reports isStartBomb.
        SkillStraight.isBomb = false;
        Vector3 taget = new Vector3(4.48f, -0.74f, 0);
        float dis = Vector3.Distance(planeBase.transform.position, taget);
        while (dis > 0.1f)
        {
            Vector3 dir = (taget - planeBase.transform.position).normalized;
            dis = Vector3.Distance(planeBase.transform.position, taget);
            planeBase.transform.Translate(dir * planeBase.plane.moveSpeed * Time.deltaTime);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        // Grid of 5 columns by 3 rows of target points. Each sphere claims one point, and a point
        // set to (-10,-10,-10) counts as taken.
        Vector3[,] posArray = new Vector3[5, 3];
        //初始时设置所有敌机位置都不存在
        for (int i = 0; i < posArray.GetLength(0); i++)
        {
            for (int j = 0; j < posArray.GetLength(1); j++)
            {
                posArray[i, j] = new Vector3(-10, -10, -10);
            }
        }
        //换算出敌机位置
        for (int i = 0; i < posArray.GetLength(0); i++)
        {
            for (int j = 0; j < posArray.GetLength(1); j++)
            {
                // Columns run x = -4.3, -2.8, -1.3, 0.2, 1.7 and rows y = -3, -1, 1; for example,
                // cell [2,1] is (-1.3, -1, 0).
                posArray[i, j] = new Vector3(-4.3f + i * 1.5f, -3 + j * 2, 0);
            }
        }
        planeBase.normalanim.SetTrigger("skill05_1");
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.767f);
        planeBase.normalanim.SetTrigger("skill05_2");
        List<SkillStraight> sList = new List<SkillStraight>();
        // Launches 6 to 10 spheres, 0.16 seconds apart.
        int range = Random.Range(6, 11);
        for (int i = 0; i < range; i++)
        {
            GameObject obj = Instantiate(PlaneAssetManage.energySphere_2);
            objList.Add(obj);
            obj.transform.position = planeBase.transform.position + skillOffsetPos;
            SkillStraight ss = obj.GetComponent<SkillStraight>();
            bool isPlaced = false;
            // Rejection sampling: picks random cells until it finds one not yet taken. At most 10
            // of the 15 cells are ever claimed, so a free cell always remains.
            while (!isPlaced)
            {
                int r = Random.Range(0, 5);
                int c = Random.Range(0, 3);
                // Vector3 inequality in Unity uses approximate comparison. The sentinel is far
                // from every grid point, so it cannot be mistaken for one.
                if (posArray[r, c] != new Vector3(-10, -10, -10))
                {
                    ss.tagetPos = posArray[r, c];
                    posArray[r, c] = new Vector3(-10, -10, -10);
                    isPlaced = true;
                }
            }
            sList.Add(ss);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.16f);
        }
        planeBase.normalanim.SetTrigger("skill05_3");
        // The animator is slowed to a tenth of its speed while the spheres travel, and restored to
        // 1 after the two-second hold below.
        planeBase.normalanim.speed = 0.1f;
        //自判断球有木有到指定位置
        bool allArrived = false;
        while (!allArrived)
        {
            bool arrived = true;
            // Leaves arrived true only if every sphere in sList has set isStartBomb; the outer
            // loop re-checks once per frame.
            for (int i = 0; i < sList.Count; i++)
            {
                if (!sList[i].isStartBomb)//判断每一个敌机是否为false
                {
                    arrived = false;
                }
            }
            allArrived = arrived;
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.normalanim.speed = 0.1f;
        yield return new WaitForSeconds(2.0f);
        planeBase.normalanim.speed = 1f;
        planeBase.normalanim.SetTrigger("skill05_4");
        SkillStraight.isBomb = true;
        objList = new List<GameObject>();
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
        StopAllCoroutines();
    }

    public void Skill_6(PlaneM planeBase, Vector3 skillOffsetPos = default(Vector3))
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_6_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_6_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // The start position is stored so the plane can fly back to it after the dash.
        Vector3 pos = planeBase.transform.position;
        planeBase.normalanim.SetTrigger("skill06_1");
        yield return new WaitForSeconds(2.0f);
        // The direction to the player is captured once here, so the dash follows a straight line
        // and does not track the player.
        Vector3 dir = (PresentPlayer._Instance.transform.position - planeBase.transform.position).normalized;

        // The collider stays off for the whole dash and the return flight and is switched back on
        // only after the plane arrives back.
        planeBase.GetComponent<Collider>().enabled = false;
        planeBase.normalanim.SetTrigger("skill06_3");
        yield return new WaitForSeconds(0.1f);
        GameObject obj = Instantiate(PlaneAssetManage.boss4Skill6_Ti);
        obj.transform.SetParent(planeBase.transform);
        obj.transform.localPosition = new Vector3(-0.89f, -0.84f, 0);
        objList.Add(obj);
        // Dashes at 10 units per second until the plane comes within 60 screen pixels of any edge.
        while (Camera.main.WorldToScreenPoint(planeBase.transform.position).x > 60 &&
            Camera.main.WorldToScreenPoint(planeBase.transform.position).x < Screen.width - 60 &&
            Camera.main.WorldToScreenPoint(planeBase.transform.position).y > 60 &&
            Camera.main.WorldToScreenPoint(planeBase.transform.position).y < Screen.height - 60)
        {
            planeBase.transform.Translate(dir * Time.deltaTime * 10);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        while (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            yield return null;
        }
        Destroy(obj);
        yield return new WaitForSeconds(0.3f);
        planeBase.normalanim.SetTrigger("skill06_4");
        // Starting at 5 only makes the loop run at least once; the real distance to the stored
        // start is measured inside.
        float dis = 5f;
        while (dis > 0.1f)
        {
            Vector3 dir1 = (pos - planeBase.transform.position).normalized;
            dis = Vector3.Distance(planeBase.transform.position, pos);
            planeBase.transform.Translate(dir1 * Time.deltaTime * 10);
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        planeBase.GetComponent<Collider>().enabled = true;
        objList = new List<GameObject>();
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
       StopAllCoroutines();
    }

    public void Skill_7(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_7_IE(planeBase, skillOffsetPos));
    }

    /// <summary>
    /// Spawns one missile at the offset and clears isSkill after one frame plus one second. This
    /// sequence has no pause checks and does not call StopAllCoroutines.
    /// </summary>
    IEnumerator Skill_7_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        GameObject obj = Instantiate(PlaneAssetManage.boss1Missile);
        obj.transform.position = planeBase.transform.position + skillOffsetPos;
        objList.Add(obj);
        yield return null;
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
    }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="planeBase">飞机脚本</param>
    /// <param name="skillOffsetPos">偏移位置</param>
    public void Skill_8(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_8_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_8_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // Transform.Find returns null if this child path is missing, and reading .gameObject then
        // throws.
        GameObject paoKou = planeBase.transform.Find("Boss1(Clone)/Boss1/Bone013/Dummy001/Bome9").gameObject;
        // zMo keeps the barrel's starting angle. z is a running angle that is applied each frame
        // at 20 degrees per second.
        float zMo = paoKou.transform.eulerAngles.z;
        float z = paoKou.transform.eulerAngles.z;
        // eulerAngles reads back in the range 0 to 360. The barrel lowers until its z angle drops
        // below 1 degree; if it starts below that, the loop is skipped.
        while (paoKou.transform.eulerAngles.z >= 1.0f)
        {
            z -= 20 * Time.deltaTime;
            paoKou.transform.rotation = Quaternion.Euler(0, 0, z);
            yield return null;
        }
        for (int i = 0; i < 3; i++)
        {
            //实例化子弹
            GameObject obj = Instantiate(PlaneAssetManage.boss1Bullet_1);
            // Each bullet is parented to one of the first three children of the muzzle bone so
            // that it copies that child's pose. It is then unparented so it moves freely.
            obj.transform.SetParent(paoKou.transform.Find("Bone009(mirrored)").GetChild(i));
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.SetParent(null);
            objList.Add(obj);
        }
        // Raises the barrel until it passes 15 degrees below the start, for example to just over
        // 15 when zMo is 30, then fires the second volley.
        while (paoKou.transform.eulerAngles.z <= zMo - 15)
        {
            z += 20 * Time.deltaTime;
            paoKou.transform.rotation = Quaternion.Euler(0, 0, z);
            yield return null;
        }
        for (int i = 0; i < 3; i++)
        {
            //实例化子弹
            GameObject obj = Instantiate(PlaneAssetManage.boss1Bullet_1);
            obj.transform.SetParent(paoKou.transform.Find("Bone009(mirrored)").GetChild(i));
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.SetParent(null);
            objList.Add(obj);
        }
        // Raises the barrel back to its starting angle and fires the third volley there.
        while (paoKou.transform.eulerAngles.z <= zMo)
        {
            z += 20 * Time.deltaTime;
            paoKou.transform.rotation = Quaternion.Euler(0, 0, z);
            yield return null;
        }
        for (int i = 0; i < 3; i++)
        {
            //实例化子弹
            GameObject obj = Instantiate(PlaneAssetManage.boss1Bullet_1);
            obj.transform.SetParent(paoKou.transform.Find("Bone009(mirrored)").GetChild(i));
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.SetParent(null);
            objList.Add(obj);
        }
        // Finally lowers z until it no longer exceeds the start, returning the barrel close to its
        // original angle.
        while (paoKou.transform.eulerAngles.z > zMo)
        {
            z -= 20 * Time.deltaTime;
            paoKou.transform.rotation = Quaternion.Euler(0, 0, z);
            yield return null;
        }
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
    }

    public void Skill_9(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_9_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_9_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        GameObject paoKou = planeBase.transform.Find("Boss1(Clone)/Boss1/Bone013/Dummy001/Bone14").gameObject;
        // The barrel aims straight at the player before firing, so every bomb in the burst follows
        // that one direction.
        paoKou.transform.LookAt(PresentPlayer._Instance.transform);
        float x = paoKou.transform.eulerAngles.x;
        if (paoKou.transform.eulerAngles.x < x - 40)
        {
            paoKou.transform.rotation = Quaternion.Euler(-40, 270, 0);
        }
        else if (paoKou.transform.eulerAngles.x > x + 10)
        {
            paoKou.transform.rotation = Quaternion.Euler(10, 270, 0);
        }
        // Ten bombs, 0.15 seconds apart. Each is placed at the barrel origin and aligned with its
        // forward axis, then unparented.
        for (int i = 0; i < 10; i++)
        {
            GameObject obj = Instantiate(PlaneAssetManage.boss1Skill3_Bomb);
            obj.transform.SetParent(paoKou.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.forward = paoKou.transform.forward;
            obj.transform.SetParent(null);
            objList.Add(obj);
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
    }

    public void Skill_10(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_10_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_10_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // The charge effect is parented to the plane and is not recorded in objList, so Update's
        // QTE cleanup does not reach it.
        GameObject objXuli = Instantiate(PlaneAssetManage.boss1Skill4Xuli);
        objXuli.transform.position = planeBase.transform.position + skillOffsetPos;
        objXuli.transform.SetParent(planeBase.transform);
        yield return new WaitForSeconds(1.0f);
        List<Transform> Linghtning = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            GameObject obj = Instantiate(PlaneAssetManage.ballLightning);
            objList.Add(obj);
            obj.transform.position = planeBase.transform.position + skillOffsetPos;
            Linghtning.Add(obj.transform);
            // The lightning balls get a SkillStraight added at runtime and configured here, rather
            // than from the prefab.
            SkillStraight ss = obj.gameObject.AddComponent<SkillStraight>();
            ss.atkType = SkillStraight.AtkType.One;
            ss.skillType = SkillStraight.SkillType.Straight;
            yield return new WaitForSeconds(0.5f);
            // The two waits add up to 1.5 seconds between the two balls.
            yield return new WaitForSeconds(1.0f);
        }
        planeBase.isSkill = false;
        yield return null;
    }

    public void Skill_11(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_11_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_11_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        // One frame passes before the Point transform is looked up.
        yield return null;
        Transform point = planeBase.transform.Find("Boss1(Clone)/Boss1/Point").transform;

        ////三次钻地
        for (int j = 0; j < 3; j++)
        {
            planeBase.normalanim.SetTrigger("Skill4_0");
            int count = 0;
            //每次在三个钻地位置生成
            for (int i = 0; i < 3; i++)
            {
                GameObject obj = Instantiate(PlaneAssetManage.drill);
                obj.transform.position = point.GetChild(count).position;
                obj.transform.rotation = Quaternion.Euler(270, 90, 0);
                objList.Add(obj);
                count++;
            }
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1.0f);
        //钻地判定
        int range = Random.Range(5, 11);
        for (int i = 0; i < range; i++)
        {
            float x = Random.Range(-4.1f, 4.1f);
            GameObject obj = Instantiate(PlaneAssetManage.drill);
            obj.transform.position = new Vector3(x, 4, 0);
            obj.transform.rotation = Quaternion.Euler(90, 90, 0);
            objList.Add(obj);
            //预订箭头生成
            GameObject objCanvas = Instantiate(PlaneAssetManage.arrowsCanvas);
            // A warning arrow is put on the HUD canvas above each drop point.
            objCanvas.transform.SetParent(GameHUD.Instance.transform);
            objCanvas.transform.localScale = Vector3.one;
            objList.Add(objCanvas);
            Vector2 pos = (Vector2)(new Vector3(0, 0, 0));
            // The drill's world position is converted to screen space and then into the HUD's
            // local space. Only x is kept and y is fixed at 200, so the arrow sits at a set height
            // above the drop column; if the conversion fails, the arrow keeps the prefab's
            // position.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(GameHUD.Instance.transform as RectTransform, (Vector2)Camera.main.WorldToScreenPoint(obj.transform.position), GameHUD.Instance.GetComponent<Canvas>().worldCamera, out pos))
            {
                pos.y = 200;
                RectTransform rt = objCanvas.GetComponent<RectTransform>();
                rt.anchoredPosition = (Vector2)new Vector3(pos.x, pos.y, 0);
            }
            // The arrow lasts 0.8 seconds, longer than the 0.5-second gap, so consecutive arrows
            // briefly overlap.
            Destroy(objCanvas, 0.8f);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
    }

    public void Skill_12(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.isSkill = true;
        StartCoroutine(Skill_12_IE(planeBase, skillOffsetPos));
    }

    IEnumerator Skill_12_IE(PlaneM planeBase, Vector3 skillOffsetPos)
    {
        planeBase.normalanim.SetTrigger("Skill5_0");
        yield return new WaitForSeconds(1.0f);
        // Both charge effects are parented to the plane, so they follow it during the 1.7-second
        // build-up. Neither is recorded in objList.
        GameObject objXuli = Instantiate(PlaneAssetManage.boss1Skill6Xuli);
        GameObject objXuli1 = Instantiate(PlaneAssetManage.boss1Skill6XuliXuli);
        objXuli1.transform.position = planeBase.transform.position + skillOffsetPos;
        objXuli1.transform.SetParent(planeBase.transform);
        objXuli.transform.position = planeBase.transform.position;
        objXuli.transform.SetParent(planeBase.transform);
        yield return new WaitForSeconds(1.7f);
        planeBase.normalanim.SetTrigger("Skill5_2");
        // The big sphere is left unparented and outside objList, so it survives both this
        // coroutine and Update's QTE cleanup. The charge effects are removed one frame later.
        GameObject obj = Instantiate(PlaneAssetManage.bigSphere);
        obj.transform.position = planeBase.transform.position + skillOffsetPos;
        yield return null;
        Destroy(objXuli);
        Destroy(objXuli1);
        yield return new WaitForSeconds(1.0f);
        planeBase.isSkill = false;
    }
}
