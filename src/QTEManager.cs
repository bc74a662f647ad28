/*
 * Plays the boss finisher as a timed coroutine. BeginQTE resets state and stops the player's
 * bullets, then QTE steps index from 0 to 7, holding at step 3 until QTEButtonUIManage reports a
 * result. Other code reads index, isRunning and qteResult to drive effects. On success the boss is
 * hit for int.MaxValue, and bullets restart only if the player is alive and not transformed. Every
 * timed wait goes through Wait, which stops counting while the level is paused.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// boss的QTE
/// (boss血量低于10%时开始，按步骤index推进，QTE特效和炮台跟着步骤播放：
/// 0清屏 1boss被击飞 2爆炸 3慢镜头，依次点击按钮 4恢复，炮台就位 5主角蓄力 6成功，终结boss 7失败)
/// </summary>
public class QTEManager : MonoBehaviour
{
    public static QTEManager Instance;

    /// <summary>
    /// QTE是否进行中（进行中所有飞机停止行动）
    /// </summary>
    [HideInInspector]
    public bool isRunning;
    /// <summary>
    /// 当前步骤 0-7
    /// </summary>
    [HideInInspector]
    public int index;
    /// <summary>
    /// QTE是否成功
    /// </summary>
    [HideInInspector]
    public bool qteResult;

    void Awake()
    {
        Instance = this;
        //boss出现后由boss的受击打开
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始QTE
    /// </summary>
    public void BeginQTE()
    {
        isRunning = true;
        qteResult = false;
        index = 0;
        if (GameData.isteaching)
        {
            // In teaching mode the tutorial step advances once when the QTE starts and once when
            // it ends.
            GameData.guideProgress++;
        }
        StartCoroutine(QTE());
        PresentPlayer._Instance.EndAllBullet();
    }

    IEnumerator QTE()
    {
        yield return StartCoroutine(Wait(1.5f));
        index = 1;
        yield return StartCoroutine(Wait(1.5f));
        index = 2;
        yield return StartCoroutine(Wait(1f));
        index = 3;
        QTEButtonUIManage._Instance.OrderClickButtonFun();
        // Polls one frame at a time until the buttons report a result; winType 2 counts as success
        // and any other non-zero value as failure.
        while (QTEButtonUIManage._Instance.winType == 0)
        {
            yield return null;
        }
        qteResult = QTEButtonUIManage._Instance.winType == 2;
        index = 4;
        yield return StartCoroutine(Wait(1.5f));
        index = 5;
        yield return StartCoroutine(Wait(1.5f));
        index = qteResult ? 6 : 7;
        yield return StartCoroutine(Wait(2f));
        // isRunning is cleared before the boss takes the finishing hit.
        isRunning = false;
        if (qteResult)
        {
            LevelManage._instance.bossPlane.Hit(int.MaxValue);
        }
        if (GameData.isteaching)
        {
            GameData.guideProgress++;
        }
        if (!PresentPlayer._Instance.IsDeath && PresentPlayer._Instance.isShapeshifting == 0)
        {
            PresentPlayer._Instance.StartAllBullet();
        }
    }

    /// <summary>
    /// 等待（暂停时不计时）
    /// </summary>
    IEnumerator Wait(float time)
    {
        // Time drains only on unpaused frames. For example, a 1.5-second wait with a 1-second
        // pause in the middle takes 2.5 seconds of real time.
        while (time > 0)
        {
            if (!LevelControl._Instance.isPause)
            {
                time -= Time.deltaTime;
            }
            yield return null;
        }
    }
}
