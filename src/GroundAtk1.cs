/*
 * Ground enemy attack tied to GroundMove1. Bullets start on the first call. Each time the mover
 * stops going forward, the attack animation plays, and 0.2 seconds later the first shooter fires
 * one shot.
 */
using UnityEngine;
public class GroundAtk1 : AttackAiInterface
{
    private GroundMove1 groundmove;
    private Transform tran;
    private bool isAtk;
    private float timer;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
            if (planeBase.moveFun is GroundMove1)
            {
                groundmove = planeBase.moveFun as GroundMove1;
            }
            planeBase.StartBullet();
            isAtk = false;
        }
        // Moving forward re-arms the attack. If the mover is not a GroundMove1, groundmove stays
        // null, isAtk is never cleared, and only one shot fires.
        if (groundmove != null && groundmove.isForward)
        {
            isAtk = false;
            return;
        }
        if (!isAtk)
        {
            if (timer == 0)
            {
                planeBase.normalanim.SetTrigger("isAtk");
            }
            timer += Time.deltaTime;

            if (timer >= 0.2f)
            {
                if (!planeBase.IsDeath)
                {
                    planeBase.BulletList[0].transform.GetChild(0).GetComponent<BulletShoot>().Shoot();
                }
                isAtk = true;
                timer = 0;
            }
        }
    }
}
