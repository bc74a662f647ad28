/*
 * Player 5 form attack. While isShapeshifting is 2, it sets Player5Skill.isBig once timerEnd
 * reaches planeBase.changeTime minus 4. It plays the attack animation during the second half of
 * each 2-second cycle, until 0.8 seconds before the player instance's changeTime.
 */
using UnityEngine;

public class Player5Atk : AttackAiInterface
{
    private float timer;
    private Transform tran;
    private bool isAtk;
    public GameObject obj;
    public float timerEnd;
    public void AttackAI(PlaneM planeBase)
    {
        if (planeBase.isShapeshifting == 2)
        {

            timerEnd += Time.deltaTime;
            // With a changeTime of 10, isBig turns on after 6 seconds in the form.
            if (timerEnd >= planeBase.changeTime - 4)
            {
                Player5Skill.isBig = true;
            }

            timer += Time.deltaTime;
            if (timer >= 1f && timerEnd < PresentPlayer._Instance.changeTime - 0.8f)
            {
                planeBase.changeAnim.Play("attack");
                if (timer >= 2f)
                {
                    timer = 0;
                }
            }
        }
        else
        {
            timerEnd = 0;
            isAtk = false;
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
