/*
 * Loads the Resources prefab at Prefabs/BulletShooter/Bullet_ followed by the id, and returns a
 * new instance of it.
 */
using UnityEngine;

public class BulletManage
{
    public BulletManage()
    {
    }
    public GameObject GainBullet(int id)
    {
        GameObject res = Resources.Load<GameObject>("Prefabs/BulletShooter/Bullet_" + id);
        return Object.Instantiate(res);
    }
}
