/*
 * Damages each tagged target inside the flame once per interval, with one timer shared by all
 * targets.
 */
using UnityEngine;

/// <summary>
/// 火焰喷射的伤害
/// (火焰范围内的目标每隔一段时间受到一次伤害)
/// </summary>
public class FlameDamage : MonoBehaviour
{
    /// <summary>
    /// 伤害值（由发射器设置）
    /// </summary>
    public int damage;
    /// <summary>
    /// 伤害间隔（由发射器设置）
    /// </summary>
    public float interval;

    private float timer;

    void OnTriggerStay(Collider other)
    {
        // The timer starts at 0, so first contact hits at once; Enemy, Player and Can are the only
        // tags that take damage.
        if (timer > 0)
        {
            return;
        }
        if (other.CompareTag("Enemy"))
        {
            PlaneM plane = other.GetComponent<PlaneM>();
            if (!plane.isBulletNull)
            {
                plane.Hit(damage);
            }
        }
        else if (other.CompareTag("Player"))
        {
            PresentPlayer._Instance.Hit(damage);
        }
        else if (other.CompareTag("Can"))
        {
            other.GetComponent<CanHit>().Hit();
        }
    }

    void LateUpdate()
    {
        // After a frame in which damage could land, the timer reloads to interval; with an
        // interval of 0.5, the next hit comes about half a second later.
        if (timer <= 0)
        {
            timer = interval;
        }
        //暂停时不计时
        if (LevelControl._Instance == null || !LevelControl._Instance.isPause)
        {
            timer -= Time.deltaTime;
        }
    }
}
