/*
 * Explosion death for an enemy. It plays the death sound, disables the collider and firing, hides
 * the models and shows a bomb effect for 0.8 seconds, then destroys the plane. Ids 250 to 299 also
 * call playMusic with a track taken from GameData.levelData and close the boss health bar.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//游戏中爆炸效果的死亡方式
public class Death1 : DeathInterface
{
    public Death1()
    { }
    public IEnumerator Death(PlaneM planeBase, Transform tran)
    {
        Music.Instance().PlayCombatMusic("emy_die");
        if (planeBase.plane.id >= 250 && planeBase.plane.id < 300)
        {
            Music.Instance().playMusic(1 + GameData.levelData[GameData.guanID].zhang);
        }
        planeBase.GetComponent<Collider>().enabled = false;
        planeBase.EndBullet();
        if (planeBase.normalModel == null)
        {
            // When no model was assigned, the first child is taken as the visible model.
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);

        if (planeBase.changeModel != null)
            planeBase.changeModel.SetActive(false);

        GameObject obj = Object.Instantiate(PlaneAssetManage.bomb, tran.position, Quaternion.identity);
        yield return new WaitForSeconds(0.8f);
        Object.Destroy(obj);
        if (planeBase.ID >= 250 && planeBase.ID < 300)
        {
            GameHUD.Instance.closeBossHp();
        }
        yield return null;
        Object.Destroy(planeBase.gameObject);
    }
}
