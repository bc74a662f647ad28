/*
 * Runs the trial-plane guide sequence, one step per frame in Update, and keeps LevelManage.isTry
 * set while this object exists. For each supported id, Update calls Progress with a guide step and
 * plane id, steps levelIndex through its guide popups, then calls ProgressEnd with the step two
 * higher. Progress moves the player off the left of the screen, rebuilds it as the trial plane and
 * advances the guide. ProgressEnd advances the guide again, starts the level and restores movement
 * and shooting.
 */
using UnityEngine;

public class TryOutManager : MonoBehaviour {
    /// <summary>
    /// Holds the last instance created, set in Awake.
    /// </summary>
    public static TryOutManager _instance;

    [HideInInspector]
    public int id;

    [HideInInspector]
    public int levelIndex = 0;

    [HideInInspector]
    public int planeIndex = 0;

    [HideInInspector]
    public bool isStartLevel = false;

    [HideInInspector]
    public float timer;


    void Awake()
    {
        _instance = this;
        LevelManage._instance.isTry = true;
    }
    // Use this for initialization
    void Start () {
    }
    
    void OnDestroy()
    {
        LevelManage._instance.isTry = false;
    }

    // Update is called once per frame
    void Update() {
        timer += Time.deltaTime;
        // The id branches differ only in their numbers. Id 3 uses steps 1002 and 1004 with plane
        // 102, and ids 5, 7 and 9 each add 10 to the steps and 1 to the plane.
        if (id == 3)
        {
            Progress(1002,102);
            // levelIndex 0 holds the timer at zero, so once levelIndex moves to 1, the 1 s delay
            // counts from that point.
            if (levelIndex == 0)
            {
                timer = 0;
            }
            else if (levelIndex == 1)
            {
                // This early return also skips ProgressEnd for the frame.
                if (timer < 1)
                {
                    return;
                }

                StartCoroutine( GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 2;
            }
            else if (levelIndex == 3)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 4;
            }
            ProgressEnd(1004);
        }
        else if (id == 5)
        {
            Progress(1012, 103);
            if (levelIndex == 0)
            {
                timer = 0;
            }
            else if (levelIndex == 1)
            {
                if (timer < 1)
                {
                    return;
                }
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 2;
            }
            else if (levelIndex == 3)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 4;
            }
            ProgressEnd(1014);
        }
        else if (id == 7)
        {
            Progress(1022, 104);
            if (levelIndex == 0)
            {
                timer = 0;
            }
            else if (levelIndex == 1)
            {
                if (timer < 1)
                {
                    return;
                }
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 2;
            }
            else if (levelIndex == 3)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 4;
            }
            ProgressEnd(1024);
        }
        else if (id == 9)
        {
            Progress(1032, 105);
            if (levelIndex == 0)
            {
                timer = 0;
            }
            else if (levelIndex == 1)
            {
                if (timer < 1)
                {
                    return;
                }
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 2;
            }
            else if (levelIndex == 3)
            {
                StartCoroutine(GuideControl.instance.showGuide(GameData.guideProgress));
                levelIndex = 4;
            }
            ProgressEnd(1034);
        }
    }
    /// <summary>
    /// Advances through three planeIndex stages, but only while guideProgress equals num.
    /// </summary>
    void Progress(int num,int playerID)
    {
        if (GameData.guideProgress == num)
        {
            if (planeIndex == 0)
            {

                // The position is in screen pixels. The player moves left at its own speed until
                // its x reaches -200 or less, past the screen's left edge.
                if (Camera.main.WorldToScreenPoint( PresentPlayer._Instance.transform.position).x > -200)
                {
                    GuideControl.instance.mask.SetActive(false);
                    PresentPlayer._Instance.transform.Translate(Vector3.left * PresentPlayer._Instance.plane.moveSpeed * Time.deltaTime);
                }
                else
                {
                    planeIndex++;
                }
            }
            else if (planeIndex == 1)
            {
                // Rebuilds the player as playerID with equipment ids offset by 301 and 501, e.g.
                // zhuangbeiID[1] of 2 gives 303.
                PresentPlayer._Instance.AnewFormPlane(playerID, GameData.zhuangbeiID[1] + 301, GameData.zhuangbeiID[2] + 501);
                PresentPlayer._Instance.isMove = true;
                LevelControl._Instance.isPause = false;
                planeIndex++;
            }
            else if (planeIndex == 2)
            {
                // Incrementing guideProgress makes num stop matching, so this stage runs for a
                // single frame.
                GameData.guideProgress++;
            }
        }
    }
    void ProgressEnd(int num)
    {
        // Fires once, since the increment below makes the match fail on the next frame.
        if (num == GameData.guideProgress)
        {
            GameData.guideProgress++;
            GuideControl.instance.mask.SetActive(false);
            isStartLevel = true;
            planeIndex++;
            // levelIndex moves one step, e.g. 0 to 1 starts the 1 s guide delay, and 2 to 3 shows
            // the next guide on the following frame.
            levelIndex++;

            PresentPlayer._Instance.isMove = true;
            PresentPlayer._Instance.StartAllBullet();
            GameHUD.Instance.setItemMianfei();
        }
    }
}
