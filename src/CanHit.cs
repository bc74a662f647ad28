/*
 * Drops an energy can down the screen until the player's shots use up its hp. It then flies at the
 * boss each frame and deals its damage on arrival.
 */
using UnityEngine;

/// <summary>
/// 能量罐
/// (boss1打开护盾后从天上掉下，被主角打中几次后飞向boss，打在boss的护盾上)
/// </summary>
public class CanHit : MonoBehaviour
{
    /// <summary>
    /// 打中几次后飞出
    /// </summary>
    public int hp = 3;
    /// <summary>
    /// 对boss（护盾）的伤害
    /// </summary>
    public int damage = 200;
    /// <summary>
    /// 下落速度
    /// </summary>
    public float speed = 2;
    /// <summary>
    /// 飞向boss的速度
    /// </summary>
    public float flySpeed = 15;

    private bool isFly;

    void Update()
    {
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            return;
        }
        if (isFly)
        {
            Vector3 bossPos = LevelManage._instance.bossPlane.transform.position;
            transform.position = Vector3.MoveTowards(transform.position, bossPos, flySpeed * Time.deltaTime);
            // MoveTowards lands exactly on the target once the step covers the remaining distance,
            // so this equality does become true; the boss position is read again every frame.
            if (transform.position == bossPos)
            {
                LevelManage._instance.bossPlane.Hit(damage);
                Destroy(gameObject);
            }
            return;
        }
        transform.position += Vector3.down * speed * Time.deltaTime;
        //掉出屏幕
        if (transform.position.y < -6)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 被主角的子弹、激光、火焰打中
    /// </summary>
    public void Hit()
    {
        if (isFly)
        {
            return;
        }
        hp--;
        if (hp <= 0)
        {
            isFly = true;
            // With hp 3, the third hit starts the flight, and turning the collider off stops any
            // further hits.
            GetComponent<Collider>().enabled = false;
        }
    }
}
