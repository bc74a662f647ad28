/*
 * Player 1 form attack. While isShapeshifting is 2, it keeps one effect object attached at a fixed
 * offset and plays sd_att1 every 0.5 seconds. Leaving that state destroys the effect and clears
 * the flag, so the next shapeshift spawns a new one.
 */
using UnityEngine;

public class Player1Atk : AttackAiInterface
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
                obj = Object.Instantiate(PlaneAssetManage.player1ChangeAtkEffect);
                obj.transform.SetParent(planeBase.transform);
                obj.transform.localPosition = new Vector3(0.11f, -0.94f, 0);
                isAtk = true;
            }
            timer += Time.deltaTime;
            if (timer >= 0.5f)
            {
                Music.Instance().PlayCombatMusic("sd_att1");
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
