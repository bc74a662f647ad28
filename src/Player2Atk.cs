/*
 * Player 2 form attack. While isShapeshifting is 2, it blinks a flame object on the changed model,
 * creating the flame on first use. It plays sd_att2 on each toggle and re-enables the flame's
 * collider whenever it turns on.
 */
using UnityEngine;

public class Player2Atk : AttackAiInterface
{
    private Transform tran;
    private float timerExist;
    public GameObject flame;
    public void AttackAI(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (planeBase.isShapeshifting == 2)
        {
            timerExist += Time.deltaTime;
            if (timerExist >= 1f)
            {
                timerExist += Time.deltaTime;
                if (flame == null)
                {
                    flame = Object.Instantiate(PlaneAssetManage.flame);
                    flame.transform.SetParent(planeBase.changeModel.transform);
                    flame.transform.localPosition = new Vector3(1.4f, 0.13f, 0);
                }

                // The state being left sets the next wait. After turning off, timerExist restarts
                // at 0.5, so the flame stays off 0.5 seconds. After turning on, it restarts at 0,
                // so the flame stays on 1 second.
                if (flame.activeSelf)
                {
                    timerExist = 0.5f;
                }
                else
                {
                    timerExist = 0;
                }
                flame.SetActive(!flame.activeSelf);
                if (flame.gameObject.activeSelf)
                {
                    flame.GetComponent<Collider>().enabled = true;
                }
                Music.Instance().PlayCombatMusic("sd_att2");
            }
        }
    }
}
