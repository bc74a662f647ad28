/*
 * Generic enemy attack. Firing stops while the plane is within 20 pixels of the right screen edge
 * or beyond it. On the first frame inside, it starts bullets and sets a random level.
 */
using UnityEngine;
public class EnemyGeneralAtk : AttackAiInterface
{
    private bool isStartBullet; private float timer;
    private Transform tran;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 20)
        {
            planeBase.EndBullet();
            return;
        }
        if (!isStartBullet)
        {
            if (!planeBase.IsDeath)
            {
                planeBase.StartBullet();
                planeBase.Level(-10);
                // Gives a level from 0 to 3, because the int max of Random.Range is exclusive.
                planeBase.Level(Random.Range(0, 4));
                isStartBullet = true;
            }
        }
    }
}
