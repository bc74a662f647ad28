/*
 * Runs the tutorial as a state machine keyed on GameData.guideProgress. Update calls Step every
 * frame, and each stage shows GuideControl dialogues, frees or freezes the player, pauses the
 * level, or spawns enemies through CreateEnemy. Stages 0, 6, 8, 23 and 25, and the end of
 * CreateEnemy, change guideProgress themselves; the other stages only read it. Values with no
 * branch, such as 1, 4 or 9, do nothing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class teachingManager : MonoBehaviour
{
    public static teachingManager _Instance;

    /// <summary>
    /// One timer is shared by stages 2, 7 and 8, and it is reset when a dialogue opens or a stage
    /// hands over.
    /// </summary>
    private float timer;
    private bool isCreateEnemy;
    /// <summary>
    /// The isCreate flags make a stage's dialogue or click start only once; later stages clear them
    /// before using them.
    /// </summary>
    private bool isCreateDialogue;
    private bool isCreateHand;
    private bool isCreateAim;

    [HideInInspector]
    public Transform currentButton;
    public GameObject camera;

    private void Awake()
    {
        // While GameData.isteaching is set, AttackStrategy gives id 254 the boss4Teaching
        // strategy, and Death2 treats a first child named Canvas as an overlay.
        _Instance = this;
        GameData.isteaching = true;
        GuideControl.instance.isGuideRun = true;
    }

    private void OnDisable()
    {
        // Clearing the flag returns AttackStrategy and Death2 to their normal choices.
        GameData.isteaching = false;
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        Step();
    }

    private void Step()
    {
        // Stage 0 stops level advance if the player already exists, then jumps straight to stage
        // 2.
        if (GameData.guideProgress == 0)
        {
            if (PresentPlayer._Instance != null)
            {
                LevelManage._instance.isAdvance = false;
            }
            GameData.guideProgress = 2;
        }
        else if (GameData.guideProgress == 2)
        {
            // Pausing freezes the 2-second delay, because the timer only grows after this return.
            if (LevelControl._Instance.isPause)
            {
                return;
            }
            timer += Time.deltaTime;
            if (timer >= 2f && !isCreateDialogue)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                Music.Instance().PlayCombatMusic("sd_mh");
                isCreateDialogue = true;
                timer = 0;
            }
        }
        else if (GameData.guideProgress == 3)
        {
            GuideControl.instance.onClick();

            if (PresentPlayer._Instance != null)
            {
                PresentPlayer._Instance.isMove = true;
            }
        }
        else if (GameData.guideProgress == 5)
        {
            // Stage 5 hides the guide camera and starts CreateEnemy once; that coroutine moves
            // progress to 6 when it ends.
            if (!isCreateEnemy)
            {
                GuideControl.instance.p_guideCamera.SetActive(false);
                StartCoroutine(CreateEnemy());
                isCreateEnemy = true;
            }
        }
        else if (GameData.guideProgress == 6)
        {
            // Stage 6 lasts one frame. It shows dialogue 6, puts each id 202 enemy on the Guide
            // layer and shows its Canvas/Image, then moves to stage 7.
            StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
            for (int i = 0; i < LevelManage._instance.enemyList.Count; i++)
            {
                if (LevelManage._instance.enemyList[i].GetComponent<PlaneM>().plane.id == 202)
                {
                    LevelManage._instance.enemyList[i].layer = LayerMask.NameToLayer("Guide");
                    LevelManage._instance.enemyList[i].transform.Find("Canvas/Image").gameObject.SetActive(true);
                }
            }
            GameData.guideProgress++;
            timer = 0;
            isCreateDialogue = false;
        }
        else if (GameData.guideProgress == 7)
        {
            PresentPlayer._Instance.isMove = false;
            if (!isCreateDialogue)
            {
                timer += Time.deltaTime;
            }
            if (timer >= 2f && !isCreateDialogue)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                isCreateDialogue = true;
                timer = 0;
            }
        }
        else if (GameData.guideProgress == 8)
        {
            // Stage 8 reapplies bullets, movement and the hidden guide camera on every frame.
            PresentPlayer._Instance.StartAllBullet();
            GuideControl.instance.p_guideCamera.SetActive(false);
            timer += Time.deltaTime;

            PresentPlayer._Instance.isMove = true;
            // After 6 seconds, every live id 202 enemy is hit with int.MaxValue, repeated each
            // frame until it reports IsDeath.
            if (timer >= 6f)
            {
                for (int i = 0; i < LevelManage._instance.enemyList.Count; i++)
                {
                    if (LevelManage._instance.enemyList[i] != null)
                    {
                        if (LevelManage._instance.enemyList[i].GetComponent<PlaneM>().plane.id == 202 && !LevelManage._instance.enemyList[i].GetComponent<PlaneM>().IsDeath)
                        {
                            LevelManage._instance.enemyList[i].GetComponent<PlaneM>().Hit(int.MaxValue);
                        }
                    }
                }
            }

            // Destroyed objects compare equal to null under Unity's == operator, so they are
            // removed here. The i-- stops the next entry from being skipped after a removal.
            for (int i = 0; i < LevelManage._instance.enemyList.Count; i++)
            {
                if (LevelManage._instance.enemyList[i] == null)
                {
                    LevelManage._instance.enemyList.Remove(LevelManage._instance.enemyList[i]);
                    i--;
                }
            }
            // An empty list ends stage 8: progress moves to 9 and level advance resumes.
            if (LevelManage._instance.enemyList.Count == 0)
            {
                GameData.guideProgress++;
                LevelManage._instance.isAdvance = true;
                timer = 0;
                isCreateDialogue = false;
            }
        }
        else if (GameData.guideProgress == 10)
        {
            if (!isCreateDialogue)
            {
                Music.Instance().PlayCombatMusic("sd_bosshv");
                PresentPlayer._Instance.isMove = false;
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                isCreateDialogue = true;
            }
        }
        //对话框消失 恢复
        else if (GameData.guideProgress == 11)
        {
            // Clearing the dialogue flag lets the next dialogue stage open its own dialogue.
            PresentPlayer._Instance.isMove = true;
            isCreateDialogue = false;
        }
        else if (GameData.guideProgress == 12)
        {
            if (!isCreateDialogue)
            {
                // Stage 12 keeps the level paused every frame and clears isCreateHand so that
                // stage 13 acts once.
                LevelControl._Instance.isPause = true;
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                isCreateDialogue = true;
            }
            LevelControl._Instance.isPause = true;
            isCreateHand = false;
        }
        //点击交互按钮并进入下一进度
        else if (GameData.guideProgress == 13)
        {
            if (!isCreateHand)
            {
                GameHUD.Instance.openSkill(0);
                GuideControl.instance.onClick();
                isCreateHand = true;
            }
        }
        else if (GameData.guideProgress == 16)
        {
            PresentPlayer._Instance.isMove = true;
            isCreateHand = false;
            isCreateDialogue = false;
        }
        //出现破坏面板的对话框
        else if (GameData.guideProgress == 17)
        {
            if (!isCreateDialogue)
            {
                LevelControl._Instance.isPause = true;
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                isCreateDialogue = true;
            }
        }
        else if (GameData.guideProgress == 18)
        {
            if (!isCreateHand)
            {
                // isCreateDialogue stays set here, so no dialogue restarts until stage 19 clears
                // it.
                GameHUD.Instance.openSkill(1);
                GuideControl.instance.onClick();
                isCreateDialogue = true;
            }
            isCreateHand = false;
        }
        else if (GameData.guideProgress == 19)
        {
            isCreateDialogue = false;
        }
        else if (GameData.guideProgress == 20)
        {
            GuideControl.instance.mask.SetActive(false);
        }
        else if (GameData.guideProgress == 22)
        {
            if (!isCreateDialogue)
            {
                LevelControl._Instance.isPause = true;
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                isCreateDialogue = true;
            }
        }
        else if (GameData.guideProgress == 23)
        {
            // Stage 23 lasts one frame. It moves to 24, hides the guide camera, unpauses the level
            // and closes the boss health bar.
            GameData.guideProgress++;
            GuideControl.instance.p_guideCamera.SetActive(false);
            LevelControl._Instance.isPause = false;
            GameHUD.Instance.closeBossHp();
        }
        else if (GameData.guideProgress == 24)
        {
            PresentPlayer._Instance.isMove = true;
            LevelManage._instance.isAdvance = true;
            camera.SetActive(false);
        }
        else if (GameData.guideProgress == 25)
        {
            // 90 has no branch, so Step does nothing from here on.
            GameData.guideProgress = 90;
        }
    }

    /// <summary>
    /// Spawns the tutorial waves. Troop entries are spawned until the entry at the current count
    /// has id 1007. It then waits until every enemy is gone, spawns once more, and after 2 seconds
    /// holds the new enemies still.
    /// </summary>
    private IEnumerator CreateEnemy()
    {
        PresentPlayer._Instance.StartAllBullet();
        if (LevelManage._instance == null)
        {
            yield return null;
        }
        while (LevelManage._instance.enemyCreateInfo.enemyTroopInfoList[LevelManage._instance.count].id != 1007)
        {
            yield return new WaitForSeconds(LevelManage._instance.enemyCreateInfo.enemyTroopInfoList[LevelManage._instance.count].troopIninterval);
            LevelManage._instance.CreateEnemy();
        }

        while (LevelManage._instance.enemyList.Count > 0)
        {
            // Pruning yields one frame per index checked, so a scan of n entries takes n frames.
            // The outer loop repeats until the list is empty.
            for (int i = 0; i < LevelManage._instance.enemyList.Count; i++)
            {
                if (LevelManage._instance.enemyList[i] == null)
                {
                    LevelManage._instance.enemyList.Remove(LevelManage._instance.enemyList[i]);
                    i--;
                }
                yield return null;
            }
        }
        // Player bullets stay off from here until stage 8 restarts them.
        PresentPlayer._Instance.EndAllBullet();
        LevelManage._instance.CreateEnemy();
        yield return new WaitForSeconds(2f);
        //停止敌机移动
        for (int i = 0; i < LevelManage._instance.enemyList.Count; i++)
        {
            // Each listed enemy gets isMove cleared and its DOTweenPath tweens killed, which keeps
            // it in place.
            PlaneM pm = LevelManage._instance.enemyList[i].GetComponent<PlaneM>();
            pm.isMove = false;
            LevelManage._instance.enemyList[i].gameObject.GetComponent<DOTweenPath>().DOKill();
        }
        // Adds one to guideProgress, which takes stage 5 to 6.
        GameData.guideProgress++;
    }
}
