/*
 * Player 4 form attack. While isShapeshifting is 2, it keeps one effect object at a fixed offset
 * and plays sd_att4 every 0.5 seconds. Leaving that state destroys the effect and clears the flag,
 * so the next shapeshift spawns a new one.
 */
using UnityEngine;

public class Player4Atk : AttackAiInterface
{
    private float timer;
    private Transform tran;
    private bool isAtk;
    public GameObject obj;
    public void AttackAI(PlaneM planeBase)
    {
        if (planeBase.isShapeshifting == 2)
        {
            if (!isAtk)
            {
                obj = Object.Instantiate(PlaneAssetManage.player4ChangeAtkEffect);
                obj.transform.SetParent(planeBase.transform);
                obj.transform.localPosition = new Vector3(1.27f, -1.204f, 0);
                isAtk = true;
            }
            timer += Time.deltaTime;
            if (timer >= 0.5f)
            {
                Music.Instance().PlayCombatMusic("sd_att4");
                timer = 0;
            }
        }
        else
        {
            isAtk = false;
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
