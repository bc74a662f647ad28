/*
 * Knocks an obstacle away once: it tweens off screen while spinning and is then destroyed.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 可被变身后的主角撞飞的障碍
/// </summary>
public class DestroyGear : MonoBehaviour
{
    private bool isFly;

    /// <summary>
    /// 撞飞：向右上方旋转着飞出屏幕后销毁
    /// </summary>
    public void FlyAway()
    {
        if (isFly)
        {
            return;
        }
        isFly = true;
        GetComponent<Collider>().enabled = false;
        // Moves 12 units right and 8 up from its position, over the same second as the destroy
        // delay.
        transform.DOLocalMove(new Vector3(12, 8, 0), 1f).SetRelative(true);
        transform.DORotate(new Vector3(0, 0, 720), 1f, RotateMode.FastBeyond360);
        Destroy(gameObject, 1f);
    }
}
