/*
 * Single-shot enemy. Once on screen it starts bullets and fires the first shooter exactly once.
 * After that, isAtk stays set for the rest of the plane's life.
 */
using UnityEngine;
public class OneAtk : AttackAiInterface
{
    private bool isStartBullet;
    private float timer = 0;
    bool isAtk;
    private Transform tran;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 20)
        {
            // Holding the timer at 1 while off screen makes the shot fire on the first on-screen
            // frame.
            timer = 1f;
            return;
        }
        timer += UnityEngine.Time.deltaTime;
        if (!planeBase.IsDeath)
        {
            if (timer >= 1f)
            {
                if (!isAtk)
                {
                    planeBase.StartBullet();
                    isAtk = true;
                    planeBase.BulletList[0].transform.GetChild(0).GetComponent<BulletShoot>().Shoot();
                }
            }
        }
    }
}
