/*
 * Self-destructing enemy. Once on screen it counts 5 seconds down on a text label, plays a tick
 * sound each second and fires its attack trigger in the last second. At zero it spawns a bomb
 * trigger on one frame. On the next frame it plays the explosion effect and sound, hides the
 * model, disables every collider and destroys itself after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBombAtk : AttackAiInterface
{
    private float timer = 5;
    private float tickTimer;
    private Transform tran;
    private GameObject bombTrigger;
    private Text text;
    private bool isBomb;
    public EnemyBombAtk()
    { }
    public void AttackAI(PlaneM planeBase)
    {
        if (planeBase.IsDeath)
        {
            return;
        }
        if (tran == null)
        {
            tran = planeBase.transform;
            // The label is found by a fixed path under the model, so the prefab must keep that
            // hierarchy.
            text = tran.Find("Enemy4(Clone)/Enemy4/Bone002/Dummy001/Bone001/Canvas/Text").GetComponent<Text>();
        }
        if (Camera.main.WorldToScreenPoint(tran.position).x > Screen.width - 20)
        {
            return;
        }
        // Shows the next whole second: a timer of 4.3 reads 05, and 0.5 reads 01.
        text.text = "0" + ((int)timer + 1);
        timer -= Time.deltaTime;
        tickTimer += Time.deltaTime;
        if (tickTimer >= 1f && timer > 0)
        {
            Music.Instance().PlayCombatMusic("emy_sed");
            tickTimer = 0;
        }
        if (timer <= 1f && timer >= 0f)
        {
            planeBase.normalanim.SetTrigger("attack");
        }
        if (timer <= 0)
        {
            // Holding the timer at -0.1 keeps it below zero, which stops the tick sound and the
            // attack trigger.
            timer = -0.1f;
            //断续爆炸的处理方案
            if (bombTrigger == null)
            {
                bombTrigger = Object.Instantiate(PlaneAssetManage.bombTrigger1);
                bombTrigger.transform.position = planeBase.transform.position;
            }
            else if (!isBomb)
            {
                isBomb = true;
                GameObject bombEffect = Object.Instantiate(PlaneAssetManage.bomb, tran.position, Quaternion.identity);
                Music.Instance().PlayCombatMusic("emy_bigboom");
                Object.Destroy(bombEffect, 0.5f);
                if (planeBase.normalModel == null)
                {
                    planeBase.normalModel = tran.Find(planeBase.plane.model + "(Clone)").gameObject;
                }
                planeBase.normalModel.SetActive(false);
                Collider[] cs = tran.GetComponents<Collider>();
                for (int i = 0; i < cs.Length; i++)
                {
                    cs[i].enabled = false;
                }
                Object.Destroy(tran.gameObject, 1f);
            }

        }
    }
}
