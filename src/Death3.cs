/*
 * Animated enemy death with no explosion effect. It plays the death sound, stops collisions and
 * firing, and sets the isDeath animator bool. The animation runs for 5 seconds before the models
 * are hidden and the plane is destroyed.
 */
using UnityEngine;
using System.Collections;
public class Death3 : DeathInterface
{
    public Death3()
    { }
    public IEnumerator Death(PlaneM planeBase, Transform tran)
    {
        Music.Instance().PlayCombatMusic("emy_die");
        planeBase.GetComponent<Collider>().enabled = false;
        planeBase.EndBullet();
        planeBase.normalanim.SetBool("isDeath", true);
        yield return new WaitForSeconds(5f);
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        if (planeBase.changeModel != null)
            planeBase.changeModel.SetActive(false);
        Object.Destroy(planeBase.gameObject);

    }
}
