/*
 * Player 3 form attack. While isShapeshifting is 2, it creates one attack object centered on the
 * plane and spins it about z. It also plays sd_att3 every 0.5 seconds.
 */
using UnityEngine;

public class Player3Atk : AttackAiInterface
{
    private Transform tran;
    public GameObject atkLear;
    public float timer;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (planeBase.isShapeshifting == 2)
        {
            if (atkLear == null)
            {
                atkLear = Object.Instantiate(PlaneAssetManage.player3ChangeAtk);
                atkLear.transform.SetParent(planeBase.transform);
                atkLear.transform.localPosition = Vector3.zero;
            }
            // The 2-degree turn is applied per frame, not per second, so the spin speed follows
            // the frame rate.
            atkLear.transform.Rotate(Vector3.forward, 2f);
            timer += Time.deltaTime;
            if (timer >= 0.5f)
            {
                Music.Instance().PlayCombatMusic("sd_att3");
                timer = 0;
            }
        }
    }
}
