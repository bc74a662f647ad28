/*
 * Picks a collision handler from a plane id and defines how each handler reacts on trigger
 * contact. The player takes the touching enemy's attack as damage. Enemies take maximal damage
 * from the player or a shield. A boss loses a share of its max hp to a shield.
 */
using UnityEngine;

public class TriggerManage
{
    /// <summary>
    /// 检测碰撞策略
    /// </summary>
    public TriggerInterface TriggerStrategy(int id)
    {
        // Id ranges are 100 to 199 for player, 200 to 249 for enemy, and 250 to 300 inclusive for
        // boss. Any other id returns null.
        TriggerInterface tri = null;
        if (id >= 100 && id < 200)
        {
            tri = new PlayerTrigger();
        }
        else if (id >= 200 && id < 250)
        {
            tri = new EnemyTrigger();
        }
        else if (id >= 250 && id <= 300)
        {
            tri = new BossTrigger();
        }
        return tri;
    }
}
public class PlayerTrigger : TriggerInterface
{


    public void TriggerEnter(PlaneM planeBase, GameObject other)
    {
        if (other.tag == "Enemy")
        {
            // The damage is read from the PlaneM on the object tagged Enemy.
            PlaneM enemy = other.GetComponent<PlaneM>();
            planeBase.Hit(enemy.plane.attack);
        }
    }
}
public class Enemy2Trigger : TriggerInterface
{


    public void TriggerEnter(PlaneM planeBase, GameObject other)
    {
        if (other.tag == "Player")
        {
            planeBase.Hit(int.MaxValue);
        }
        else if (other.tag == "Shield")
        {
            planeBase.Hit(int.MaxValue);
        }
    }
}
public class EnemyTrigger : TriggerInterface
{


    public void TriggerEnter(PlaneM planeBase, GameObject other)
    {
        if (other.tag == "Player")
        {
            planeBase.Hit(int.MaxValue);
        }
        else if (other.tag == "Shield")
        {
            planeBase.Hit(int.MaxValue);
        }
    }
}
public class BossTrigger : TriggerInterface
{


    public void TriggerEnter(PlaneM planeBase, GameObject other)
    {
        if (other.tag == "Shield")
        {
            // A shield hit costs 2% of maxHp, truncated to an int, e.g. maxHp 4990 gives 99.
            planeBase.Hit((int)(planeBase.plane.maxHp * 0.02));

        }
    }
}
