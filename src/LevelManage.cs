/*
 * Drives a level's enemy waves from a tab-separated level text. Start calls ReadInfo to build
 * enemyCreateInfo, then Update runs a timer-driven sequence: it spawns each main troop, then waits
 * until enemyList has no active entry, spawns the boss after its delay if BossID isn't -1, enables
 * and spawns the award troops, and finally sets isEnemyAllDeath. CreateEnemy and CreateAwardEnemy
 * advance count and awardCount, reset timer and replace enemyCreateInfo.interval with the next
 * wait. Score and the GoodsDropOut coroutine hand each troop's score and goods IDs to its spawned
 * children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManage : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the last LevelManage to wake is the one other code reaches.
    /// </summary>
    public static LevelManage _instance;

    public EnemyCreateInfo enemyCreateInfo;

    /// <summary>
    /// Default wait between troops from the level file, used whenever a troop's own interval is 0.
    /// </summary>
    float interval;
    /// <summary>
    /// 当前生成的敌机序列
    /// </summary>
    public int count = 0;
    /// <summary>
    /// 生成奖励敌机序列
    /// </summary>
    [HideInInspector]
    public int awardCount = 0;
    /// <summary>
    /// Seconds since the last spawn, or since enemyList last had an active entry; Update compares
    /// it with the current interval and with BossInterval.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// 是否生成BOSS
    /// </summary>
    public bool isCreateBoss = false;
    /// <summary>
    /// 是否生成奖励序列
    /// </summary>
    [HideInInspector]
    public bool isCreateAwardEnemy = false;
    /// <summary>
    ///敌机是否生成完毕
    /// </summary>
    [HideInInspector]
    public bool isEnemyAllDeath = false;

    /// <summary>
    /// Filled outside this class; Update drops null entries and waits while any entry is active,
    /// and EnemyAllDeath walks it.
    /// </summary>
    [HideInInspector]
    public List<GameObject> enemyList = new List<GameObject>();

    /// <summary>
    /// boss的引用
    /// </summary>
    [HideInInspector]
    public Enemy bossPlane;

    [HideInInspector]
    public bool isTry = false;

    /// <summary>
    /// Cleared in Start during teaching mode, which stops Update from spawning anything.
    /// </summary>
    public bool isAdvance=true;

    /// <summary>
    /// Chooses the level text (guide start, one of trial ids 3, 5, 7 or 9, which also overwrite
    /// guideProgress, or else the file for GameData.guanID) and parses it into a fresh
    /// EnemyCreateInfo.
    /// </summary>
    void ReadInfo() {
        string txt = null;
        if (GameData.guideProgress == 0) {
            txt = MyTools.loadTxt("Level0_00");
        }
        else if (TryOutManager._instance != null && TryOutManager._instance.id == 3) {
            GameData.guideProgress = 1001;
            txt = MyTools.loadTxt("Level0_003");
        }
        else if (TryOutManager._instance != null && TryOutManager._instance.id == 5) {
            GameData.guideProgress = 1011;
            txt = MyTools.loadTxt("Level0_005");
        }
        else if (TryOutManager._instance != null && TryOutManager._instance.id == 7) {
            GameData.guideProgress = 1021;
            txt = MyTools.loadTxt("Level0_007");
        }
        else if (TryOutManager._instance != null && TryOutManager._instance.id == 9) {
            GameData.guideProgress = 1031;
            txt = MyTools.loadTxt("Level0_009");
        }
        else {
            txt = MyTools.loadTxt("Level0_" + GameData.guanID);
        }
        string[] lines = MyTools.splitTxt(txt);

        int i = 0;
        enemyCreateInfo = new EnemyCreateInfo();
        // "#" lines split the text into sections: section 0 keeps only its second line, section 1
        // fills the main troop list, section 2 fills the award list, and later sections are
        // ignored.
        for (int j = 0; j < lines.Length; j++) {
            lines[j] = lines[j].Trim();
            if (lines[j] == "#") {
                i++;
                // Together with the loop's own increment, this skips the line right after each
                // "#", so that line is never parsed as a troop.
                j = j + 1;
                continue;
            }
            // Columns are boss ID, boss delay and default troop interval; e.g. "251\t3\t1.5" gives
            // BossID 251, BossInterval 3 and a 1.5 s gap.
            if (i == 0 && j == 1) {
                string[] paraArry = lines[j].Split('\t');
                enemyCreateInfo.BossID = int.Parse(paraArry[0]);
                enemyCreateInfo.BossInterval = float.Parse(paraArry[1], System.Globalization.CultureInfo.InvariantCulture);
                interval = float.Parse(paraArry[2], System.Globalization.CultureInfo.InvariantCulture);
                enemyCreateInfo.interval = interval;
            }
            if (i == 1 || i == 2) {
                // Troop columns are 0 prefab id, 2 comma-separated goods IDs, 3 own interval, 4
                // score and 5 background speed; column 1 isn't read. A missing column or a bad
                // number throws here.
                string[] paraAry = lines[j].Split('\t');
                EnemyTroopsInfo troop = new EnemyTroopsInfo();
                troop.id = int.Parse(paraAry[0]);
                troop.everyOffset = new Vector3(0, 0, 0);

                string[] goodsIDArry = paraAry[2].Split(',');
                for (int k = 0; k < goodsIDArry.Length; k++) {
                    // Empty pieces, e.g. from a trailing comma or an empty column, are skipped
                    // instead of parsed.
                    if (goodsIDArry[k] != string.Empty) {
                        troop.troopGoodsID.Add(int.Parse(goodsIDArry[k]));
                    }
                }
                troop.troopIninterval = float.Parse(paraAry[3], System.Globalization.CultureInfo.InvariantCulture);
                troop.score = int.Parse(paraAry[4]);
                troop.bgSpeed = float.Parse(paraAry[5], System.Globalization.CultureInfo.InvariantCulture);
                if (i == 1) {
                    enemyCreateInfo.enemyTroopInfoList.Add(troop);
                }
                else if (i == 2) {
                    enemyCreateInfo.enemyAwardList.Add(troop);
                }
            }
        }
    }

    void Awake() {
        _instance = this;
    }
    void Start() {
        ReadInfo();
        interval = enemyCreateInfo.interval;
        if(GameData.isteaching){
            isAdvance=false;
        }
        else{
            isAdvance=true;
        }
       timer = 0;
    }

    /// <summary>
    /// Each frame runs at most one step of the sequence; the early returns keep later steps from
    /// running until earlier ones are finished.
    /// </summary>
    void Update() {
        // Before a trial level starts, while paused or without a player, nothing advances and
        // timer doesn't grow.
        if(TryOutManager._instance!=null&&!TryOutManager._instance.isStartLevel){
            return;
        }
     
        if ((LevelControl._Instance != null && LevelControl._Instance.isPause) || PresentPlayer._Instance == null) {
            return;
        }
        if (!isAdvance) {
            return;
        }
        timer+=Time.deltaTime;
        // With interval 1.5, a troop spawns once timer passes 1.5; CreateEnemy resets timer, so
        // troops come one per interval.
        if (count < enemyCreateInfo.enemyTroopInfoList.Count && timer >= enemyCreateInfo.interval) {
            CreateEnemy();
            return;
        }
        if (count < enemyCreateInfo.enemyTroopInfoList.Count) {
            return;
        }
        // Award troops only spawn once the step further down has set isCreateAwardEnemy, which
        // happens after the boss step.
        if (isCreateAwardEnemy && timer >= enemyCreateInfo.interval && awardCount < enemyCreateInfo.enemyAwardList.Count) {
            //寻找是不是奖励关
            Music.Instance().PlayCombatMusic("sd_goldemy");
            CreateAwardEnemy();
            return;
        }
        if (isCreateAwardEnemy && awardCount < enemyCreateInfo.enemyAwardList.Count) {
            //如果没有出现奖励关序列生成完毕终止运行
            return;
        }
        // Any active listed enemy holds timer at 0, so the boss delay and the final wait count
        // from when the last one goes away. Destroyed entries compare equal to null and are
        // removed, and i steps back so the shifted next entry isn't skipped.
        for (int i = 0; i < enemyList.Count; i++) {
            if (enemyList[i] != null && enemyList[i].activeSelf) {
                timer = 0;
                return;
            }
            else if (enemyList[i] == null) {
                enemyList.Remove(enemyList[i]);
                i--;
            }
        }
                
        // With BossInterval 3, the boss spawns 3 s after the list empties; on every frame until
        // then, and on the spawn frame, player bullets are ended.
        if (enemyCreateInfo.BossID != -1 && !isCreateBoss) {
            if (timer >= enemyCreateInfo.BossInterval) {
                CreateBoss();
                isCreateBoss = true;
                timer = 0;
                GameHUD.Instance.openJinggao();
                
            }
            PresentPlayer._Instance.EndAllBullet();
            
            return;
        }
        // Reached once there is no boss or the boss has been created; on the next frames the award
        // step above runs.
        if (!isCreateAwardEnemy) {
            isCreateAwardEnemy = true;
            return;
        }
        // After the award troops are spawned and gone, one more interval passes before the level
        // is flagged; the flag keeps this from repeating.
        if (!isEnemyAllDeath && timer >= enemyCreateInfo.interval) {
            isEnemyAllDeath = true;
            PresentPlayer._Instance.EndAllBullet();
            timer = 0;
        }
    }

    /// <summary>
    /// 使生成的敌机直接死亡
    /// </summary>
    public void EnemyAllDeath() {
        // Kills each active listed enemy whose PlaneM ID is below 250 with maximal damage, sparing
        // IDs of 250 and up, including boss IDs 251 and 254. Every listed object needs a PlaneM.
        for (int i = 0; i < enemyList.Count; i++) {
            if (enemyList[i] != null && enemyList[i].activeSelf && enemyList[i].GetComponent<PlaneM>().ID<250) {
                enemyList[i].GetComponent<PlaneM>().Hit(int.MaxValue);
            }
        }
    }
    public void CreateEnemy() {
        // Prefab names end with the troop id. A missing prefab only advances count without
        // resetting timer, so the next troop follows on the next frame.
        GameObject enemyPrefab = Resources.Load("Prefabs/Plane/EnemyQueue/Duilel_" + enemyCreateInfo.enemyTroopInfoList[count].id) as GameObject;
        if (enemyPrefab == null) {
            count++;
            return;
        }
        GameObject enemy = GameObject.Instantiate(enemyPrefab);
        Transform troopTran = enemy.transform;
        troopTran.localPosition += enemyCreateInfo.enemyTroopInfoList[count].everyOffset;
        // count is passed by value before it is incremented, so the coroutine still reads this
        // troop on the next frame.
        StartCoroutine(GoodsDropOut(troopTran, count));
        // Score also reads count, so it must run before count++.
        Score(troopTran);

        timer = 0f;

        // A troop's own interval sets the wait before the next troop, and 0 falls back to the file
        // default; e.g. own 0.5 then own 0 gives a 0.5 s gap and then a 1.5 s gap.
        if (enemyCreateInfo.enemyTroopInfoList[count].troopIninterval != 0) {
            enemyCreateInfo.interval = enemyCreateInfo.enemyTroopInfoList[count].troopIninterval;
        }
        else {
            //圆滑过度 不会出现生成卡顿现象
            enemyCreateInfo.interval = interval;
        }
        GameData.bgSpeed = enemyCreateInfo.enemyTroopInfoList[count].bgSpeed;
        count++;

    }

    /// <summary>
    /// 生成奖励关订单
    /// </summary>
    public void CreateAwardEnemy() {
        // Skips a missing prefab the same way as CreateEnemy; award troops get no score and no
        // goods.
        GameObject enemyPrefab = Resources.Load("Prefabs/Plane/EnemyQueue/Duilel_" + enemyCreateInfo.enemyAwardList[awardCount].id) as GameObject;
        if (enemyPrefab == null) {
            awardCount++;
            return;
        }
        GameObject.Instantiate(enemyPrefab);
        GameData.bgSpeed = enemyCreateInfo.enemyAwardList[awardCount].bgSpeed;

        if (enemyCreateInfo.enemyAwardList[awardCount].troopIninterval != 0) {
            enemyCreateInfo.interval = enemyCreateInfo.enemyAwardList[awardCount].troopIninterval;
        }
        else {
            //圆滑过度 不会出现生成卡顿现象
            enemyCreateInfo.interval = interval;
        }
        GameData.bgSpeed = enemyCreateInfo.enemyAwardList[awardCount].bgSpeed;
        awardCount++;
        timer = 0f;
        
    }

    /// <summary>
    /// Resumes one frame after spawning. Goods are only handed out when the troop's first goods ID
    /// lies in 600..699.
    /// </summary>
    IEnumerator GoodsDropOut(Transform objTran, int index) {
        yield return null;
        if (enemyCreateInfo.enemyTroopInfoList[index].troopGoodsID.Count > 0 && enemyCreateInfo.enemyTroopInfoList[index].troopGoodsID[0] >= 600 && enemyCreateInfo.enemyTroopInfoList[index].troopGoodsID[0] < 700) {
            for (int i = 0; i < enemyCreateInfo.enemyTroopInfoList[index].troopGoodsID.Count; i++) {
                bool isAdded = false;
                // The while makes a single pass: the child loop runs from last to first and adds
                // the ID only to the first Enemy-tagged child it meets. With goods "601,602" and
                // children A, B, C all tagged Enemy, both IDs land on C; with no Enemy child the
                // ID is dropped.
                while (!isAdded) {
                    for (int j = objTran.childCount - 1; j >= 0; j--) {
                        if (objTran.GetChild(j).tag == "Enemy" && !isAdded) {
                            objTran.GetChild(j).GetComponent<Enemy>().plane.goodsID.Add(enemyCreateInfo.enemyTroopInfoList[index].troopGoodsID[i]);
                            isAdded = true;
                        }
                    }
                    isAdded = true;
                }
            }
        }
    }

    /// <summary>
    /// 设置分数
    /// </summary>
    void Score(Transform objTran) {
        // Splits the troop score evenly over its Enemy-tagged children with integer division; e.g.
        // 100 over 3 planes gives 33 each.
        if (enemyCreateInfo.enemyTroopInfoList[count].score == 0) {
            return;
        }
        List<PlaneM> planeList = new List<PlaneM>();
        for (int i = 0; i < objTran.childCount; i++) {
            if (objTran.GetChild(i).CompareTag("Enemy")) {
                PlaneM plane = objTran.GetChild(i).GetComponent<PlaneM>();
                planeList.Add(plane);
            }
        }
        // Guards the division when no child is tagged Enemy.
        if (planeList.Count == 0) {
            return;
        }
        int score = enemyCreateInfo.enemyTroopInfoList[count].score / planeList.Count;
        for (int i = 0; i < planeList.Count; i++) {
            planeList[i].scoure = score;
        }
    }

    /// <summary>
    /// 生成BOSS
    /// </summary>
    public void CreateBoss() {
        // Only BossID 254 and 251 have a prefab and a start position here, and both start at x 15.
        GameObject boss = null;
        if (enemyCreateInfo.BossID == 254) {
            boss = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Plane/Enemy/Boss4_1"));
        }
        else if (enemyCreateInfo.BossID == 251) {
            boss = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Plane/Enemy/Boss1_1"));
        }
        boss.name = "Boss";
        Enemy bossEnemy = boss.AddComponent<Enemy>();
        bossEnemy.ID = enemyCreateInfo.BossID;

        if (enemyCreateInfo.BossID == 254) {
            boss.transform.position = new Vector3(15, -2.2f, 0);
        }
        else if (enemyCreateInfo.BossID == 251) {
            boss.transform.position = new Vector3(15, -3.48f, 0);
        }
        boss.tag = "Enemy";
        boss.layer = 8;
        // Kept so other code can reach the boss through the singleton.
        bossPlane = bossEnemy;
    }

    void OnDestroy() {
        // Restores the default background speed that troops override while the level runs.
        GameData.bgSpeed = 3f;
    }
}
