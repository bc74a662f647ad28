/*
 * Swings the object around its local z axis in a coroutine. After delay, each pass tweens by angle
 * over |rotateAngle| / rotateSpeed seconds, then waits that long plus interval before the next
 * pass. Yoyo flips the sign on every pass, and Restart snaps back to the starting rotation. Passes
 * stop after loops, or never when loops is negative, and each new pass waits while the level is
 * paused.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 锤子机关的摆动
/// (等待delay后，以rotateSpeed绕z轴摆动rotateAngle度，每次摆动后停顿interval)
/// </summary>
public class RotateGear : MonoBehaviour
{
    public Ease easeType = Ease.InOutQuad;
    /// <summary>
    /// Yoyo来回摆动，Restart每次回到起始角度
    /// </summary>
    public LoopType loopType = LoopType.Yoyo;
    /// <summary>
    /// 摆动次数，-1为一直摆动
    /// </summary>
    public int loops = -1;
    /// <summary>
    /// 每次摆动的角度
    /// </summary>
    public float rotateAngle = 180;
    /// <summary>
    /// 摆动速度（度/秒）
    /// </summary>
    public float rotateSpeed = 90;
    /// <summary>
    /// 第一次摆动前的等待
    /// </summary>
    public float delay;
    /// <summary>
    /// 两次摆动之间的停顿
    /// </summary>
    public float interval;

    void Start()
    {
        StartCoroutine(Swing());
    }

    IEnumerator Swing()
    {
        yield return new WaitForSeconds(delay);
        Quaternion startRotation = transform.localRotation;
        float angle = rotateAngle;
        // For example, 180 degrees at 90 degrees per second gives 2 seconds per pass.
        float time = Mathf.Abs(rotateAngle) / rotateSpeed;
        for (int i = 0; loops < 0 || i < loops; i++)
        {
            // Pause is checked only before a pass starts; a tween that is already running
            // finishes.
            while (LevelControl._Instance != null && LevelControl._Instance.isPause)
            {
                yield return null;
            }
            transform.DOLocalRotate(new Vector3(0, 0, angle), time, RotateMode.LocalAxisAdd).SetEase(easeType);
            // The wait covers the tween's own duration, so the next pass begins only after this
            // one ends plus interval.
            yield return new WaitForSeconds(time + interval);
            if (loopType == LoopType.Yoyo)
            {
                angle = -angle;
            }
            else if (loopType == LoopType.Restart)
            {
                transform.localRotation = startRotation;
            }
        }
    }
}
