/*
 * Implements the transform power of four player planes, each through a pair of coroutines.
 * Shapeshifting makes the player invincible and sets isShapeshifting to 1. It hides weapons, stops
 * bullets and wing planes, and starts an effect and music. After 0.5 s it kills every enemy, swaps
 * the normal model for a transformed one, and plays show1, show2 and attack before setting
 * isShapeshifting to 2. EndShapeshifting waits the given unpaused time, then reverses those steps,
 * sets the state to 0, destroys the effects and reapplies the bullet level. It relies on the plane
 * cached by Shapeshifting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player1Shapeshifting : ShapeshiftingInterFace
{
    PlaneM planeBase;
    Transform tran;
    List<GameObject> go;

    GameObject effObj;

    float changeTime;

	public IEnumerator Shapeshifting(PlaneM plane)
    {
        PresentPlayer._Instance.Invincible(0);
        // The plane is cached on the first call only. Later calls keep acting on that plane even
        // if a different one is passed.
        if (planeBase == null)
        {
            planeBase = plane;
            tran = plane.transform;
        }
        planeBase.isShapeshifting = 1;
        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(false);
        }
        planeBase.EndBullet();
        WingPlaneManager.Instance.Deactive();

        // Music and an effect play only for ids 101 and 103. For any other id, effObj keeps
        // whatever it held before, possibly null.
        if (planeBase.plane.id == 101)
        {
            Music.Instance().PlayCombatMusic("hvc_zhu1");
        }
        else if (planeBase.plane.id == 103)
        {
            Music.Instance().PlayCombatMusic("hvc_zhu3");
        }

        if (planeBase.plane.id == 101)
        {
            effObj = GameObject.Instantiate(PlaneAssetManage.tX_zhu1_BianShen, planeBase.transform.position,Quaternion.identity);
        }
        else if (planeBase.plane.id == 103)
        {
            effObj = GameObject.Instantiate(PlaneAssetManage.tX_zhu3_BianShen, planeBase.transform.position,Quaternion.identity);
        }

        yield return new WaitForSeconds(0.5f);
        // Enemies are cleared only after the 0.5 s delay, while the effect is already showing.
        LevelManage._instance.EnemyAllDeath();
        // The normal model is taken as the transform's first child on the first transformation and
        // reused after that.
        if(planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        // The transformed model is built once by planePlant.PlaneChange and reactivated on later
        // transformations. Its Animation comes from the model's first child.
        if (planeBase.changeModel == null)
        {
            planeBase.changeModel = PlaneManage._Instance.planePlant.PlaneChange(planeBase.plane, tran);
            planeBase.changeAnim = planeBase.changeModel.transform.GetChild(0).GetComponent<Animation>();
        }
        else
        {
            planeBase.changeModel.SetActive(true);
        }
        // Waits out any pause before each animation step, so show1 and show2 never start while the
        // level is paused.
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show1");
        yield return new WaitForSeconds(0.3f);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show2");
        yield return new WaitForSeconds(0.8f);
        planeBase.changeAnim.Play("attack");
        // The state becomes 2 only after the attack animation starts, so the plane reads 1 for the
        // whole intro.
        planeBase.isShapeshifting = 2;

		// If QTEManager reports isRunning when the intro ends, all player bullets are stopped
		// again.
		if (QTEManager.Instance && QTEManager.Instance.isRunning)
		{
			PresentPlayer._Instance.EndAllBullet();
		}
    }
    /// <summary>
    /// timer is the transformed duration in seconds, e.g. 10 ends the form after about 10 s of
    /// unpaused frames.
    /// </summary>
    public IEnumerator EndShapeshifting(float timer)
    {
        float ti = 0;
        while (ti < timer)
        {
            // Time is added once per outer pass, and the inner loop yields without adding while
            // paused, so paused frames do not count toward timer.
            ti += Time.deltaTime;
            while (LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        // Restoring runs in this order: bullets and wing planes back on, then weapons shown, then
        // the normal model shown and the transformed one hidden.
        planeBase.StartBullet();
        WingPlaneManager.Instance.Active();

        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(true);
        }
        if (planeBase.normalModel != null)
        {
            planeBase.normalModel.SetActive(true);
        }
        if (planeBase.changeModel != null)
        {
            planeBase.changeModel.SetActive(false);
        }
        planeBase.isShapeshifting = 0;

        // When the attack strategy is a Player3Atk, its atkLear object is destroyed here.
        if (planeBase.attackFun is Player3Atk)
        {
            Player3Atk p3 = planeBase.attackFun as Player3Atk;
            GameObject.Destroy(p3.atkLear);
        }

        if (effObj != null)
        {
            GameObject.Destroy(effObj);
        }

        // The new level comes from the first bullet holder: its child count minus currentBullet[0]
        // minus 2. For example, 6 children and currentBullet[0] 3 give Level(1).
        int levelChange = planeBase.BulletList[0].transform.childCount - planeBase.currentBullet[0] - 2;
        planeBase.Level(levelChange);

		if (QTEManager.Instance && QTEManager.Instance.isRunning)
		{
			PresentPlayer._Instance.EndAllBullet();
		}
	}
}

/// <summary>
/// Follows the Player1Shapeshifting flow with its own effect and music, null-tolerant weapon loops,
/// a longer 1.5 s show2, and an extra effect attached to the plane.
/// </summary>
public class Player2Shapeshifting : ShapeshiftingInterFace
{
    PlaneM planeBase;
    Transform tran;
    List<GameObject> go;

    GameObject effObj;

    public GameObject effobj1;

    public IEnumerator Shapeshifting(PlaneM plane)
    {
        PresentPlayer._Instance.Invincible(0);
        if (planeBase == null)
        {
            planeBase = plane;
            tran = plane.transform;
        }
        planeBase.isShapeshifting = 1;
        // The null test in the loop condition lets a plane with no weapon list pass without
        // touching it.
        for (int i = 0; planeBase.weapansObjs != null && i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(false);
        }
        planeBase.EndBullet();
        WingPlaneManager.Instance.Deactive();
        
        effObj = GameObject.Instantiate(PlaneAssetManage.tX_zhu2_BianShen, planeBase.transform.position, Quaternion.identity);
        Music.Instance().PlayCombatMusic("hvc_zhu2");
        // Unlike Player1, this also waits out a pause before the 0.5 s delay.
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        LevelManage._instance.EnemyAllDeath();
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        if (planeBase.changeModel == null)
        {
            planeBase.changeModel = PlaneManage._Instance.planePlant.PlaneChange(planeBase.plane, tran);
            planeBase.changeAnim = planeBase.changeModel.transform.GetChild(0).GetComponent<Animation>();
        }
        else
        {
            planeBase.changeModel.SetActive(true);
        }

        Debug.Log(planeBase.changeAnim.transform.name);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show1");
        yield return new WaitForSeconds(0.2f);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show2");
        yield return new WaitForSeconds(1.5f);
        planeBase.changeAnim.Play("attack");

        // effobj1 is parented to the plane at its local origin, so it moves with the plane until
        // EndShapeshifting destroys it.
        effobj1 = GameObject.Instantiate(PlaneAssetManage.player2_Change);
        effobj1.transform.SetParent(planeBase.transform);
        effobj1.transform.localPosition = Vector3.zero;
        planeBase.isShapeshifting = 2;

    }
    public IEnumerator EndShapeshifting(float timer)
    {
        float ti = 0;
        while (ti < timer)
        {
            ti += Time.deltaTime;
            while (LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        // The Player2Atk flame object is destroyed before bullets restart.
        if (planeBase.attackFun is Player2Atk)
        {
            Player2Atk p = planeBase.attackFun as Player2Atk;
            GameObject.Destroy(p.flame);
        }
        planeBase.StartBullet();
        WingPlaneManager.Instance.Active();
        for (int i = 0; planeBase.weapansObjs != null && i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(true);
        }
        if (planeBase.normalModel != null)
        {
            planeBase.normalModel.SetActive(true);
        }
        if (planeBase.changeModel != null)
        {
            planeBase.changeModel.SetActive(false);
        }
        planeBase.isShapeshifting = 0;

        GameObject.Destroy(effobj1);

        if (effObj != null)
        {
            GameObject.Destroy(effObj);
        }

        // Uses the same bullet-level rule as Player1: child count minus currentBullet[0] minus 2.
        int levelChange = planeBase.BulletList[0].transform.childCount - planeBase.currentBullet[0] - 2;
        planeBase.Level(levelChange);

        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            PresentPlayer._Instance.EndAllBullet();
        }
	}
}

/// <summary>
/// Follows the Player1Shapeshifting flow with one fixed effect and track, and makes no QTE check
/// when the intro ends.
/// </summary>
public class Player4Shapeshifting : ShapeshiftingInterFace
{
    PlaneM planeBase;
    Transform tran;
    List<GameObject> go;

    GameObject effObj;

    public IEnumerator Shapeshifting(PlaneM plane)
    {
        PresentPlayer._Instance.Invincible(0);
        if (planeBase == null)
        {
            planeBase = plane;
            tran = plane.transform;
        }
        planeBase.isShapeshifting = 1;
        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(false);
        }
        planeBase.EndBullet();
        WingPlaneManager.Instance.Deactive();

        effObj = GameObject.Instantiate(PlaneAssetManage.tX_zhu4_BianShen, planeBase.transform.position, Quaternion.identity);
        Music.Instance().PlayCombatMusic("hvc_zhu4");
        
        yield return new WaitForSeconds(0.5f);
        LevelManage._instance.EnemyAllDeath();
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        if (planeBase.changeModel == null)
        {
            planeBase.changeModel = PlaneManage._Instance.planePlant.PlaneChange(planeBase.plane, tran);
            planeBase.changeAnim = planeBase.changeModel.transform.GetChild(0).GetComponent<Animation>();
        }
        else
        {
            planeBase.changeModel.SetActive(true);
        }
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show1");
        yield return new WaitForSeconds(0.3f);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show2");
        yield return new WaitForSeconds(0.8f);
        planeBase.changeAnim.Play("attack");
        planeBase.isShapeshifting = 2;

    }
    public IEnumerator EndShapeshifting(float timer)
    {
        float ti = 0;
        while (ti < timer)
        {
            ti += Time.deltaTime;
            while (LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        planeBase.StartBullet();
        WingPlaneManager.Instance.Active();
        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(true);
        }
        if (planeBase.normalModel != null)
        {
            planeBase.normalModel.SetActive(true);
        }
        if (planeBase.changeModel != null)
        {
            planeBase.changeModel.SetActive(false);
        }
        planeBase.isShapeshifting = 0;
        // When the attack strategy is a Player3Atk, its atkLear is destroyed, as in Player1.
        if (planeBase.attackFun is Player3Atk)
        {
            Player3Atk p3 = planeBase.attackFun as Player3Atk;
            GameObject.Destroy(p3.atkLear);
        }
        if (effObj != null)
        {
            GameObject.Destroy(effObj);
        }


        int levelChange = planeBase.BulletList[0].transform.childCount - planeBase.currentBullet[0] - 2;
        planeBase.Level(levelChange);

        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            PresentPlayer._Instance.EndAllBullet();
        }
    }
}

/// <summary>
/// Follows the Player4Shapeshifting flow, with the pause wait placed before the music and again
/// after show1 starts.
/// </summary>
public class Player5Shapeshifting : ShapeshiftingInterFace
{
    PlaneM planeBase;
    Transform tran;
    List<GameObject> go;

    GameObject effObj;

	public IEnumerator Shapeshifting(PlaneM plane)
    {
        PresentPlayer._Instance.Invincible(0);
        if (planeBase == null)
        {
            planeBase = plane;
            tran = plane.transform;
        }
        planeBase.isShapeshifting = 1;
        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(false);
        }
        planeBase.EndBullet();
        WingPlaneManager.Instance.Deactive();

        // Spawns the same effect asset that Player4Shapeshifting uses.
        effObj = GameObject.Instantiate(PlaneAssetManage.tX_zhu4_BianShen, planeBase.transform.position, Quaternion.identity);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        Music.Instance().PlayCombatMusic("hvc_zhu5");

        yield return new WaitForSeconds(0.5f);
        LevelManage._instance.EnemyAllDeath();
        if (planeBase.normalModel == null)
        {
            planeBase.normalModel = tran.GetChild(0).gameObject;
        }
        planeBase.normalModel.SetActive(false);
        if (planeBase.changeModel == null)
        {
            planeBase.changeModel = PlaneManage._Instance.planePlant.PlaneChange(planeBase.plane, tran);
            planeBase.changeAnim = planeBase.changeModel.transform.GetChild(0).GetComponent<Animation>();
        }
        else
        {
            planeBase.changeModel.SetActive(true);
        }
        // show1 is played before the pause wait, so it can start during a pause. Only the 0.3 s
        // delay waits for unpause.
        planeBase.changeAnim.Play("show1");
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        while (LevelControl._Instance.isPause)
        {
            yield return null;
        }
        planeBase.changeAnim.Play("show2");
        yield return new WaitForSeconds(0.8f);
        planeBase.changeAnim.Play("attack");
        planeBase.isShapeshifting = 2;

    }
    public IEnumerator EndShapeshifting(float timer)
    {
        float ti = 0;
        while (ti < timer)
        {
            ti += Time.deltaTime;
            while (LevelControl._Instance.isPause)
            {
                yield return null;
            }
            yield return null;
        }
        planeBase.StartBullet();
        WingPlaneManager.Instance.Active();

        for (int i = 0; i < planeBase.weapansObjs.Count; i++)
        {
            planeBase.weapansObjs[i].SetActive(true);
        }
        if (planeBase.normalModel != null)
        {
            planeBase.normalModel.SetActive(true);
        }
        if (planeBase.changeModel != null)
        {
            planeBase.changeModel.SetActive(false);
        }
        planeBase.isShapeshifting = 0;

        if (planeBase.attackFun is Player3Atk)
        {
            Player3Atk p3 = planeBase.attackFun as Player3Atk;
            GameObject.Destroy(p3.atkLear);
        }

        if (effObj != null)
        {
            GameObject.Destroy(effObj);
        }

        int levelChange = planeBase.BulletList[0].transform.childCount - planeBase.currentBullet[0] - 2;
        planeBase.Level(levelChange);

        if (QTEManager.Instance != null && QTEManager.Instance.isRunning)
        {
            PresentPlayer._Instance.EndAllBullet();
        }
    }
}
