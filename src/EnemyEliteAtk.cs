/*
 * Elite enemy attack. On the first call it rolls a random fire level. It starts firing once the
 * plane is more than 150 pixels left of the right screen edge.
 */
using UnityEngine;
public class EnemyEliteAtk : AttackAiInterface
{
    public static int bCount;
    private bool isStartBullet;
    private float timer;
    private Transform tran;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
            // bCount is static, so all elites share the last value rolled. Random.Range excludes
            // its max, so three shooter children give 0, 1 or 2.
            bCount = Random.Range(0, planeBase.BulletList[0].transform.childCount);
            if (bCount != 0)
            {
                planeBase.Level(bCount);
            }
        }
        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 150)
        {
            return;
        }
        if (!isStartBullet)
        {
            if (!planeBase.IsDeath)
            {
                planeBase.StartBullet();
                isStartBullet = true;
            }
        }
    }
}
