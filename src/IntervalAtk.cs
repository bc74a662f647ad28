/*
 * Continuous-fire enemy. Near the right edge it stops bullets and resets its state. Each time it
 * comes back into view, it starts bullets again once.
 */
using UnityEngine;
public class IntervalAtk : AttackAiInterface
{
    private bool isStartBullet;
    private float timer = 0;
    private float time = 2f;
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
            isStartBullet = false;
            // The timer restarts from time, which is 2 seconds, and counts down while the plane is
            // on screen.
            timer = time;
            return;
        }
        if (!isStartBullet)
        {

            planeBase.StartBullet();
            isStartBullet = true;
        }
        timer -= UnityEngine.Time.deltaTime;
    }
}
