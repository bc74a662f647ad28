using UnityEngine;

public class BulletManage
{
    public BulletManage()
    {
    }
    public GameObject GainBullet(int id)
    {
        GameObject bullet = null;
        GameObject res = Resources.Load<GameObject>("Prefabs/BulletShooter/Bullet_" + id);
        bullet = Object.Instantiate(res);
        return bullet;
    }
}
