/*
 * Enemy death with area damage. After hiding the plane and starting an explosion effect, it
 * attaches a BombTrigger carrying the plane's attack value, then adds a radius-3 trigger sphere
 * for one frame. The effect and the plane are destroyed roughly 0.6 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//带有范围伤害爆炸效果的死亡方式
public class Death2 : DeathInterface
{
    public Death2()
    { }
    public IEnumerator Death(PlaneM planeBase, Transform tran)
    {
        // In teaching mode the first child can be a Canvas overlay, which gets hidden. In teaching
        // mode the model fallback also takes child 1 instead of child 0.
        if (GameData.isteaching && planeBase.transform.GetChild(0).name == "Canvas")
        {
            planeBase.transform.GetChild(0).gameObject.SetActive(false);
        }
        Music.Instance().PlayCombatMusic("emy_die");
        planeBase.GetComponent<Collider>().enabled = false;
        planeBase.EndBullet();
        if (planeBase.normalModel == null && GameData.isteaching)
        {
            planeBase.normalModel = tran.GetChild(1).gameObject;
        }
        else if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        if (planeBase.changeModel != null)
            planeBase.changeModel.SetActive(false);

        GameObject obj = Object.Instantiate(PlaneAssetManage.bombBaoZhaGuai, tran.position, Quaternion.identity);
        GameObject objC = Object.Instantiate(PlaneAssetManage.bombTrigger);
        objC.transform.SetParent(planeBase.transform);
        objC.transform.localPosition = Vector3.zero;
        objC.GetComponent<BombTrigger>().damage = planeBase.plane.attack;
        // The trigger lives only 0.05 seconds, so its damage applies just around the moment of
        // death.
        Object.Destroy(objC, 0.05f);
        yield return new WaitForSeconds(0.1f);
        SphereCollider sc = planeBase.gameObject.AddComponent<SphereCollider>();
        sc.radius = 3;
        sc.isTrigger = true;
        yield return null;
        Object.Destroy(sc);

        yield return new WaitForSeconds(0.5f);

        Object.Destroy(obj);
        yield return null;
        Object.Destroy(planeBase.gameObject);
    }
}
