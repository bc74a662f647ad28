/*
 * Runs one trap's grow, hold and shrink cycle as a coroutine started once in Start. It scales the
 * object with DOTween, switches its Collider off and on, and times each phase with WaitForSeconds.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 电网、火焰机关的范围变化
/// (等待delay后反复：用scaleDuration展开到scale，保持lastTime，再收回；
/// 然后间隔interval，isInIntervalDisable时间隔中不造成伤害；再预热nextTime后下一次展开)
/// </summary>
public class AreaGear : MonoBehaviour
{
    public Ease easeType = Ease.OutQuad;
    /// <summary>
    /// Yoyo慢慢收回，Restart直接收回
    /// </summary>
    public LoopType loopType = LoopType.Yoyo;
    /// <summary>
    /// 展开次数，-1为一直展开
    /// </summary>
    public int loops = -1;
    /// <summary>
    /// 展开后的大小
    /// </summary>
    public Vector3 scale = Vector3.one * 3;
    /// <summary>
    /// 展开（收回）所用的时间
    /// </summary>
    public float scaleDuration = 3;
    /// <summary>
    /// 第一次展开前的等待
    /// </summary>
    public float delay;
    /// <summary>
    /// 两次展开之间的间隔
    /// </summary>
    public float interval;
    /// <summary>
    /// 间隔中是否关闭伤害
    /// </summary>
    public bool isInIntervalDisable;
    /// <summary>
    /// 间隔后、下一次展开前的预热时间（可造成伤害）
    /// </summary>
    public float nextTime;
    /// <summary>
    /// 展开后保持的时间
    /// </summary>
    public float lastTime;

    void Start()
    {
        StartCoroutine(Area());
    }

    IEnumerator Area()
    {
        Collider col = GetComponent<Collider>();
        Vector3 startScale = transform.localScale;
        yield return new WaitForSeconds(delay);
        // A negative loops value repeats forever, while loops 2 runs exactly two cycles.
        for (int i = 0; loops < 0 || i < loops; i++)
        {
            // The pause is checked only before each expansion; the waits inside a cycle keep
            // running while the game is paused.
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            transform.DOScale(scale, scaleDuration).SetEase(easeType);
            // Example with Yoyo, scaleDuration 3, lastTime 2, interval 1 and nextTime 0.5: 3+2
            // seconds here, 3 shrinking, then 1 and 0.5, for 9.5 seconds per cycle.
            yield return new WaitForSeconds(scaleDuration + lastTime);
            if (loopType == LoopType.Yoyo)
            {
                transform.DOScale(startScale, scaleDuration).SetEase(easeType);
                yield return new WaitForSeconds(scaleDuration);
            }
            else
            {
                // Restart snaps back at once, so the cycle skips the shrinking time.
                transform.localScale = startScale;
            }
            col.enabled = !isInIntervalDisable;
            yield return new WaitForSeconds(interval);
            col.enabled = true;
            yield return new WaitForSeconds(nextTime);
        }
    }
}
