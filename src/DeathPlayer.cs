/*
 * Player death. It halts the player's rigidbody, hides the model and every weapon object, and
 * resets scale and rampage. It then calls Level(-10), stops firing and wingmen, plays sd_die, and
 * after one second calls GameHUD.Instance.openFuhuo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DeathPlayer : DeathInterface
{
    public DeathPlayer()
    { }
    public IEnumerator Death(PlaneM planeBase, Transform tran)
    {
        PresentPlayer._Instance.myRig.velocity = Vector3.zero;
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(false);
        }
        tran.localScale = new Vector3(1, 1, 1);
        planeBase.isRampage = false;
        planeBase.Level(-10);
        planeBase.EndBullet();
        WingPlaneManager.Instance.Deactive();

        Music.Instance().PlayCombatMusic("sd_die");

        yield return new WaitForSeconds(1f);
        GameHUD.Instance.openFuhuo();
    }
}
