/*
 * Falling death for an enemy. After the death trigger, the wreck drifts left with the scrolling
 * background and sinks until it passes the left edge. It then explodes the way Death1 does and is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class Death4 : DeathInterface
{
    public Death4()
    { }
    public IEnumerator Death(PlaneM planeBase, Transform tran)
    {
        Music.Instance().PlayCombatMusic("emy_die");
        planeBase.GetComponent<Collider>().enabled = false;
        planeBase.EndBullet();
        planeBase.normalanim.SetTrigger("isDeath");
        // Removes one fixed descendant reached by child indexes, so the prefab must keep exactly
        // this hierarchy shape.
        GameObject.Destroy(planeBase.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(4).GetChild(0).GetChild(0).gameObject);
        while (true) {
            planeBase.transform.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime, Space.World);
            // The wreck sinks at 2 units per second only while above y = -6. The x limit is tested
            // after the frame yield, so at least one frame of movement always runs.
            if (planeBase.transform.position.y > -6) {
                planeBase.transform.Translate(new Vector3(0, -1, 0) * 2 * Time.deltaTime, Space.World);
            }
            yield return null;
            if (planeBase.transform.position.x <= -8) {
                break;
            }
        }
        yield return null;
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);

        if (planeBase.changeModel != null)
            planeBase.changeModel.SetActive(false);

        GameObject obj = Object.Instantiate(PlaneAssetManage.bomb, tran.position, Quaternion.identity);
        yield return new WaitForSeconds(0.8f);
        Object.Destroy(obj);
        yield return null;
        Object.Destroy(planeBase.gameObject);
    }
}
