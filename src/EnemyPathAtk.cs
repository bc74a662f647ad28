/*
 * Burst-fire enemy. Once on screen a timer runs, and StartBullet is called each frame from 2.0 to
 * 2.1 seconds. EndBullet then stops firing and the timer restarts, so there is about a 0.1-second
 * burst every 2.1 seconds.
 */
using UnityEngine;
public class EnemyPathAtk : AttackAiInterface
{
    private float timer;
    private Transform tran;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 20)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= 2.1f)
        {
            planeBase.EndBullet();
            timer = 0;
        }
        else if (timer >= 2f)
        {
            if (!planeBase.IsDeath)
            {
                planeBase.StartBullet();
            }
        }
    }
}
